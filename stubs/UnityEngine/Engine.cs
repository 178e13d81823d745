// A plain stand-in for the Unity engine, written from this project's callers (src/ and example/):
// the frame loop, scenes, messages, time, application, player prefs, input and screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine: it registers scenes, feeds input and steps the frames.
	public static class Engine
	{
		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static readonly List<string> s_ByIndex = new List<string>();
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string s_PendingLoad;
		internal static readonly List<Object> m_ToDestroy = new List<Object>();
		internal static bool m_Building;
		internal static double m_Time;
		internal static int m_FrameCount;

		public static string LoadedScene { get; private set; }
		public static int LoadedIndex { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			s_Builders[name] = build;
			while (s_ByIndex.Count <= buildIndex)
				s_ByIndex.Add(null);
			s_ByIndex[buildIndex] = name;
		}

		internal static string SceneAt(int index) { return index >= 0 && index < s_ByIndex.Count ? s_ByIndex[index] : "#" + index; }

		internal static void RequestLoad(string name) { s_PendingLoad = name; }

		// Destroys the loaded scene, builds the named one and wakes it; the next frame starts it.
		public static void Load(string name)
		{
			if (name == null || !s_Builders.ContainsKey(name))
			{
				Console.WriteLine("scene " + name + " is not registered");
				return;
			}
			Unload();
			LoadedScene = name;
			LoadedIndex = s_ByIndex.IndexOf(name);
			Console.WriteLine("scene " + name);
			m_Building = true;
			try { s_Builders[name](); }
			finally { m_Building = false; }
			foreach (GameObject go in Roots().ToList())
				Wake(go);
		}

		// Destroys the loaded scene's objects, with their invokes and coroutines.
		static void Unload()
		{
			foreach (GameObject go in Roots().ToList())
				DestroyNow(go);
			s_Touching.Clear();
			m_ToDestroy.Clear();
		}

		// Clears everything for a fresh run of the host (time, scale, input and the loaded scene).
		public static void Reset()
		{
			Unload();
			s_PendingLoad = null;
			LoadedScene = null;
			QuitRequested = false;
			m_Time = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Time.realtimeSinceStartup = 0;
			Application.targetFrameRate = 0;
			Random.InitState(1);
			Input.Clear();
		}

		// A prefab is kept outside the scene: it gets no messages and Find does not see it.
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (GameObject each in Tree(go))
			{
				each.m_InScene = false;
				s_Objects.Remove(each);
			}
			return go;
		}

		public static IEnumerable<GameObject> Roots() { return s_Objects.Where(go => go.transform.parent == null).ToList(); }

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject each in Tree(child.gameObject))
					yield return each;
		}

		static IEnumerable<GameObject> LiveObjects() { return Roots().SelectMany(Tree).Where(go => go.activeInHierarchy).ToList(); }

		internal static void Enter(GameObject go)
		{
			go.m_InScene = true;
			s_Objects.Add(go);
		}

		internal static GameObject Find(string name) { return LiveObjects().FirstOrDefault(go => go.name == name); }

		// Runs Awake once on every behaviour that has become live in this object's subtree.
		internal static void Wake(GameObject root)
		{
			if (!root.m_InScene || !root.activeInHierarchy)
				return;
			// Only Awake is sent here; Unity also sends OnEnable to each active, enabled behaviour
			// right after its Awake.
			foreach (GameObject go in Tree(root).Where(g => g.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToList())
					if (!b.m_Awoken)
					{
						b.m_Awoken = true;
						Call(b, "Awake");
					}
		}

		// Public list and array fields start empty, never null, as the engine leaves serialized fields.
		internal static void FillSerializedFields(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
		}

		// Deep-copies an object tree; references inside the tree point at the copies.
		internal static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map, source.name + "(Clone)");
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, string name)
		{
			GameObject go = new GameObject(name);
			go.tag = source.tag;
			go.m_Active = source.m_Active;
			go.hideFlags = source.hideFlags;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			if (parent != null)
			{
				go.transform.m_Parent = parent;
				parent.m_Children.Add(go.transform);
			}
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.m_Components)
				if (!(c is Transform))
				{
					Component made = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(made);
					map[c] = made;
				}
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, go.transform, map, child.name);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (engineType || f.IsPublic)
						f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject root = obj as GameObject ?? (obj as Component)?.gameObject;
			if (root == null || root.m_Destroyed)
				return;
			// A component destroyed alone is only marked and detached here, whereas Unity also
			// sends it OnDisable and OnDestroy.
			if (!(obj is GameObject))
			{
				obj.m_Destroyed = true;
				root.m_Components.Remove((Component)obj);
				return;
			}
			foreach (GameObject go in Tree(root).ToList())
			{
				// Awoken behaviours get OnDisable, but nothing here sends OnDestroy, which Unity
				// sends after OnDisable.
				foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>())
					if (b.m_Awoken)
						Call(b, "OnDisable");
				go.m_Destroyed = true;
				go.m_Components.ForEach(c => c.m_Destroyed = true);
				s_Objects.Remove(go);
			}
			if (root.transform.m_Parent != null)
				root.transform.m_Parent.m_Children.Remove(root.transform);
		}

		// Calls a method by name, at any visibility, as the engine's messages do; a missing one is skipped.
		internal static object Call(object target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			if (!s_Methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				s_Methods[key] = m;
			}
			if (m == null)
				return null;
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine && method == "Start" && target is MonoBehaviour b)
					b.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, target, method);
				return null;
			}
		}

		internal static void Report(Exception e, object target, string method)
		{
			Console.WriteLine("error: " + e.GetType().Name + " in " + target.GetType().Name + "." + method + ": " + e.Message);
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) { return objects.SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).ToList(); }

		// One frame: Start, triggers, Update, invokes, coroutines, the components' own work, then
		// destruction and a requested scene load at the end of the frame.
		public static void Frame()
		{
			// Time is simulated: each frame advances a fixed 1/targetFrameRate, or 1/30 when
			// unset, rather than measured time as in Unity; at timeScale 2 and 30 frames a second,
			// deltaTime is 0.0667 while realtimeSinceStartup gains 0.0333.
			float step = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			Time.deltaTime = step * Time.timeScale;
			Time.realtimeSinceStartup += step;
			m_Time += Time.deltaTime;
			m_FrameCount++;

			foreach (MonoBehaviour b in Behaviours(LiveObjects()))
				if (b.m_Awoken && !b.m_Started && b.enabled && !b.m_Destroyed)
				{
					b.m_Started = true;
					Call(b, "Start");
				}
			Triggers();
			foreach (MonoBehaviour b in Behaviours(LiveObjects()))
				if (b.m_Started && b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
					Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours(s_Objects.ToList()))
			{
				foreach (MonoBehaviour.Invocation i in b.m_Invokes.ToList())
					while (!b.m_Destroyed && b.m_Invokes.Contains(i) && i.due <= m_Time)
					{
						if (i.rate < 0)
							b.m_Invokes.Remove(i);
						else
							i.due = i.rate > 0 ? i.due + i.rate : m_Time + 1e-9;
						Call(b, i.name);
					}
				foreach (MonoBehaviour.Routine r in b.m_Routines.ToList())
					if (b.m_Routines.Contains(r) && !b.m_Destroyed)
					{
						if (r.stopped)
							b.m_Routines.Remove(r);
						else if (r.frame < m_FrameCount && m_Time >= r.wakeAt)
							b.Step(r);
					}
			}
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.m_Components.ToList())
					if (!(c is Behaviour b) || b.enabled)
						c.Tick(Time.deltaTime, step);

			foreach (Object obj in m_ToDestroy.ToList())
				DestroyNow(obj);
			m_ToDestroy.Clear();
			if (s_PendingLoad != null)
			{
				string name = s_PendingLoad;
				s_PendingLoad = null;
				Load(name);
			}
			Input.Clear();
		}

		// OnTriggerEnter runs on both sides when two enabled colliders begin to overlap and one is a trigger.
		static void Triggers()
		{
			// Unlike Unity, no Rigidbody is needed for a trigger contact, and only OnTriggerEnter
			// is sent, never OnTriggerStay or OnTriggerExit.
			List<Collider> colliders = LiveObjects().SelectMany(go => go.m_Components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				if (!s_Touching.Contains((a, b)))
				{
					foreach (MonoBehaviour m in a.gameObject.m_Components.OfType<MonoBehaviour>().ToList())
						Call(m, "OnTriggerEnter", b);
					foreach (MonoBehaviour m in b.gameObject.m_Components.OfType<MonoBehaviour>().ToList())
						Call(m, "OnTriggerEnter", a);
				}
			s_Touching.Clear();
			s_Touching.UnionWith(now);
		}

		internal static IEnumerable<T> LiveComponents<T>() where T : Component { return LiveObjects().SelectMany(go => go.m_Components.OfType<T>()); }

		public static void RunSeconds(float seconds)
		{
			double end = Time.realtimeSinceStartup + seconds - 1e-4;
			while (Time.realtimeSinceStartup < end && !QuitRequested)
				Frame();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		public static int loadedLevel { get { return Engine.LoadedIndex; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneAt(index)); }
		public static void Quit() { Engine.QuitRequested = true; }
		// There is no web page here: the script is printed.
		public static void ExternalEval(string script) { Console.WriteLine("ExternalEval: " + script); }
	}

	// Kept in a plain text file, one "key=value" a line, so progress outlives a run.
	public static class PlayerPrefs
	{
		public static string path;

		static Dictionary<string, int> Read()
		{
			var values = new Dictionary<string, int>();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v))
						values[line.Substring(0, eq)] = v;
				}
			return values;
		}

		static Dictionary<string, int> s_Values;
		static Dictionary<string, int> Values { get { return s_Values ?? (s_Values = Read()); } }

		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Every SetInt rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save or quitting.
			if (path != null)
				File.WriteAllLines(path, s_Values.Select(p => p.Key + "=" + p.Value));
		}

		// The host calls this after setting the path, so the file is read anew.
		public static void Reload() { s_Values = null; }
	}

	/// <summary>
	/// Only four keys exist here, so any other Unity key name has no member.
	/// </summary>
	public enum KeyCode { None, Escape, Space, Return }

	/// <summary>
	/// This Touch has only position and deltaPosition; Unity's Touch also carries fingerId, phase
	/// and more.
	/// </summary>
	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	// Set by the host frame by frame; presses last one frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static bool s_MouseDown, s_MouseHeld;
		static Touch[] s_Touches = new Touch[0];
		static float s_Scroll;
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && (s_MouseHeld || s_MouseDown); }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		/// <summary>
		/// Any other axis reads 0 here, whereas Unity reads its configured input and throws for a
		/// name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? s_Scroll : 0; }

		public static void PressKey(KeyCode key) { s_KeysDown.Add(key); }
		public static void Mouse(Vector3 position, bool down, bool held)
		{
			mousePosition = position;
			s_MouseDown = down;
			s_MouseHeld = held;
		}
		public static void SetTouches(params Touch[] touches) { s_Touches = touches; }
		public static void Scroll(float amount) { s_Scroll = amount; }

		internal static void Clear()
		{
			s_KeysDown.Clear();
			s_MouseDown = false;
			s_Touches = new Touch[0];
			s_Scroll = 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed 800 by 600 fields that the host may overwrite; Unity reports the real
		/// window through read-only properties.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}
}
