/*
 * Provides reflection-based object helpers. AsJSON serializes an object graph to a JSONObject down
 * to a given depth. UpdateNullProperties fills a target's null public properties from a default
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class ObjectExtension  {

    /// <summary>
    /// Returns null for a null input or once depth reaches zero, so depth 1 yields a node whose
    /// nested objects are null. An IEnumerable becomes an array, and strings and bytes inside it
    /// are added as text. A failing element is silently dropped.
    /// </summary>
    public static JSONObject AsJSON(this object o, int depth)
    {
        if (o == null || depth <= 0)
        {
            return null;
        }
        else if (o is IEnumerable)
        {
            var arr = new JSONObject(JSONObject.Type.ARRAY);
            foreach (var element in (IEnumerable)o)
            {
                try
                {
                    if (element is string || element is byte)
                    {
                        arr.Add(element.ToString());
                    }
                    else
                    {
                        arr.Add(element.AsJSON(depth - 1));
                    }
                }catch(Exception)
                {
                }
            }
            return arr;
        }

        var jsonObject = new JSONObject(JSONObject.Type.OBJECT);
        // GetMembers also returns methods and other members, but only fields and properties are
        // serialized further down.
        MemberInfo[] members = o.GetType().GetMembers(BindingFlags.NonPublic| BindingFlags.Public | BindingFlags.Instance);
        
        foreach (MemberInfo member in members)
        {
            if(member.Name==null || member.Name.Contains("k__BackingField") || member.Name.Contains("m_ObjectToDataMap")
                || member.Name.Contains("m_value") || (member.DeclaringType.FullName.Contains("System.Char") && member.Name.Contains("m_value")))
            {
                continue;
            }
            
            try
            {
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;

                if (field != null || property != null)
                {
                    Type type = field == null ? property.PropertyType : field.FieldType;
                    // A "Class" entry is added once, using the declaring type of the first
                    // property met.
                    if ((property != null) && !jsonObject.HasField("Class"))
                    {
                        jsonObject.AddField("Class",property.DeclaringType.ToString());
                    }
                    object value = field == null ? property.GetValue(o, null) : field.GetValue(o);

                    // Value types and strings are stored as their ToString text, with null written
                    // as "null". Any other member recurses with one less depth. An exception on a
                    // member is logged and that member is skipped.
                    if (type.IsValueType || type.IsPrimitive
                        || type == typeof(string) || type == typeof(int)|| type == typeof(double)|| type == typeof(float)|| type == typeof(long))
                    {
                        string stringValue = value != null ? value.ToString() : "null";
                        jsonObject.AddField(member.Name, stringValue);
                    }
                    else
                    {
                        jsonObject.AddField(member.Name, value.AsJSON(depth-1));
                    }
                }
            }catch(Exception e)
            {
                UnityEngine.Debug.Log(e);
            }
        }

        return jsonObject;
    }

    /// <summary>
    /// Copies a value from defaultObj into each public property of remoteObj that has the same name
    /// and currently reads null. It only does so when the property is writable, its setter is not
    /// private or static, and the types are assignable. Non-nullable value-type properties never
    /// read null, so they are never filled.
    /// </summary>
    public static void UpdateNullProperties(this object remoteObj, object defaultObj)
    {
        if(remoteObj==null || defaultObj == null)
        {
            return;
        }
        Type srcType = defaultObj.GetType();
        Type destType = remoteObj.GetType();
        
        PropertyInfo[] properties = srcType.GetProperties();

        foreach (PropertyInfo property in properties)
        {
            if (!property.CanRead)
            {
                continue;
            }

            PropertyInfo destinationProperty = destType.GetProperty(property.Name);
            
            if (destinationProperty == null)
            {
                continue;
            }

            if (!destinationProperty.CanWrite)
            {
                continue;
            }

            if (destinationProperty.GetSetMethod(true) != null && destinationProperty.GetSetMethod(true).IsPrivate)
            {
                continue;
            }

            if ((destinationProperty.GetSetMethod(true).Attributes & MethodAttributes.Static) != 0)
            {
                continue;
            }

            if (!destinationProperty.PropertyType.IsAssignableFrom(property.PropertyType))
            {
                continue;
            }
            if (destinationProperty.GetValue(remoteObj, null) == null)
            {
                destinationProperty.SetValue(remoteObj, property.GetValue(defaultObj, null), null);
            }
        }
    }


}
