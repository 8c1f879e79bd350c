// Stand-in for the Unity engine: value types, enums and static services.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Value types, enums and static services that mostly hold plain data; Player fills and clears
	/// Time, Input, Screen and PlayerPrefs, and Application forwards loads, page calls and
	/// screenshots to Player.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 : IEquatable<Vector3>
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public bool Equals(Vector3 other) { return x == other.x && y == other.y && z == other.z; }
		public override bool Equals(object obj) { return obj is Vector3 v && Equals(v); }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees about z, then x, then y, as Unity applies them.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Rotates the point: q v q⁻¹.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is Color c && c == this; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
	}

	public struct Rect
	{
		/// <summary>
		/// The fields can only be read here, while Unity's Rect lets each of them be set.
		/// </summary>
		float rx, ry, rw, rh;
		public Rect(float x, float y, float width, float height) { rx = x; ry = y; rw = width; rh = height; }
		public float x { get { return rx; } }
		public float y { get { return ry; } }
		public float width { get { return rw; } }
		public float height { get { return rh; } }
		public bool Contains(Vector2 p) { return p.x >= rx && p.x < rx + rw && p.y >= ry && p.y < ry + rh; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "[{0:0.#},{1:0.#},{2:0.#},{3:0.#}]", rx, ry, rw, rh); }
	}

	public struct Resolution { public int width, height; }

	public struct RaycastHit { }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, RightShift = 303, LeftShift = 304 }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition { get; set; }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed of 1, restored by Player.Reset, gives every run the same values; Unity
		/// seeds differently each run.
		/// </summary>
		static System.Random source = new System.Random(1);
		internal static void Reset() { source = new System.Random(1); }
		// In [0, 1], as Unity's.
		public static float value { get { return (float)source.Next(0, 1000001) / 1000000f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Output("[log] " + message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory and cleared by Player.Reset, so nothing persists between runs as Unity's
		/// saved prefs do.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool showCursor { get; set; }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; internal set; }
		public static Resolution currentResolution { get; internal set; }
		/// <summary>
		/// The new size applies at once; Unity switches only when the current frame ends.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public class AsyncOperation
	{
		internal int framesLeft;
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static string dataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Data");
		/// <summary>
		/// Always WindowsPlayer, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		public static void CaptureScreenshot(string path)
		{
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
			System.IO.File.WriteAllBytes(path, Player.Framebuffer().EncodeToPNG());
		}
		/// <summary>
		/// These only log a line; Unity opens the URL or calls into the hosting page.
		/// </summary>
		public static void OpenURL(string url) { Player.Output("[url] " + url); }
		public static void ExternalEval(string script) { Player.Output("[page] eval " + script); }
		public static void ExternalCall(string function, params object[] args) { Player.Output("[page] " + function + "(" + string.Join(", ", args) + ")"); }
		public static bool CanStreamedLevelBeLoaded(int index) { return Player.levels.ContainsKey(index); }
		public static void LoadLevel(int index) { Player.RequestLoad(index, null); }
		public static void LoadLevel(string name) { Player.RequestLoad(Player.LevelIndex(name), null); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			// Always three frames: Player counts framesLeft down once per Frame and builds the
			// level on the third, whatever its size.
			AsyncOperation op = new AsyncOperation { framesLeft = 3 };
			Player.RequestLoad(Player.LevelIndex(name), op);
			return op;
		}
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseDown, mouseUp;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 is simulated; any other button reads false.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}
}
