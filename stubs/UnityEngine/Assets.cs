// Stand-in for the Unity engine: renderers, cameras, textures, sound, animation and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			// Any name gives a shader here, created and cached on first use, unlike Unity, where
			// Shader.Find returns null for a shader it cannot find.
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return properties.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } }
		public void SetColor(string property, Color value) { properties[property] = value; }
		public Color GetColor(string property) { return properties.TryGetValue(property, out object c) ? (Color)c : Color.white; }
		public void SetTexture(string property, Texture value) { properties[property] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}

	public class Light : Behaviour
	{
		public int cullingMask = -1;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	// The plain renderer: each enabled renderer on a layer in the culling mask covers a screen
	// rectangle from its position (taken into the camera's frame) and scale, far ones first. A shader whose
	// name has "Reveal" draws the material's _SecretColor, one whose name has "Trans" draws at half strength.
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main { get { return Player.Live().Where(g => g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); } }

		/// <summary>
		/// Returns the point unchanged, unlike Unity, which maps screen coordinates and depth
		/// through the camera's projection into world space.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }

		internal void Render(Texture2D target)
		{
			int w = target.width, h = target.height;
			for (int i = 0; i < target.pixels.Length; i++) target.pixels[i] = backgroundColor;
			Vector3 eye = transform.position;
			Quaternion toCamera = Quaternion.Inverse(transform.rotation);
			var visible = Player.Live().Where(g => g.renderer != null && g.renderer.enabled && (cullingMask & (1 << g.layer)) != 0)
				.Select(g => (g, pos: toCamera * (g.transform.position - eye))).Where(v => v.pos.z > 0.01f)
				.OrderByDescending(v => v.pos.z).ToList();
			foreach ((GameObject g, Vector3 pos) in visible)
			{
				float f = h / pos.z;
				Vector3 scale = g.transform.localScale;
				int x0 = (int)(w / 2 + (pos.x - scale.x / 2) * f), x1 = (int)(w / 2 + (pos.x + scale.x / 2) * f);
				int y0 = (int)(h / 2 + (pos.y - scale.y / 2) * f), y1 = (int)(h / 2 + (pos.y + scale.y / 2) * f);
				Material m = g.renderer.materials.FirstOrDefault();
				if (m == null) continue;
				string shader = m.shader ? m.shader.name : string.Empty;
				Color c = shader.Contains("Reveal") ? m.GetColor("_SecretColor") : m.color;
				bool half = shader.Contains("Trans");
				for (int y = Math.Max(0, y0); y < Math.Min(h, y1); y++)
					for (int x = Math.Max(0, x0); x < Math.Min(w, x1); x++)
					{
						Color under = target.pixels[y * w + x];
						target.pixels[y * w + x] = half ? new Color((c.r + under.r) / 2, (c.g + under.g) / 2, (c.b + under.b) / 2) : c;
					}
			}
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		internal Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		/// <summary>
		/// Format and mipmap are ignored and every texture holds plain Color values, whereas Unity
		/// creates the texture in the given format, with mipmaps when asked.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		/// <summary>
		/// Does nothing, since Render and ReadPixels work on the pixel array directly; in Unity,
		/// Apply uploads changed pixels to the graphics card, and SetPixel changes are not drawn
		/// without it.
		/// </summary>
		public void Apply() { }

		// Reads from the screen (origin bottom left) into this texture at (destX, destY).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Texture2D screen = Player.Framebuffer();
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, screen.GetPixel((int)source.x + x, (int)source.y + y));
		}

		// A real PNG: 8-bit RGB, rows top first.
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b));
				}
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			WriteInt(header, 0, width); WriteInt(header, 4, height);
			header[8] = 8; header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Only the size of a PNG file is read: the placeholders are blank.
		internal static Texture2D FromPNG(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			int w = b.Length >= 24 ? (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19]) : 1;
			int h = b.Length >= 24 ? (b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : 1;
			return new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(path) };
		}

		static byte ToByte(float f) { return (byte)Math.Clamp((int)Math.Round(f * 255), 0, 255); }
		static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[4];
			WriteInt(head, 0, data.Length);
			s.Write(head);
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body);
			uint crc = 0xffffffff;
			foreach (byte x in body)
			{
				crc ^= x;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(head, 0, (int)~crc);
			s.Write(head);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Playing only sets the flag: no sound is made and time never advances, while in Unity
		/// time moves on during playback.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
	}

	public class MovieTexture : Texture
	{
		public AudioClip audioClip { get; internal set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal readonly List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode;
		public bool playAutomatically = true;

		public void AddClip(string clipName, float length) { states.Add(new AnimationState { name = clipName, length = length }); }
		/// <summary>
		/// Empty here; Unity's Sample applies the current animation state to the animated objects.
		/// </summary>
		public void Sample() { }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		// "a/b" loads Resources/a/b.<ext>: .xml/.txt text, .png texture, .guiskin skin, .ogv movie, .wav clip.
		public static Object Load(string path)
		{
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? string.Empty);
			string file = Path.GetFileName(path);
			if (file.Length == 0 || !Directory.Exists(dir)) return null;
			string found = Directory.GetFiles(dir, file + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file);
			if (found == null) return null;
			switch (Path.GetExtension(found))
			{
				case ".xml":
				case ".txt": return new TextAsset { name = file, text = File.ReadAllText(found) };
				case ".png": return Texture2D.FromPNG(found);
				case ".guiskin": return new GUISkin { name = file };
				case ".ogv": return new MovieTexture { name = file, audioClip = new AudioClip { name = file } };
				case ".wav": return new AudioClip { name = file };
			}
			return null;
		}

		/// <summary>
		/// Frees nothing and reports done at once, whereas Unity unloads unused assets
		/// asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		// file:// and http:// addresses; the read finishes at once.
		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://")) text = File.ReadAllText(new Uri(url).LocalPath);
				else using (var client = new System.Net.Http.HttpClient()) text = client.GetStringAsync(url).Result;
			}
			catch (Exception e) { error = e.Message; text = string.Empty; }
		}
	}
}
