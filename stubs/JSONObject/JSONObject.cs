// Stand-in for the JSONObject class (a JSON builder in the global namespace), written from the calls in src/:
// objects and arrays of strings, numbers, booleans, nested objects and nulls; ToString hands on to
// System.Text.Json's writer for compact JSON text (a float that is not finite is written as null).
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { OBJECT, ARRAY }

	readonly Type _type;
	readonly List<string> _keys = new List<string>();
	readonly List<object> _values = new List<object>();

	public JSONObject(Type type)
	{
		_type = type;
	}

	public void Add(string value) => _values.Add(value);
	public void Add(JSONObject value) => _values.Add(value);

	public void AddField(string name, string value) => addField(name, value);
	public void AddField(string name, int value) => addField(name, value);
	public void AddField(string name, long value) => addField(name, value);
	public void AddField(string name, float value) => addField(name, value);
	public void AddField(string name, bool value) => addField(name, value);
	public void AddField(string name, JSONObject value) => addField(name, value);

	void addField(string name, object value)
	{
		_keys.Add(name);
		_values.Add(value);
	}

	public bool HasField(string name) => _keys.Contains(name);

	public JSONObject GetField(string name)
	{
		int i = _keys.IndexOf(name);
		return i < 0 ? null : _values[i] as JSONObject;
	}

	public override string ToString()
	{
		var stream = new MemoryStream();
		using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			write(writer);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	void write(Utf8JsonWriter writer)
	{
		if (_type == Type.ARRAY)
			writer.WriteStartArray();
		else
			writer.WriteStartObject();
		for (int i = 0; i < _values.Count; i++)
		{
			if (_type == Type.OBJECT)
				writer.WritePropertyName(_keys[i]);
			switch (_values[i])
			{
			case string s: writer.WriteStringValue(s); break;
			case int n: writer.WriteNumberValue(n); break;
			case long n: writer.WriteNumberValue(n); break;
			case float f when float.IsFinite(f): writer.WriteNumberValue(f); break;
			case bool b: writer.WriteBooleanValue(b); break;
			case JSONObject o: o.write(writer); break;
			default: writer.WriteNullValue(); break;
			}
		}
		if (_type == Type.ARRAY)
			writer.WriteEndArray();
		else
			writer.WriteEndObject();
	}
}
