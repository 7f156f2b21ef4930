// Stand-in for the Unity player loop and its screen, mouse and window (the Unity player is not rebuilt): sends the
// script messages by name, runs frames at about 60 a second with coroutines, Invoke timers and frame-end destroys, and
// reads console commands (click NAME [X [Y]], wait SECONDS, show, quit) from its input, printing to its output.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Player
	{
		static readonly object sync = new object(), outLock = new object();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool initialized, loading, focusSent;
		static double lastFrame = -1;
		static int frame;
		static IntPtr internalLibrary;
		static TextWriter output;
		static GameObject lastClicked;

		// Resolves the P/Invoke library "__Internal" to the native library beside the program, for every assembly.
		public static void Init()
		{
			lock (sync)
			{
				if (initialized)
					return;
				initialized = true;
			}
			AppDomain.CurrentDomain.AssemblyLoad += (s, e) => SetResolver(e.LoadedAssembly);
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
				SetResolver(a);
		}

		static void SetResolver(Assembly a)
		{
			try
			{
				NativeLibrary.SetDllImportResolver(a, (name, asm, path) => name == "__Internal" ? InternalLibrary() : IntPtr.Zero);
			}
			catch (Exception)
			{
			}
		}

		static IntPtr InternalLibrary()
		{
			lock (sync)
			{
				if (internalLibrary != IntPtr.Zero)
					return internalLibrary;
				foreach (var f in Directory.GetFiles(AppContext.BaseDirectory).OrderBy(f => f))
				{
					var n = Path.GetFileName(f);
					if (internalLibrary == IntPtr.Zero && ((n.StartsWith("lib") && n.EndsWith(".so")) || n.EndsWith(".dylib") || (n.EndsWith(".dll") && !IsManaged(f))))
						NativeLibrary.TryLoad(f, out internalLibrary);
				}
				return internalLibrary;
			}
		}

		static bool IsManaged(string file)
		{
			try
			{
				AssemblyName.GetAssemblyName(file);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		// A prefab asset: it never runs itself; Resources.Load(resourcePath) returns it and Instantiate gives a live copy.
		public static GameObject Prefab(string resourcePath, string name)
		{
			var g = new GameObject(name) { asset = true };
			lock (Resources.prefabs)
				Resources.prefabs[resourcePath] = g;
			return g;
		}

		// Builds the scene without messages, wakes it like a scene load, then runs frames and console commands until quit.
		public static void Run(Action buildScene, TextReader input = null, TextWriter output = null)
		{
			Init();
			Player.output = output;
			loading = true;
			try
			{
				buildScene();
			}
			finally
			{
				loading = false;
			}
			foreach (var g in Objects())
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour m && g.activeInHierarchy)
						Activate(m);
			var commands = new ConcurrentQueue<string>();
			new Thread(() =>
			{
				try
				{
					for (string l; (l = (input ?? Console.In).ReadLine()) != null;)
						commands.Enqueue(l);
				}
				catch (Exception)
				{
				}
				commands.Enqueue("quit");
			}) { IsBackground = true }.Start();
			double waitUntil = 0;
			while (true)
			{
				var start = clock.Elapsed.TotalSeconds;
				if (start >= waitUntil && commands.TryDequeue(out var line) && Execute(line, ref waitUntil))
					break;
				Frame();
				var rest = start + 1 / 60.0 - clock.Elapsed.TotalSeconds;
				if (rest > 0)
					Thread.Sleep(TimeSpan.FromSeconds(rest));
			}
			Shutdown();
		}

		static bool Execute(string line, ref double waitUntil)
		{
			var p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			try
			{
				switch (p.FirstOrDefault())
				{
					case null:
						break;
					case "quit":
						return true;
					case "wait":
						waitUntil = clock.Elapsed.TotalSeconds + double.Parse(p[1], CultureInfo.InvariantCulture);
						break;
					case "show":
						Show();
						break;
					case "click":
						Click(p[1], p.Length > 2 ? float.Parse(p[2], CultureInfo.InvariantCulture) : 0f, p.Length > 3 ? float.Parse(p[3], CultureInfo.InvariantCulture) : 0f);
						break;
					default:
						WriteLine("unknown command: " + line);
						break;
				}
			}
			catch (Exception e)
			{
				WriteLine("bad command: " + line + ": " + e.Message);
			}
			return false;
		}

		static void Click(string name, float x, float y)
		{
			var g = Objects().LastOrDefault(o => o.name == name && o.activeInHierarchy);
			if (g is null)
			{
				WriteLine("click " + name + ": not found");
				return;
			}
			if (g.GetComponent<BoxCollider>() is BoxCollider b && !b.enabled)
			{
				WriteLine("click " + name + ": not clickable");
				return;
			}
			WriteLine("click " + name);
			Input.mousePosition = new Vector3(x, y, 0f);
			// Only enter, click and exit are raised, and only on the named object: Unity's input
			// module also sends pointer down and up, passes a click up to the nearest parent with
			// a handler, and sends exit when the pointer leaves rather than at the next click.
			var e = new PointerEventData { position = new Vector2(x, y), pressEventCamera = Camera.main };
			if (lastClicked)
				foreach (var h in Handlers<IPointerExitHandler>(lastClicked))
					Safely(() => h.OnPointerExit(e));
			lastClicked = g;
			foreach (var h in Handlers<IPointerEnterHandler>(g))
				Safely(() => h.OnPointerEnter(e));
			foreach (var h in Handlers<IPointerClickHandler>(g))
				Safely(() => h.OnPointerClick(e));
		}

		static IEnumerable<T> Handlers<T>(GameObject g) => g.components.ToArray().Where(c => c is T && (c is not Behaviour b || b.isActiveAndEnabled)).Cast<T>();

		// Every active text (name, alpha, text) and list row, in hierarchy order, as one block.
		static void Show()
		{
			var s = new StringBuilder("show begin\n");
			foreach (var g in Objects())
				if (g.transform.parent is null)
					Show(g, s);
			WriteLine(s.Append("show end").ToString());
		}

		static void Show(GameObject g, StringBuilder s)
		{
			if (!g.activeInHierarchy)
				return;
			var head = "[" + g.transform.root.gameObject.name + "] " + g.name;
			foreach (var c in g.components.ToArray())
			{
				if (c is TMPro.TMP_Text t && t.enabled)
					s.Append("text ").Append(head).Append(" (").Append(t.alpha.ToString("0.00", CultureInfo.InvariantCulture)).Append("): ").Append(t.text?.Replace("\n", "\\n")).Append('\n');
				if (c is UI.Text u && u.enabled)
					s.Append("text ").Append(head).Append(" (").Append(u.color.a.ToString("0.00", CultureInfo.InvariantCulture)).Append("): ").Append(u.text?.Replace("\n", "\\n")).Append('\n');
			}
			foreach (var c in g.components.ToArray())
				if (c is IShowLines l && (c is not Behaviour b || b.enabled))
					foreach (var line in l.ShowLines())
						s.Append("row ").Append(head).Append(": ").Append(line).Append('\n');
			foreach (var t in g.transform.children.ToArray())
				Show(t.gameObject, s);
		}

		// One frame: Start, Update, due Invokes, coroutines, OnGUI, end-of-frame coroutines, destroys; after the first
		// frame every script gets OnApplicationFocus(true).
		public static void Frame()
		{
			var now = clock.Elapsed.TotalSeconds;
			Time.deltaTime = lastFrame < 0 ? 0f : (float)Math.Min(now - lastFrame, 1 / 3.0);
			Time.time += Time.deltaTime;
			lastFrame = now;
			var all = Behaviours();
			foreach (var m in all)
				if (Runs(m) && !m.started)
				{
					m.started = true;
					Send(m, "Start");
				}
			// Unlike Unity, no FixedUpdate or LateUpdate is sent; the only per-frame messages are
			// Start, Update and OnGUI.
			foreach (var m in all)
				if (Runs(m) && m.started)
					Send(m, "Update");
			(MonoBehaviour owner, string method, float at)[] due;
			lock (sync)
			{
				due = invokes.Where(i => i.at <= Time.time).ToArray();
				invokes.RemoveAll(i => i.at <= Time.time);
			}
			foreach (var i in due)
				if (!i.owner.dead)
					Send(i.owner, i.method);
			Resume(false);
			// OnGUI is sent once a frame here, while Unity sends it once for each GUI event, so at
			// least twice a frame (layout and repaint).
			foreach (var m in all)
				if (Runs(m))
					Send(m, "OnGUI");
			Resume(true);
			Object[] gone;
			lock (sync)
			{
				gone = doomed.ToArray();
				doomed.Clear();
			}
			foreach (var o in gone)
				DestroyNow(o);
			if (!focusSent)
			{
				focusSent = true;
				foreach (var m in Behaviours())
					if (m.awoken && !m.dead && m.gameObject.activeInHierarchy)
						Send(m, "OnApplicationFocus", true);
			}
			frame++;
		}

		static bool Runs(MonoBehaviour m) => !m.dead && m._enabled && m.awoken && m.gameObject.activeInHierarchy;

		static void Shutdown()
		{
			// No OnApplicationQuit is sent before OnDisable and OnDestroy, unlike Unity, which
			// sends it to every script first when the player quits.
			var all = Behaviours();
			foreach (var m in all)
				Deactivate(m, true);
			foreach (var m in all)
				if (m.awoken && !m.dead)
					Send(m, "OnDestroy");
			lock (sync)
			{
				foreach (var g in objects)
				{
					g.dead = true;
					foreach (var c in g.components)
						c.dead = true;
				}
				objects.Clear();
				behaviours.Clear();
				coroutines.Clear();
				invokes.Clear();
				doomed.Clear();
			}
			lock (Resources.prefabs)
				Resources.prefabs.Clear();
			focusSent = false;
			lastClicked = null;
			lastFrame = -1;
		}

		internal static void WriteLine(string line)
		{
			lock (outLock)
			{
				var w = output ?? Console.Out;
				w.WriteLine(line);
				w.Flush();
			}
		}

		internal static GameObject[] Objects()
		{
			lock (sync)
				return objects.ToArray();
		}

		static MonoBehaviour[] Behaviours()
		{
			lock (sync)
				return behaviours.ToArray();
		}

		internal static void Register(GameObject g)
		{
			lock (sync)
				objects.Add(g);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour m)
				lock (sync)
					behaviours.Add(m);
		}

		// Awake once, then OnEnable while enabled; none of it while the scene is being built.
		internal static void Activate(MonoBehaviour m)
		{
			if (loading || m.dead || !m.gameObject.activeInHierarchy)
				return;
			if (!m.awoken)
			{
				m.awoken = true;
				Send(m, "Awake");
			}
			if (!m.onEnabled && m._enabled && !m.dead && m.gameObject.activeInHierarchy)
			{
				m.onEnabled = true;
				Send(m, "OnEnable");
			}
		}

		internal static void Deactivate(MonoBehaviour m, bool stopCoroutines)
		{
			if (stopCoroutines)
				lock (sync)
					foreach (var co in coroutines)
						if (co.owner == (object)m)
							co.stopped = true;
			if (m.onEnabled)
			{
				m.onEnabled = false;
				Send(m, "OnDisable");
			}
		}

		// The object became active or inactive in the hierarchy: so did its children that are active themselves.
		internal static void Activate(GameObject g, bool on)
		{
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour m)
				{
					if (on)
						Activate(m);
					else if (!g.activeInHierarchy)
						Deactivate(m, true);
				}
			foreach (var t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf)
					Activate(t.gameObject, on);
		}

		internal static void Destroy(Object o)
		{
			if (o is not null)
				lock (sync)
					if (!doomed.Contains(o))
						doomed.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.dead)
				return;
			if (o is GameObject g)
			{
				Kill(g);
				g.transform.SetParent(null, false);
			}
			else if (o is Component c)
			{
				Kill(c);
				c.gameObject.components.Remove(c);
			}
			o.dead = true;
		}

		static void Kill(GameObject g)
		{
			foreach (var c in g.components.ToArray())
				Kill(c);
			foreach (var t in g.transform.children.ToArray())
				Kill(t.gameObject);
			g.dead = true;
			lock (sync)
				objects.Remove(g);
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour m)
			{
				Deactivate(m, true);
				if (m.awoken)
					Send(m, "OnDestroy");
				lock (sync)
				{
					behaviours.Remove(m);
					invokes.RemoveAll(i => i.owner == (object)m);
				}
			}
			c.dead = true;
		}

		internal static void Invoke(MonoBehaviour m, string method, float at)
		{
			lock (sync)
				invokes.Add((m, method, at));
		}

		internal static void Start(Coroutine co)
		{
			lock (sync)
				coroutines.Add(co);
			if (!Step(co))
				lock (sync)
					coroutines.Remove(co);
		}

		static void Resume(bool endOfFrame)
		{
			Coroutine[] all;
			lock (sync)
				all = coroutines.ToArray();
			foreach (var co in all)
			{
				bool alive = !co.stopped && !co.owner.dead;
				if (alive && (endOfFrame ? !co.endOfFrame : co.endOfFrame || co.resumeAt > Time.time || co.steppedFrame == frame))
					continue;
				if (!alive || !Step(co))
					lock (sync)
						coroutines.Remove(co);
			}
		}

		// Runs the routine (and the routines it yields) to its next wait; false when it has ended.
		static bool Step(Coroutine co)
		{
			co.steppedFrame = frame;
			co.endOfFrame = false;
			while (co.stack.Count > 0)
			{
				var e = co.stack.Peek();
				try
				{
					if (!e.MoveNext())
					{
						co.stack.Pop();
						continue;
					}
				}
				catch (Exception x)
				{
					WriteLine(x.ToString());
					return false;
				}
				switch (e.Current)
				{
					case WaitForSeconds w:
						co.resumeAt = Time.time + w.seconds;
						return true;
					case WaitForEndOfFrame:
						co.endOfFrame = true;
						return true;
					case IEnumerator n:
						co.stack.Push(n);
						break;
					// A yielded Coroutine is not an IEnumerator, so it lands here and the routine
					// resumes next frame, unlike Unity, which waits until that coroutine has
					// finished; null and other values wait one frame as in Unity.
					default:
						return true;
				}
			}
			return false;
		}

		// Calls the method of that name declared by the most derived type that has one, private or public.
		static void Send(MonoBehaviour m, string name, params object[] args)
		{
			MethodInfo method;
			lock (methods)
				if (!methods.TryGetValue((m.GetType(), name), out method))
					methods[(m.GetType(), name)] = method = Find(m.GetType(), name, args.Length);
			try
			{
				method?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				WriteLine(e.ToString());
			}
		}

		static MethodInfo Find(Type t, string name, int parameters)
		{
			for (; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == parameters)
						return mi;
			return null;
		}

		static void Safely(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				WriteLine(e.ToString());
			}
		}
	}
}
