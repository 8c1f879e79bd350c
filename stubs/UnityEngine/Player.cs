// Stand-in for the Unity engine: the player. It runs frames on simulated time (a fixed step, so runs
// repeat exactly), loads the levels the host registers, and takes the player's commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every object, coroutine and queued load or destroy in static lists and moves them
	/// forward one Frame at a time; the input commands set Input, run frames and clear it again.
	/// Unlike Unity's loop, a frame runs FixedUpdate exactly once and OnGUI once per behaviour
	/// rather than once per event, and has no LateUpdate step.
	/// </summary>
	public static class Player
	{
		public const float step = 0.02f;
		internal static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> awaiting = new List<MonoBehaviour>();
		static readonly List<Object> destroying = new List<Object>();
		static readonly List<(int index, AsyncOperation op)> loads = new List<(int, AsyncOperation)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static int frame;
		static string pressKey, focusKey, typed;
		static Vector2 pressPoint;
		internal static List<GUIControl> controls = new List<GUIControl>();

		/// <summary>The controls drawn in the last frame, in drawing order.</summary>
		public static List<GUIControl> lastFrame { get; private set; } = new List<GUIControl>();
		/// <summary>Every line the player printed: logs, page calls, URLs, errors.</summary>
		public static readonly List<string> log = new List<string>();
		public static bool echo = true;

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float waitUntil;
			public int resumeFrame;
			public bool endOfFrame;
		}

		/// <summary>Clears every object, level, pref and input: a fresh player with a 1164x873 desktop.</summary>
		public static void Reset()
		{
			levels.Clear(); objects.Clear(); awaiting.Clear(); destroying.Clear(); loads.Clear(); routines.Clear();
			controls = new List<GUIControl>(); lastFrame = new List<GUIControl>(); log.Clear();
			PlayerPrefs.values.Clear();
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear();
			Input.mouseHeld = Input.mouseDown = Input.mouseUp = false;
			Input.touches = new Touch[0];
			Input.mousePosition = Vector3.zero;
			Time.time = 0; frame = 0;
			pressKey = focusKey = typed = null;
			Random.Reset();
			Screen.currentResolution = new Resolution { width = 1164, height = 873 };
			Screen.SetResolution(1164, 873, true);
			Screen.orientation = ScreenOrientation.Unknown;
			GUI.skin = null;
		}

		public static void RegisterLevel(int index, string name, Action build) { levels[index] = (name, build); }

		internal static int LevelIndex(string name) { return levels.Where(l => l.Value.name == name).Select(l => l.Key).DefaultIfEmpty(-1).First(); }

		internal static void Output(string line)
		{
			log.Add(line);
			if (echo) Console.WriteLine(line);
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.active).ToList(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (building) awaiting.Add(mb);
			else Awake(mb);
		}

		internal static void QueueDestroy(Object obj) { destroying.Add(obj); }

		internal static void RequestLoad(int index, AsyncOperation op)
		{
			if (!levels.ContainsKey(index)) { Output("[error] no level " + index); return; }
			loads.Add((index, op));
		}

		// The screen as the main camera draws it now.
		internal static Texture2D Framebuffer()
		{
			var screen = new Texture2D(Screen.width, Screen.height);
			Camera cam = Camera.main;
			if (cam != null) cam.Render(screen);
			return screen;
		}

		/// <summary>
		/// Only public methods are looked up, so a private Awake, Start or Update, which Unity
		/// would call, is skipped here.
		/// </summary>
		static MethodInfo Method(System.Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo m))
				methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
			return m;
		}

		static void Invoke(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = args.Length == 0 ? Method(mb.GetType(), name) : mb.GetType().GetMethod(name, args.Select(a => a.GetType()).ToArray());
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, args.Length == 0 ? null : args);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Output("[error] " + mb.GetType().Name + "." + name + ": " + e.InnerException); }
		}

		static void Awake(MonoBehaviour mb) { mb.awoken = true; Invoke(mb, "Awake"); }

		static List<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && b.enabled && b.awoken).ToList();
		}

		static void Call(string name) { foreach (MonoBehaviour mb in Behaviours()) if (!mb.destroyed) Invoke(mb, name); }

		static void Build(int index)
		{
			building = true;
			levels[index].build();
			building = false;
			List<MonoBehaviour> list = awaiting.ToList();
			awaiting.Clear();
			foreach (MonoBehaviour mb in list) Awake(mb);
		}

		static bool Kept(GameObject g)
		{
			for (Transform t = g.transform; t != null; t = t.parent) if (t.gameObject.keepOnLoad) return true;
			return false;
		}

		static void Loads()
		{
			foreach (var load in loads.ToList())
			{
				if (load.op == null)
				{
					loads.Remove(load);
					foreach (GameObject g in objects.Where(g => !Kept(g)).ToList()) Remove(g);
					Build(load.index);
					foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnLevelWasLoaded", load.index);
				}
				else if (--load.op.framesLeft <= 0)
				{
					loads.Remove(load);
					Build(load.index);
					load.op.isDone = true;
				}
			}
		}

		static void Remove(Object obj)
		{
			// Removal is immediate and calls no OnDestroy, which Unity sends to each MonoBehaviour
			// it destroys.
			obj.destroyed = true;
			if (obj is GameObject g)
			{
				objects.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
				foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
				g.transform.parent = null;
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
			routines.RemoveAll(r => r.owner.destroyed);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Resume(r);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static void Resume(Routine r)
		{
			r.endOfFrame = false;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Output("[error] coroutine of " + r.owner.GetType().Name + ": " + e); more = false; r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) r.endOfFrame = true;
				r.resumeFrame = frame + 1;
				return;
			}
			routines.Remove(r);
		}

		/// <summary>Runs one frame: loads, Start, FixedUpdate, Update, coroutines, OnGUI, end-of-frame coroutines, destroys.</summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = step;
			Time.time += step;
			Loads();
			foreach (MonoBehaviour mb in Behaviours().Where(b => !b.started)) { mb.started = true; Invoke(mb, "Start"); }
			Call("FixedUpdate");
			Call("Update");
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && !r.endOfFrame && r.resumeFrame <= frame && r.waitUntil <= Time.time + 0.0001f) Resume(r);
			controls = new List<GUIControl>();
			foreach (MonoBehaviour mb in Behaviours())
			{
				GUI.BeginFrame();
				if (!mb.destroyed) Invoke(mb, "OnGUI");
			}
			if (Input.mouseDown) Press();
			foreach (Routine r in routines.ToList()) if (r.endOfFrame && routines.Contains(r)) Resume(r);
			foreach (Object obj in destroying.ToList()) Remove(obj);
			destroying.Clear();
			lastFrame = controls;
		}

		static readonly string[] interactive = { "Button", "RepeatButton", "Slider", "TextArea" };

		static bool Inside(GUIControl c, Vector2 p) { return c.rect.Contains(p) && c.clip.Contains(p); }

		// The press goes to the first control drawn under it, a window's controls first.
		static void Press()
		{
			var hits = controls.Where(c => interactive.Contains(c.kind) && Inside(c, pressPoint)).ToList();
			GUIControl hit = hits.FirstOrDefault(c => c.window >= 0) ?? hits.FirstOrDefault();
			pressKey = hit == null ? null : Key(hit);
			if (hit != null && hit.kind == "TextArea") focusKey = pressKey;
		}

		static string Key(GUIControl c) { return c.kind == "Button" || c.kind == "RepeatButton" ? c.Key : c.kind + "|" + c.style + "|" + c.rect + "|" + c.window; }

		static Vector2 GuiMouse() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

		internal static bool Clicked(GUIControl c)
		{
			if (!Input.mouseUp || pressKey == null || pressKey != Key(c) || !Inside(c, GuiMouse())) return false;
			pressKey = null;
			return true;
		}

		internal static bool Held(GUIControl c) { return Input.mouseHeld && !Input.mouseDown && pressKey != null && pressKey == Key(c); }

		internal static string Typed(GUIControl c, string text)
		{
			if (typed == null || (focusKey != null && focusKey != Key(c))) return text;
			focusKey = Key(c);
			text += typed;
			typed = null;
			return text;
		}

		// ---- the player's commands, also called directly by tests ----

		public static void Wait(float seconds) { for (int i = (int)Math.Ceiling(seconds / step - 0.0001f); i > 0; i--) Frame(); }

		static void Mouse(float x, float y) { Input.mousePosition = new Vector3(x, Screen.height - y, 0); }

		public static void Click(float x, float y) { Drag(x, y, x, y, 0); }

		public static void Drag(float x1, float y1, float x2, float y2, int heldFrames = 10)
		{
			Mouse(x1, y1);
			pressPoint = new Vector2(x1, y1);
			Input.mouseDown = Input.mouseHeld = true;
			Frame();
			Input.mouseDown = false;
			for (int i = 1; i <= heldFrames; i++) { Mouse(x1 + (x2 - x1) * i / heldFrames, y1 + (y2 - y1) * i / heldFrames); Frame(); }
			Input.mouseHeld = false;
			Input.mouseUp = true;
			Mouse(x2, y2);
			Frame();
			Input.mouseUp = false;
			pressKey = null;
			Frame();
			Frame();
		}

		/// <summary>Clicks the first control of the last frame whose text, else style, is the given one.</summary>
		public static bool Click(string textOrStyle)
		{
			GUIControl c = lastFrame.FirstOrDefault(k => k.text == textOrStyle) ?? lastFrame.FirstOrDefault(k => k.style == textOrStyle);
			if (c == null) { Output("[error] nothing drawn with text or style '" + textOrStyle + "'"); return false; }
			float x0 = Math.Max(c.rect.x, c.clip.x), x1 = Math.Min(c.rect.x + c.rect.width, c.clip.x + c.clip.width);
			float y0 = Math.Max(c.rect.y, c.clip.y), y1 = Math.Min(c.rect.y + c.rect.height, c.clip.y + c.clip.height);
			Click((x0 + x1) / 2, (y0 + y1) / 2);
			return true;
		}

		public static void Type(string text) { typed = text.Replace("\\n", "\n"); Frame(); typed = null; }

		public static void Key(KeyCode key, bool press = true, bool release = true)
		{
			if (press) { Input.down.Add(key); Input.held.Add(key); Frame(); Input.down.Clear(); }
			if (release) { Input.held.Remove(key); Input.up.Add(key); Frame(); Input.up.Clear(); }
		}

		static Touch Finger(float x, float y, TouchPhase phase, float dx = 0) { return new Touch { phase = phase, position = new Vector2(x, Screen.height - y), deltaPosition = new Vector2(dx, 0) }; }

		/// <summary>A tap of one or two fingers at (x, y); two fingers sit 20 pixels either side. The mouse follows the touch.</summary>
		public static void Tap(float x, float y, int fingers)
		{
			Mouse(x, y);
			Input.touches = fingers == 1 ? new[] { Finger(x, y, TouchPhase.Began) } : new[] { Finger(x - 20, y, TouchPhase.Began), Finger(x + 20, y, TouchPhase.Began) };
			Frame();
			Input.touches = fingers == 1 ? new[] { Finger(x, y, TouchPhase.Ended) } : new[] { Finger(x - 20, y, TouchPhase.Ended), Finger(x + 20, y, TouchPhase.Ended) };
			Frame();
			Input.touches = new Touch[0];
			Frame();
		}

		/// <summary>Two fingers about (x, y) move from the given spread to the other over ten frames.</summary>
		public static void Pinch(float x, float y, float from, float to)
		{
			Mouse(x, y);
			Input.touches = new[] { Finger(x - from / 2, y, TouchPhase.Began), Finger(x + from / 2, y, TouchPhase.Began) };
			Frame();
			for (int i = 1; i <= 10; i++)
			{
				float spread = from + (to - from) * i / 10, d = (to - from) / 20;
				Input.touches = new[] { Finger(x - spread / 2, y, TouchPhase.Moved, -d), Finger(x + spread / 2, y, TouchPhase.Moved, d) };
				Frame();
			}
			Input.touches = new Touch[0];
			Frame();
		}

		/// <summary>Turns the device; between portrait and landscape the screen's sides swap.</summary>
		public static void Orient(ScreenOrientation o)
		{
			bool wasPortrait = Screen.width < Screen.height;
			bool portrait = o == ScreenOrientation.Portrait || o == ScreenOrientation.PortraitUpsideDown;
			if (portrait != wasPortrait) Screen.SetResolution(Screen.height, Screen.width, Screen.fullScreen);
			Screen.orientation = o;
			Frame();
		}

		public static void Send(string objectName, string method, string arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) Output("[error] no object " + objectName);
			else go.SendMessage(method, arg);
			Frame();
		}

		public static IEnumerable<string> ScreenLines() { return lastFrame.Select(c => c.ToString()); }

		/// <summary>Runs one command line; false for quit.</summary>
		public static bool Command(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
			try
			{
				switch (w[0])
				{
					case "quit": return false;
					case "screen": foreach (string s in ScreenLines()) Console.WriteLine(s); break;
					case "wait": Wait(f(1)); break;
					case "click":
						if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out _)) Click(f(1), f(2));
						else Click(rest);
						break;
					case "drag": Drag(f(1), f(2), f(3), f(4)); break;
					case "type": Type(rest); break;
					case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w.Length < 3 || w[2] == "down", w.Length < 3 || w[2] == "up"); break;
					case "touch":
						if (w[1] == "pinch") Pinch(f(2), f(3), f(4), f(5));
						else Tap(f(2), f(3), w[1] == "tap2" ? 2 : 1);
						break;
					case "orient": Orient((ScreenOrientation)Enum.Parse(typeof(ScreenOrientation), w[1], true)); break;
					case "send": Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
					case "pref":
						if (int.TryParse(w[2], out int v)) PlayerPrefs.SetInt(w[1], v); else PlayerPrefs.SetString(w[1], string.Join(" ", w.Skip(2)));
						Frame();
						break;
					default: Output("[error] unknown command " + w[0]); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Output("[error] bad command: " + line); }
			return true;
		}

		/// <summary>Loads the level and runs the first second of frames.</summary>
		public static void Begin(int level) { RequestLoad(level, null); Wait(1); }

		public static void Run(TextReader commands)
		{
			string line;
			while ((line = commands.ReadLine()) != null && Command(line)) { }
		}
	}
}
