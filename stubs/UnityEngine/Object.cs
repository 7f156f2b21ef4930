// Stand-in for Unity's object model (the Unity player is not rebuilt): UnityEngine.Object, GameObject, Component,
// Behaviour and Transform, with a plain hierarchy, activation, component look-up, Instantiate and Destroy.
// Messages (Awake, OnEnable, ...) are sent by Player (Player.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		string _name;
		internal bool dead;

		public HideFlags hideFlags { get; set; }

		public string name
		{
			get { return this is Component c ? c.gameObject._name : _name; }
			set { if (this is Component c) c.gameObject._name = value; else _name = value; }
		}

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o) => o is not null && !o.dead;
		public static bool operator ==(Object a, Object b) => (a is null || a.dead) ? (b is null || b.dead) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o is null && this == null;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Player.Destroy(obj);

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		// Copies the hierarchy: new user components with their public and [SerializeField] fields, stand-in components
		// field by field; references to anything inside the copy are pointed at the copy.
		public static Object Instantiate(Object original)
		{
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = Clone(src, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			foreach (var (from, to) in map)
				if (to is Component c && c is not Transform)
					foreach (var f in CopiedFields(c.GetType()))
						f.SetValue(to, Remap(f.GetValue(from), map));
			if (copy.activeInHierarchy)
				Player.Activate(copy, true);
			return map[original];
		}

		static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf, hideFlags = src.hideFlags };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			g.transform.localPosition = src.transform.localPosition;
			foreach (var c in src.components.ToArray())
			{
				if (c is Transform)
					continue;
				var n = c.GetType().Assembly == typeof(Object).Assembly ? (Component)c.MemberwiseClone() : (Component)Activator.CreateInstance(c.GetType(), true);
				n.dead = n.awoken = n.onEnabled = n.started = false;
				if (n is Behaviour b)
					b._enabled = ((Behaviour)c)._enabled;
				g.Add(n);
				map[c] = n;
			}
			foreach (var t in src.transform.children.ToArray())
				Clone(t.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		// Fields below the engine's base classes: all of them for stand-in components, public or [SerializeField] for user ones.
		static IEnumerable<FieldInfo> CopiedFields(Type t)
		{
			// A public field marked [System.NonSerialized], or of a type Unity does not serialize
			// such as a Dictionary, is still copied here, while Unity leaves such a field as the
			// new instance sets it.
			bool all = t.Assembly == typeof(Object).Assembly;
			for (; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (all || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
						yield return f;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
				return map.TryGetValue(o, out var m) ? m : o;
			var t = v?.GetType();
			if (v is Array a && typeof(Object).IsAssignableFrom(t.GetElementType()))
			{
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++)
					n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (var e in l)
					n.Add(Remap(e, map));
				return n;
			}
			// Only arrays and List<> of Object types are rebuilt; any other value, such as a
			// List<int> or a [Serializable] class instance, ends up as the same reference in the
			// original and the copy, whereas Unity serializes such fields into separate copies.
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		bool _activeSelf = true;

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Add(transform);
			Player.Register(this);
		}

		public bool activeSelf { get => _activeSelf; internal set => _activeSelf = value; }

		// Objects of a prefab asset are never active; neither is anything under an inactive parent.
		public bool activeInHierarchy => _activeSelf && !dead && (transform.parent is null ? !asset : transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy)
				Player.Activate(this, !was);
		}

		internal void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Player.Register(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Add(c);
			if (c is MonoBehaviour m && activeInHierarchy)
				Player.Activate(m);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components.ToArray())
				if (c is T t)
					return t;
			return default;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var l = GetComponentsInChildren<T>(includeInactive);
			return l.Length > 0 ? l[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(this, l, includeInactive);
			return l.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> l, bool includeInactive)
		{
			if (!includeInactive && !g.activeInHierarchy)
				return;
			foreach (var c in g.components.ToArray())
				if (c is T t)
					l.Add(t);
			foreach (var child in g.transform.children.ToArray())
				Collect(child.gameObject, l, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t is not null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c)
					return c;
			return default;
		}
	}

	public class Component : Object
	{
		internal bool awoken, onEnabled, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		// Turning a script on or off sends OnEnable or OnDisable while its object is active.
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour m && gameObject is not null)
				{
					if (value && gameObject.activeInHierarchy)
						Player.Activate(m);
					else if (!value)
						Player.Deactivate(m, false);
				}
			}
		}

		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}

	// World position is the parent's position plus the local position; rotation and scale do not move children.
	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 position
		{
			// Unity also turns and scales the local position by the parent's rotation and scale;
			// here only the parent's position is added, so under a rotated or scaled parent world
			// positions differ from Unity's.
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}

		public Transform parent
		{
			get => _parent;
			set => SetParent(value, true);
		}

		public Transform root => _parent is null ? this : _parent.root;

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
				position = world;
			if (was != gameObject.activeInHierarchy)
				Player.Activate(gameObject, !was);
		}
	}
}
