// Stand-in for the Unity engine's player loop (the engine is not in this repository): the scene's
// objects, their messages found by reflection, Instantiate/Destroy, coroutines, the frame loop with its
// fixed steps, and level loading through a builder that the host registers. The host (example/,
// tests/) calls Engine.Frame() for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long in this stub, so Time.deltaTime is always 1/60 s
		/// times timeScale, whereas Unity measures each frame's real duration.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool building, inFrame;
		static int cloning;
		static float fixedAccumulator;
		internal static string pendingLevel;
		internal static string[] levelNames = new string[0];
		internal static Action<string> levelBuilder;

		/// <summary>Lines written by Debug.Log, print and reported errors; the host reads and clears it.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>The GUI.Label texts drawn in the last frame.</summary>
		public static readonly List<string> GuiLabels = new List<string>();
		public static List<GameObject> SceneObjects { get { return all; } }

		public static void LoadLayers(string path)
		{
			layers.Clear();
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2) layers[parts[1].Trim()] = int.Parse(parts[0]);
			}
		}

		/// <summary>Takes an object and its children out of the scene: a prefab, never woken, found by no query.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			all.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		public static void Reset()
		{
			ClearScene();
			Log.Clear();
			GuiLabels.Clear();
			Input.Clear();
			MasterAudio.Fired.Clear();
			GA.Events.Clear();
			HUDText.Shown.Clear();
			Time.Clear();
			fixedAccumulator = 0;
			pendingLevel = null;
			building = inFrame = false;
			Application.loadedLevelName = "";
		}

		/// <summary>Forgets the scene's objects and what was pending for them.</summary>
		static void ClearScene()
		{
			all.Clear();
			coroutines.Clear();
			toStart.Clear();
			destroyQueue.Clear();
			Physics2D.Clear();
		}

		internal static void Register(GameObject go)
		{
			all.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (!building && cloning == 0 && !go.isPrefab && go.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) toStart.Add((MonoBehaviour)c);
				CallMessage(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b == null || b.enabled)
			{
				CallMessage(c, "OnEnable");
				c.OnEnableInternal();
			}
		}

		/// <summary>Wakes (Awake, OnEnable) every component of an object that has become active, then its children.</summary>
		static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && go.activeInHierarchy) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!c.awoken) continue;
				Behaviour b = c as Behaviour;
				if (b != null && b.enabled) CallMessage(c, "OnDisable");
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null) StopCoroutines(m, null);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelfValue == value) return;
			bool was = go.activeInHierarchy;
			go.activeSelfValue = value;
			if (building || go.isPrefab || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		// ---------------------------------------------------------------- messages

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on one script; a method that takes no argument is called without the value, as Unity does.</summary>
		internal static bool CallMessage(Component c, string name, object arg = null, bool hasArg = false)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.destroyed) return false;
			MethodInfo m = hasArg ? FindMethod(c.GetType(), name, 1) : null;
			object[] args = null;
			if (m != null) args = new object[] { arg };
			else m = FindMethod(c.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(c, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Report(c.GetType().Name + "." + name, e.InnerException);
			}
			return true;
		}

		internal static void Report(string where, Exception e)
		{
			Log.Add("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
			if (Environment.GetEnvironmentVariable("ENGINE_TRACE") != null) Log.Add(e.StackTrace);
		}

		internal static bool SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && CallMessage(c, name, arg, hasArg)) received = true;
			return received;
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = name, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Log.Add("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && (name == null || co.methodName == name)) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(co.owner.GetType().Name + " coroutine", e); co.done = true; return; }
			if (!more) { co.done = true; return; }
			co.waitFor = co.routine.Current;
			co.waitFrame = Time.frameCount;
			WaitForSeconds wait = co.waitFor as WaitForSeconds;
			if (wait != null) co.waitUntil = Time.time + wait.seconds;
		}

		/// <summary>Resumes the coroutines whose wait is over: fixed ones after a physics step, the rest after Update.</summary>
		static void ResumeCoroutines(bool fixedStep)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				bool ready;
				if (co.waitFor is WaitForFixedUpdate) ready = fixedStep;
				else if (fixedStep) ready = false;
				else if (co.waitFor is WaitForSeconds) ready = Time.frameCount > co.waitFrame && Time.time >= co.waitUntil;
				else ready = Time.frameCount > co.waitFrame;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---------------------------------------------------------------- destroy

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> item in destroyQueue.ToArray())
			{
				if (Time.time < item.Value) continue;
				destroyQueue.Remove(item);
				DestroyNow(item.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Transform parent = go.transform.parent;
				List<GameObject> tree = new List<GameObject>();
				Flatten(go, tree);
				foreach (GameObject node in tree)
					foreach (Component c in node.components.ToArray())
						if (c.awoken) CallMessage(c, "OnDestroy");
				if (parent != null) parent.children.Remove(go.transform);
				foreach (GameObject node in tree)
				{
					foreach (Component c in node.components) { c.destroyed = true; if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null); }
					node.destroyed = true;
					all.Remove(node);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				if (comp.awoken) CallMessage(comp, "OnDestroy");
				if (comp is MonoBehaviour) StopCoroutines((MonoBehaviour)comp, null);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Flatten(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) Flatten(child.gameObject, list);
		}

		// ---------------------------------------------------------------- queries

		internal static List<T> Active<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in all)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					T t = c as T;
					if (t != null && !c.destroyed) found.Add(t);
				}
			}
			return found;
		}

		// ---------------------------------------------------------------- instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject;
			if (source == null) source = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			cloning++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Component from = pair.Key as Component;
					if (from != null && !(from is Transform)) CopyFields(from, pair.Value, map);
				}
			}
			finally { cloning--; }
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			if (!building) Activate(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) { t.parentValue = parent; parent.children.Add(t); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				if (c is Behaviour) ((Behaviour)n).enabledField = ((Behaviour)c).enabledField;
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return copy;
		}

		/// <summary>Copies what Unity serializes: public or [SerializeField] fields of serializable types (all
		/// non-[NonSerialized] fields of the engine's own components), with references into the copied tree
		/// pointing at the copies.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Namespace == "UnityEngine")) return value;
			Array arr = value as Array;
			if (arr != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			object result = t.IsValueType ? value : Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(result, Remap(f.GetValue(value), map));
			return result;
		}

		// ---------------------------------------------------------------- levels

		internal static void RequestLoad(string name)
		{
			if (Array.IndexOf(levelNames, name) < 0)
			{
				Log.Add("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (inFrame) pendingLevel = name;
			else LoadNow(name);
		}

		static void LoadNow(string name)
		{
			pendingLevel = null;
			List<GameObject> old = new List<GameObject>(all);
			foreach (GameObject go in old)
				foreach (Component c in go.components.ToArray())
					if (c.awoken && !c.destroyed) CallMessage(c, "OnDestroy");
			foreach (GameObject go in old)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			ClearScene();
			Application.loadedLevelName = name;
			building = true;
			try { levelBuilder(name); }
			finally { building = false; }
			foreach (GameObject go in all.ToArray())
				if (go.transform.parent == null && !go.destroyed) Activate(go);
		}

		// ---------------------------------------------------------------- frame loop

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>One frame: Start, the fixed steps due (FixedUpdate, physics, WaitForFixedUpdate), Update,
		/// coroutines, animators and particles, LateUpdate, OnGUI, then the destroys and a pending level load.</summary>
		public static void Frame()
		{
			inFrame = true;
			try
			{
				Time.BeginFrame(FrameTime);
				Input.BeginFrame();
				RunStarts();
				fixedAccumulator += FrameTime * Time.timeScale;
				while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.inFixedStep = true;
					Broadcast("FixedUpdate");
					Physics2D.Step(Time.fixedDeltaTime);
					ResumeCoroutines(true);
					Time.inFixedStep = false;
				}
				RunStarts();
				Broadcast("Update");
				ResumeCoroutines(false);
				foreach (Animator a in Active<Animator>()) if (a.enabled) a.Tick(Time.deltaTime);
				foreach (ParticleSystem p in Active<ParticleSystem>()) p.Tick(Time.deltaTime);
				Broadcast("LateUpdate");
				GuiLabels.Clear();
				Broadcast("OnGUI");
				RunDestroys();
			}
			finally { inFrame = false; Time.inFixedStep = false; }
			if (pendingLevel != null) LoadNow(pendingLevel);
		}

		/// <summary>Start for the woken scripts that are enabled and active, before their first Update.</summary>
		static void RunStarts()
		{
			for (int pass = 0; pass < 5; pass++)
			{
				toStart.RemoveAll(m => m.destroyed);
				List<MonoBehaviour> ready = toStart.FindAll(m => m.enabled && m.gameObject.activeInHierarchy);
				if (ready.Count == 0) return;
				foreach (MonoBehaviour m in ready)
				{
					toStart.Remove(m);
					if (m.destroyed || !m.enabled || !m.gameObject.activeInHierarchy) continue;
					m.started = true;
					CallMessage(m, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour m in Active<MonoBehaviour>())
				if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy)
					CallMessage(m, message);
		}
	}

	public static class Time
	{
		static float frameDelta;
		internal static bool inFixedStep;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>The frame time scaled by timeScale; the fixed step inside FixedUpdate and physics.</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			frameDelta = dt * timeScale;
			time += frameDelta;
			// In this stub realtimeSinceStartup grows by the fixed frame time rather than by
			// wall-clock time as in Unity; like Unity's, it ignores timeScale.
			realtimeSinceStartup += dt;
		}

		internal static void Clear()
		{
			frameDelta = 0;
			time = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1f;
			inFixedStep = false;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads a level built by the host's builder; from a script, at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		/// <summary>Host side: the names of the levels the builder can make, and the builder.</summary>
		public static void SetLevelBuilder(string[] names, Action<string> build)
		{
			Engine.levelNames = names;
			Engine.levelBuilder = build;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 800 by 480 pixels in this stub, while Unity reports the actual size
		/// of the game window or display.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>
	/// GUI.Label draws nothing in this stub and ignores its position and style; it only records the
	/// text, unlike Unity, which renders the label in the immediate-mode GUI.
	/// </summary>
	public static class GUI
	{
		/// <summary>Records the text; the host prints the labels of the frame.</summary>
		public static void Label(Rect position, string text, GUIStyle style) { Engine.GuiLabels.Add(text); }
	}

	/// <summary>A key/value store kept in a file, loaded at start and written on Save, as Unity's is.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				lines.Add(Escape(kv.Key) + "\t" + (kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Value.ToString()));
			}
			// Save writes the keys to a tab-separated text file at FilePath, with backslash, tab
			// and newline escaped; Unity keeps PlayerPrefs in a platform-specific store such as
			// the registry or a plist.
			File.WriteAllLines(FilePath, lines);
		}

		public static void Load(string path)
		{
			FilePath = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]), text = Unescape(p[2]);
				if (p[1] == "i") values[key] = int.Parse(text);
				else values[key] = text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input fed by the host: held axes and buttons, and touches. There is no mouse.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>(), previous = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static Touch[] touchList = new Touch[0];
		/// <summary>
		/// mousePosition is always the zero vector in this stub, whereas Unity reports the mouse's
		/// current pixel position.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool isHeld) { if (isHeld) held.Add(name); else held.Remove(name); }
		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }

		internal static void BeginFrame()
		{
			down = new HashSet<string>(held); down.ExceptWith(previous);
			up = new HashSet<string>(previous); up.ExceptWith(held);
			previous = new HashSet<string>(held);
		}

		internal static void Clear()
		{
			axes.Clear(); held.Clear(); previous.Clear(); down.Clear(); up.Clear();
			touchList = new Touch[0];
		}

		/// <summary>
		/// The axis value comes back exactly as the host set it, with no smoothing, whereas Unity's
		/// GetAxis applies the Input Manager's sensitivity and gravity to keyboard and joystick
		/// axes, so there the value ramps over several frames.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }
		/// <summary>
		/// Mouse buttons always read as not pressed in this stub and the button index is ignored,
		/// unlike Unity, which reports the real button state.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
	}
}
