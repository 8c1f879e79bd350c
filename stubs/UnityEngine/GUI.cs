// Stand-in for the Unity engine: immediate-mode GUI that records each frame's controls and takes clicks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = string.Empty;
		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }

		// A fixed character size: 7 pixels wide, lines 16 pixels high.
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? string.Empty).Split('\n');
			return new Vector2(7 * lines.Max(l => l.Length), 16 * lines.Length);
		}

		/// <summary>
		/// Wraps by character count at 7 pixels each, so a 25-character line in width 70 takes 3
		/// lines, 48 pixels; Unity wraps at word boundaries using the font's glyph widths.
		/// </summary>
		public float CalcHeight(GUIContent content, float width)
		{
			int perLine = Math.Max(1, (int)(width / 7));
			return 16 * (content.text ?? string.Empty).Split('\n').Sum(l => Math.Max(1, (l.Length + perLine - 1) / perLine));
		}
	}

	public class GUISkin : Object
	{
		/// <summary>
		/// Any name gives a new style that carries only that name, while Unity looks the name up
		/// among the skin's own styles.
		/// </summary>
		public GUIStyle GetStyle(string styleName) { return new GUIStyle { name = styleName }; }
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public string tooltip = string.Empty;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public class GUILayoutOption
	{
		internal string kind;
		internal float value;
	}

	// One control drawn in a frame, in screen coordinates (top-left origin).
	public class GUIControl
	{
		public string kind, text, style;
		public Rect rect, clip;
		public int window = -1;
		internal string Key { get { return kind + "|" + style + "|" + text + "|" + rect + "|" + window; } }
		public override string ToString() { return kind + " '" + text.Replace("\n", "\\n") + "' " + style + " " + rect + (window >= 0 ? " window " + window : string.Empty); }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		internal static Vector2 origin;
		internal static Rect clip;
		internal static int window = -1;
		static readonly Stack<(Vector2, Rect)> groups = new Stack<(Vector2, Rect)>();

		internal static void BeginFrame() { groups.Clear(); origin = Vector2.zero; clip = new Rect(0, 0, Screen.width, Screen.height); window = -1; GUILayout.Reset(); }

		internal static GUIControl Record(string kind, Rect r, string text, GUIStyle style)
		{
			Rect screen = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
			var c = new GUIControl { kind = kind, rect = screen, clip = clip, text = text ?? string.Empty, style = style == null ? string.Empty : style.name, window = window };
			Player.controls.Add(c);
			return c;
		}

		static string TextOf(GUIContent c) { return c.text.Length > 0 ? c.text : c.image ? c.image.name : c.tooltip; }

		public static void Label(Rect r, string text) { Record("Label", r, text, null); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text, style); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text, style); }
		public static void Box(Rect r, Texture image) { Record("Box", r, image ? image.name : string.Empty, null); }
		public static void Box(Rect r, GUIContent content, GUIStyle style) { Record("Box", r, TextOf(content), style); }
		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, image ? image.name : string.Empty, null); }

		public static bool Button(Rect r, string text) { return Player.Clicked(Record("Button", r, text, null)); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Player.Clicked(Record("Button", r, text, style)); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Player.Clicked(Record("Button", r, image ? image.name : string.Empty, style)); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Player.Clicked(Record("Button", r, TextOf(content), style)); }
		public static bool RepeatButton(Rect r, GUIContent content, GUIStyle style) { return Player.Held(Record("RepeatButton", r, TextOf(content), style)); }

		public static float HorizontalSlider(Rect r, float value, float left, float right)
		{
			GUIControl c = Record("Slider", r, string.Empty, "horizontalslider");
			if (Player.Held(c) && r.width > 0)
			{
				float t = Mathf.Clamp((Input.mousePosition.x - c.rect.x) / r.width, 0, 1);
				return left + (right - left) * t;
			}
			return value;
		}

		public static string TextArea(Rect r, string text, GUIStyle style)
		{
			return Player.Typed(Record("TextArea", r, text, style), text);
		}

		public static void BeginGroup(Rect r)
		{
			groups.Push((origin, clip));
			origin = new Vector2(origin.x + r.x, origin.y + r.y);
			clip = Intersect(clip, new Rect(origin.x, origin.y, r.width, r.height));
		}

		public static void EndGroup() { (origin, clip) = groups.Pop(); }

		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view)
		{
			groups.Push((origin, clip));
			clip = Intersect(clip, new Rect(origin.x + r.x, origin.y + r.y, r.width, r.height));
			// The content scrolls no further than its own size past the view, as in Unity.
			scroll = new Vector2(Mathf.Clamp(scroll.x, 0, Math.Max(0, view.width - r.width)), Mathf.Clamp(scroll.y, 0, Math.Max(0, view.height - r.height)));
			origin = new Vector2(origin.x + r.x - scroll.x, origin.y + r.y - scroll.y);
			return scroll;
		}

		public static void EndScrollView() { EndGroup(); }

		/// <summary>
		/// The function runs at once inside the window's group and the same rect comes back, so a
		/// window never moves; in Unity the returned rect follows GUI.DragWindow.
		/// </summary>
		public static Rect Window(int id, Rect r, WindowFunction func, string title)
		{
			int outer = window;
			Record("Window", r, title, null);
			BeginGroup(r);
			window = id;
			func(id);
			window = outer;
			EndGroup();
			return r;
		}

		static Rect Intersect(Rect a, Rect b)
		{
			float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
			return new Rect(x, y, Math.Max(0, Math.Min(a.x + a.width, b.x + b.width) - x), Math.Max(0, Math.Min(a.y + a.height, b.y + b.height) - y));
		}
	}

	// Places controls in order: rows, columns, spaces, fixed widths and heights.
	public static class GUILayout
	{
		class Group { public bool horizontal; public float x, y, cx, cy, w, h; }
		static readonly Stack<Group> stack = new Stack<Group>();

		internal static void Reset() { stack.Clear(); stack.Push(new Group()); }

		static Rect Next(float w, float h)
		{
			Group g = stack.Peek();
			Rect r = new Rect(g.cx, g.cy, w, h);
			Advance(g, w, h);
			return r;
		}

		static void Advance(Group g, float w, float h)
		{
			if (g.horizontal) { g.cx += w; g.h = Math.Max(g.h, h); g.w = g.cx - g.x; }
			else { g.cy += h; g.w = Math.Max(g.w, w); g.h = g.cy - g.y; }
		}

		static Rect Place(GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			Vector2 size = style.CalcSize(content);
			float w = size.x, h = size.y;
			foreach (GUILayoutOption o in options)
			{
				if (o.kind == "Width") w = o.value;
				if (o.kind == "Height") h = o.value;
				if (o.kind == "MinHeight") h = Math.Max(h, o.value);
			}
			if (stack.Count == 0) Reset();
			return Next(w, h);
		}

		static void Begin(bool horizontal)
		{
			if (stack.Count == 0) Reset();
			Group p = stack.Peek();
			stack.Push(new Group { horizontal = horizontal, x = p.cx, y = p.cy, cx = p.cx, cy = p.cy });
		}

		static void End()
		{
			Group g = stack.Pop();
			if (stack.Count == 0) Reset();
			Advance(stack.Peek(), g.w, g.h);
		}

		/// <summary>
		/// Layout options are ignored for rows and columns, which take exactly the size of what
		/// they hold, unlike Unity, which applies options such as Width to the group.
		/// </summary>
		public static void BeginVertical(params GUILayoutOption[] options) { Begin(false); }
		public static void EndVertical() { End(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { Begin(true); }
		public static void EndHorizontal() { End(); }

		public static void Space(float pixels)
		{
			if (stack.Count == 0) Reset();
			Group g = stack.Peek();
			if (g.horizontal) Advance(g, pixels, 0); else Advance(g, 0, pixels);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(Place(new GUIContent(text), style, options), text, style); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(Place(content, style, options), content, style); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(Place(new GUIContent(text), style, options), text, style); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Box(Place(new GUIContent(text), style, options), text, style); }

		public static GUILayoutOption Width(float w) { return new GUILayoutOption { kind = "Width", value = w }; }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption { kind = "Height", value = h }; }
		public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption { kind = "MinHeight", value = h }; }
		/// <summary>
		/// The expand flag is dropped and Place ignores this option, so a control keeps its content
		/// width; in Unity ExpandWidth(true) lets it stretch to fill the space.
		/// </summary>
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption { kind = "ExpandWidth" }; }
	}
}
