// Stand-in for the Unity engine: the frame (the scene's objects, script calls in the engine's order,
// coroutines, end-of-frame destruction, level loads), the host's API, time, input, resources,
// preferences, logging, screen and system facts. Written from the game's calls, not from the
// engine's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
namespace UnityEngine
{
	/// <summary>What the host (the example and the tests) drives the engine with.</summary>
	public static class EngineHost
	{
		/// <summary>Where Debug.Log and the device's messages go.</summary>
		public static Action<string> Log = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get { return Time.frameCount; } }

		/// <summary>A fresh world, as a new run of the program: every object is gone (no script is
		/// called, as when a process ends), time, input, level and device state are cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.Objects)
			{
				go.mAlive = false;
				foreach (Component c in go.mComponents) c.mAlive = false;
			}
			Scene.Objects.Clear();
			Scene.Behaviours.Clear();
			Scene.Coroutines.Clear();
			Scene.Pending.Clear();
			Resources.sCache.Clear();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Device.Reset();
			PlayerPrefs.Reload();
			QuitRequested = false;
		}

		/// <summary>One whole frame of deltaTime seconds in the engine's order.</summary>
		public static void Step(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			Input.BeginFrame();
			Device.Deliver();
			Scene.RunStarts();
			double fixedStep = Time.fixedDeltaTime;
			while (fixedStep > 0 && Time.sFixedTime + fixedStep <= Time.sTime + 1e-5)
			{
				Time.sFixedTime += fixedStep;
				Time.sInFixed = true;
				Scene.CallAll("FixedUpdate");
				Time.sInFixed = false;
				Scene.ResumeCoroutines(Coroutine.Phase.Fixed);
			}
			Scene.RunStarts();
			Scene.CallAll("Update");
			Scene.ResumeCoroutines(Coroutine.Phase.Update);
			Scene.CallAll("LateUpdate");
			Scene.RunGui();
			Scene.ResumeCoroutines(Coroutine.Phase.EndOfFrame);
			Scene.EndOfFrame();
		}

		/// <summary>The key is down for the next frame and released on the one after.</summary>
		public static void PressKey(KeyCode key) { Input.sPressNext.Add(key); }

		/// <summary>The key goes down on the next frame and stays down until it is let go.</summary>
		public static void HoldKey(KeyCode key, bool hold) { if (hold) Input.sHold.Add(key); else Input.sHold.Remove(key); }

		/// <summary>A tap at (x, y) in screen pixels from the top-left corner, as the pages lay out:
		/// on the next frame a touch begins there and mouse button 0 goes down; on the frame after,
		/// both end. Input's positions count y from the bottom, as the engine does.</summary>
		public static void Tap(float x, float y) { Input.sTapsNext.Enqueue(new Vector2(x, y)); }
	}

	/// <summary>The scene's objects and the calls into their scripts.</summary>
	static class Scene
	{
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> Coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> Pending = new List<KeyValuePair<Object, float>>();
		static Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();

		static bool Live(MonoBehaviour mb) { return mb.mAlive && mb.mAwoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>The named method of the script's class or its bases, any access, taking the
		/// given number of arguments (-1: none or one).</summary>
		static MethodInfo Find(Type type, string name, int args)
		{
			if (sMethods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = mi.GetParameters().Length;
					if (mi.Name == name && !mi.IsGenericMethodDefinition && (n == args || (args < 0 && n <= 1)) && (m == null || n > m.GetParameters().Length)) m = mi;
				}
			}
			sMethods[(type, name, args)] = m;
			return m;
		}

		static bool Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e && mb.mAlive) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) when (!(ex.InnerException is ProcessEnded))
			{
				Debug.LogError(ex.InnerException?.ToString() ?? ex.ToString());
			}
			catch (TargetInvocationException) { }
			return true;
		}

		/// <summary>Calls a message that takes no argument; a script without it is skipped.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m != null) Invoke(mb, m, null);
		}

		/// <summary>Calls a message with one argument (or none, if the method takes none).</summary>
		internal static bool CallWith(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name, -1);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return Invoke(mb, m, null);
			object arg = value;
			if (arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
			{
				try { arg = Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture); }
				catch (Exception) { Debug.LogError("SendMessage " + name + ": cannot pass " + arg.GetType().Name); return true; }
			}
			return Invoke(mb, m, new object[] { arg });
		}

		internal static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray()) if (Live(mb) && mb.mStarted) Call(mb, name);
		}

		internal static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				if (!mb.mStarted && Live(mb))
				{
					mb.mStarted = true;
					Call(mb, "Start");
				}
			}
		}

		/// <summary>OnGUI once for each of this frame's events: layout, the mouse and keys fed, repaint.</summary>
		internal static void RunGui()
		{
			List<Event> events = new List<Event> { new Event { type = EventType.Layout, mousePosition = Input.GuiMouse } };
			if (Input.GetMouseButtonDown(0)) events.Add(new Event { type = EventType.MouseDown, mousePosition = Input.GuiMouse, button = 0 });
			if (Input.GetMouseButtonUp(0)) events.Add(new Event { type = EventType.MouseUp, mousePosition = Input.GuiMouse, button = 0 });
			foreach (KeyCode k in Input.sDown) events.Add(new Event { type = EventType.KeyDown, keyCode = k, mousePosition = Input.GuiMouse });
			foreach (KeyCode k in Input.sUp) events.Add(new Event { type = EventType.KeyUp, keyCode = k, mousePosition = Input.GuiMouse });
			events.Add(new Event { type = EventType.Repaint, mousePosition = Input.GuiMouse });
			foreach (Event e in events)
			{
				Event.current = e;
				foreach (MonoBehaviour mb in Behaviours.ToArray())
				{
					if (Live(mb) && mb.mStarted && (e.type != EventType.Layout || mb.useGUILayout)) Call(mb, "OnGUI");
				}
			}
			Event.current = null;
		}

		internal static void ResumeCoroutines(Coroutine.Phase phase)
		{
			foreach (Coroutine c in Coroutines.ToArray())
			{
				if (c.mDone) continue;
				if (!c.mOwner.mAlive) { c.Stop(); continue; }
				if (c.mOwner.gameObject.activeInHierarchy && c.Ready(phase)) c.Resume();
			}
		}

		internal static void QueueDestroy(Object obj, float when) { Pending.Add(new KeyValuePair<Object, float>(obj, when)); }

		internal static void EndOfFrame()
		{
			KeyValuePair<Object, float>[] due = Pending.Where(p => p.Value <= Time.time).ToArray();
			Pending.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) if (p.Key) DestroyNow(p.Key);
			Application.EndOfFrame();
		}

		/// <summary>Destroys at once: scripts get OnDisable and OnDestroy, then the object tests null.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				go.transform.Collect(tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.mComponents.ToArray()) if (!(c is Transform)) DestroyComponent(c);
				}
				go.transform.DetachQuietly();
				foreach (GameObject g in tree)
				{
					g.mAlive = false;
					g.transform.mAlive = false;
					Objects.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				if (!(c is Transform)) DestroyComponent(c);
			}
			else obj.mAlive = false;
		}

		static void DestroyComponent(Component c)
		{
			if (!c.mAlive) return;
			if (c is MonoBehaviour mb)
			{
				bool active = mb.gameObject.activeInHierarchy;
				if (mb.mAwoken && mb.enabled && active) Call(mb, "OnDisable");
				mb.StopAllCoroutines();
				if (mb.mAwoken) Call(mb, "OnDestroy");
				Behaviours.Remove(mb);
			}
			c.mAlive = false;
			c.gameObject.mComponents.Remove(c);
		}

		/// <summary>Sends a message to every live script (OnLevelWasLoaded, OnApplicationQuit).</summary>
		internal static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				if (!mb.mAlive || !mb.gameObject.activeInHierarchy) continue;
				if (arg == null) Call(mb, name); else CallWith(mb, name, arg);
			}
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running routine: an IEnumerator (and the ones it yields, nested) resumed when
	/// what it last yielded is over.</summary>
	public class Coroutine : YieldInstruction
	{
		internal enum Phase { Fixed, Update, EndOfFrame }
		internal MonoBehaviour mOwner;
		internal bool mDone;
		Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		object mWait;
		float mWaitUntil;
		int mYieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { mOwner = owner; mStack.Push(routine); }

		internal void Stop()
		{
			mDone = true;
			Scene.Coroutines.Remove(this);
		}

		internal bool Ready(Phase phase)
		{
			if (mWait is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (mWait is Coroutine c) return c.mDone;
			if (phase != Phase.Update || Time.frameCount <= mYieldFrame) return false;
			if (mWait is WaitForSeconds) return Time.time >= mWaitUntil;
			if (mWait is AsyncOperation op) return op.isDone;
			return true;
		}

		internal void Resume()
		{
			while (!mDone)
			{
				IEnumerator top = mStack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex)
				{
					if (!(ex is ProcessEnded)) Debug.LogError(ex.ToString());
					Stop();
					return;
				}
				if (!more)
				{
					mStack.Pop();
					if (mStack.Count == 0) Stop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { mStack.Push(nested); continue; }
				mWait = y;
				mYieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) mWaitUntil = Time.time + w.mSeconds;
				return;
			}
		}
	}

	/// <summary>A level load in progress.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int mFramesLeft;
		public bool isDone { get { return mFramesLeft <= 0; } }
		public float progress { get { return isDone ? 1f : mFramesLeft == 1 ? 0.9f : 0f; } }
	}

	public enum RuntimePlatform { OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, Android = 11 }

	public static class Application
	{
		static string sLoading;
		static AsyncOperation sLoadOp;
		static Dictionary<string, int> sLevels = new Dictionary<string, int>();

		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; }

		internal static void Reset()
		{
			sLoading = null;
			sLoadOp = null;
			loadedLevelName = "";
			loadedLevel = 0;
			sLevels.Clear();
		}

		/// <summary>Ends the run: scripts get OnApplicationQuit, preferences are saved, the host stops.</summary>
		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.QuitRequested = true;
			Scene.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>Scenes are not written: any named level loads, as an empty scene.</summary>
		public static bool CanStreamedLevelBeLoaded(string levelName) { return !string.IsNullOrEmpty(levelName); }

		/// <summary>At the end of this frame, everything not kept is destroyed and the empty level starts.</summary>
		public static void LoadLevel(string name) { LoadLevelAsync(name).mFramesLeft = 1; }

		/// <summary>Loads over the next frames: progress shows, then the level starts as LoadLevel's does.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			sLoading = levelName;
			sLoadOp = new AsyncOperation { mFramesLeft = 2 };
			return sLoadOp;
		}

		internal static void EndOfFrame()
		{
			if (sLoadOp == null || --sLoadOp.mFramesLeft > 0) return;
			string name = sLoading;
			sLoadOp = null;
			foreach (GameObject go in Scene.Objects.ToArray())
			{
				if (go.mAlive && go.transform.parent == null && !go.mKeepOnLoad) Scene.DestroyNow(go);
			}
			if (!sLevels.TryGetValue(name, out int index)) sLevels[name] = index = sLevels.Count + 1;
			loadedLevelName = name;
			loadedLevel = index;
			Scene.Broadcast("OnLevelWasLoaded", index);
		}
	}

	public static class Time
	{
		internal static double sTime, sFixedTime, sRealTime;
		internal static bool sInFixed;
		static float sDelta, sUnscaled;

		public static float time { get { return (float)(sInFixed ? sFixedTime : sTime); } }
		public static float deltaTime { get { return sInFixed ? fixedDeltaTime * (timeScale > 0 ? 1 : 0) : sDelta; } }
		public static float unscaledDeltaTime { get { return sUnscaled; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)sRealTime; } }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			sTime = sFixedTime = sRealTime = 0;
			sDelta = sUnscaled = 0;
			sInFixed = false;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			sUnscaled = dt;
			sDelta = dt * timeScale;
			sTime += sDelta;
			sRealTime += dt;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97, B = 98, C = 99, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	/// <summary>What the host fed for this frame (EngineHost.PressKey, EngineHost.Tap).</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> sPressNext = new HashSet<KeyCode>(), sHold = new HashSet<KeyCode>();
		internal static Queue<Vector2> sTapsNext = new Queue<Vector2>();
		internal static HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sHeld = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();
		static Touch[] sTouches = new Touch[0];
		static bool sMouseDown, sMouseHeld, sMouseUp, sReleaseTap;
		static Vector3 sMouse, sMouseDelta;

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get { return sMouse; } }
		internal static Vector2 GuiMouse { get { return new Vector2(sMouse.x, Screen.height - sMouse.y); } }

		internal static void Reset()
		{
			sPressNext.Clear();
			sHold.Clear();
			sTapsNext.Clear();
			sDown.Clear();
			sHeld.Clear();
			sUp.Clear();
			sTouches = new Touch[0];
			sMouseDown = sMouseHeld = sMouseUp = sReleaseTap = false;
			sMouse = sMouseDelta = Vector3.zero;
			acceleration = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			HashSet<KeyCode> held = new HashSet<KeyCode>(sPressNext);
			held.UnionWith(sHold);
			sUp = new HashSet<KeyCode>(sHeld);
			sUp.ExceptWith(held);
			sDown = new HashSet<KeyCode>(sHold);
			sDown.ExceptWith(sHeld);
			sDown.UnionWith(sPressNext);
			sHeld = held;
			sPressNext = new HashSet<KeyCode>();
			sMouseDown = sMouseUp = false;
			sMouseDelta = Vector3.zero;
			if (sReleaseTap)
			{
				sReleaseTap = false;
				sMouseHeld = false;
				sMouseUp = true;
				sTouches = new Touch[] { new Touch { position = sTouches[0].position, phase = TouchPhase.Ended, deltaTime = Time.unscaledDeltaTime } };
			}
			else if (sTapsNext.Count > 0)
			{
				Vector2 p = sTapsNext.Dequeue();
				Vector3 at = new Vector3(p.x, Screen.height - p.y, 0f);
				sMouseDelta = at - sMouse;
				sMouse = at;
				sMouseDown = sMouseHeld = sReleaseTap = true;
				sTouches = new Touch[] { new Touch { position = at, phase = TouchPhase.Began, deltaTime = Time.unscaledDeltaTime } };
			}
			else sTouches = new Touch[0];
		}

		public static bool GetKey(KeyCode key) { return sHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && sMouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }
		public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
		public static int touchCount { get { return sTouches.Length; } }
		public static Touch GetTouch(int index) { return sTouches[index]; }

		/// <summary>The engine's default axes, from the keys and mouse fed: arrows/WASD give -1..1,
		/// "Mouse X/Y" the mouse's move; anything else is 0.</summary>
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
				case "Vertical": return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
				case "Mouse X": return sMouseDelta.x * 0.1f;
				case "Mouse Y": return sMouseDelta.y * 0.1f;
				default: return 0f;
			}
		}

		/// <summary>Forgets the keys held, as the engine's reset of its axes does.</summary>
		public static void ResetInputAxes()
		{
			sHeld.Clear();
			sDown.Clear();
			sMouseDelta = Vector3.zero;
		}
	}

	/// <summary>Resources/ beside the built program: text and binary files load as TextAssets; art is
	/// not in the tree, so a blank placeholder of the asked type stands in, named after its path.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>The folder under Resources matched without regard to case, as the engine matches.</summary>
		static string FindDir(string rel)
		{
			string dir = Root;
			foreach (string part in rel.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!Directory.Exists(dir)) return null;
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
				if (dir == null) return null;
			}
			return Directory.Exists(dir) ? dir : null;
		}

		static TextAsset LoadText(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			int cut = path.LastIndexOf('/');
			string dir = FindDir(cut < 0 ? "" : path.Substring(0, cut));
			string file = path.Substring(cut + 1);
			if (dir == null) return null;
			string found = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase))
				?? Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), file, StringComparison.OrdinalIgnoreCase));
			return found == null ? null : Text(found);
		}

		static TextAsset Text(string file)
		{
			TextAsset t = new TextAsset { mBytes = File.ReadAllBytes(file) };
			t.name = Path.GetFileNameWithoutExtension(file);
			return t;
		}

		public static Object Load(string path) { return LoadText(path); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object)) return LoadText(path);
			if (string.IsNullOrEmpty(path)) return null;
			string key = systemTypeInstance.FullName + ":" + path.ToLowerInvariant();
			if (sCache.TryGetValue(key, out Object o) && o) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject)) o = new GameObject(name, true);
			else if (typeof(Component).IsAssignableFrom(systemTypeInstance)) o = new GameObject(name, true).AddComponent(systemTypeInstance);
			else o = Blank(systemTypeInstance);
			if (o == null) return null;
			o.name = name;
			sCache[key] = o;
			return o;
		}

		/// <summary>An empty object of the type: made with no arguments, or else with default ones.</summary>
		static Object Blank(Type t)
		{
			ConstructorInfo c = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(k => k.GetParameters().Length).FirstOrDefault();
			try { return (Object)c.Invoke(c.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray()); }
			catch (Exception ex) { Debug.LogError("Resources: no blank " + t.Name + ": " + ex.InnerException?.Message); return null; }
		}

		/// <summary>Every text file in the folder; art folders hold none in this tree.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(TextAsset) && systemTypeInstance != typeof(Object)) return new Object[0];
			string dir = FindDir(path);
			return dir == null ? new Object[0] : Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => (Object)Text(f)).ToArray();
		}
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	/// <summary>Saved preferences, kept in a file beside the program (or where GAME_PREFS or FilePath
	/// points); written on Save() and when the application quits.</summary>
	public static class PlayerPrefs
	{
		static string sPath;
		static Dictionary<string, object> sValues;

		public static string FilePath
		{
			get { return sPath ?? Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
			set { sPath = value; sValues = null; }
		}

		internal static void Reload() { sValues = null; }

		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// <summary>One line a key: type letter (i, f, s), key and value, separated by tabs.</summary>
		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues != null) return sValues;
				sValues = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return sValues;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string key = Unesc(f[1]), val = Unesc(f[2]);
					if (f[0] == "i" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) sValues[key] = i;
					else if (f[0] == "f" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) sValues[key] = x;
					else if (f[0] == "s") sValues[key] = val;
				}
				return sValues;
			}
		}

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Esc(kv.Key) + "\t"
				+ Esc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))), new UTF8Encoding(false));
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { EngineHost.Log?.Invoke(message?.ToString() ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineHost.Log?.Invoke("Warning: " + (message?.ToString() ?? "Null")); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { EngineHost.Log?.Invoke("Error: " + (message?.ToString() ?? "Null")); }
		public static void LogError(object message, Object context) { LogError(message); }
		/// <summary>Lines are drawn only in the editor's scene view: nothing here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		/// <summary>Pauses the editor; a player build goes on.</summary>
		public static void DebugBreak() { }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>A landscape phone screen, 1280 x 720, until the game sets a resolution.</summary>
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			if (width > 0 && height > 0) { Screen.width = width; Screen.height = height; }
		}
	}

	/// <summary>Facts of this machine.</summary>
	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
				byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(id + Environment.MachineName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}
}
