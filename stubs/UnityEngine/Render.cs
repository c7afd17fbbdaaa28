// Stand-in for the Unity engine's render side, audio and animation. Values are kept and read
// back; nothing is drawn and no sound is made.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderTexture targetTexture;
		public static Camera current { get; internal set; }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		// Perspective projection by the vertical field of view onto the screen, z the distance ahead.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
			return new Vector3(Screen.width / 2f + l.x / l.z * f, Screen.height / 2f + l.y / l.z * f, l.z);
		}
		// Nothing is drawn: the scene's render pass runs for this camera into its target texture.
		public void Render()
		{
			var was = current;
			current = this;
			// Only OnPreRender reaches the camera's object in this stub, unlike Unity, whose
			// Camera.Render also sends OnPostRender and OnRenderImage to the camera's scripts.
			gameObject.SendMessageQuiet("OnPreRender");
			current = was;
			if (targetTexture != null) targetTexture.renders++;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];
		bool own;
		public Material sharedMaterial { get { return mats.FirstOrDefault(); } set { mats = new[] { value }; own = false; } }
		// The first use gives this renderer copies of its materials, as the engine does.
		public Material[] materials
		{
			get
			{
				if (!own) { mats = mats.Select(m => m == null ? null : new Material(m)).ToArray(); own = true; }
				return mats;
			}
			set { mats = value; own = true; }
		}
		public Material material { get { return materials.FirstOrDefault(); } set { materials = new[] { value }; } }
	}
	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		public static HashSet<string> keywords = new HashSet<string>();
		public static void EnableKeyword(string k) { keywords.Add(k); }
		public static void DisableKeyword(string k) { keywords.Remove(k); }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		public Material() { }
		public Material(Material m) { name = m.name; color = m.color; mainTexture = m.mainTexture; values = new Dictionary<string, object>(m.values); }
		public void SetVector(string n, Vector4 v) { values[n] = v; }
		public Vector4 GetVector(string n) { return values.TryGetValue(n, out var v) ? (Vector4)v : default; }
		public void SetTexture(string n, Texture t) { values[n] = t; }
		public Texture GetTexture(string n) { return values.TryGetValue(n, out var v) ? (Texture)v : null; }
	}

	public enum TextureFormat { ARGB32, RGB24, RGBA32 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
		/// <summary>
		/// The format and mipmap arguments are ignored in this stub, unlike Unity, which builds the
		/// texture in the given format and with mipmaps when asked.
		/// </summary>
		public Texture2D(int w, int h, TextureFormat f, bool mip) { width = w; height = h; pixels = new Color[w * h]; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		/// <summary>
		/// Coordinates outside the texture index the array directly in this stub, so they can throw
		/// or read from another row, unlike Unity, which clamps or repeats them by the texture's
		/// wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixels(Color[] c) { SetPixels(0, 0, width, height, c); }
		public void SetPixels(int x, int y, int w, int h, Color[] c)
		{
			for (int j = 0; j < h; j++)
				for (int i = 0; i < w; i++) pixels[(y + j) * width + x + i] = c[j * w + i];
		}
		public void Apply() { }
		// A plain PNG (8-bit RGB) of the pixels, top row first as the format wants.
		public byte[] EncodeToPNG()
		{
			// Alpha is always dropped in this stub, unlike Unity, whose PNG keeps an alpha channel
			// for textures in formats that have one, such as RGBA32.
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					var c = pixels[y * width + x];
					raw.WriteByte((byte)(Mathf.Clamp01(c.r) * 255)); raw.WriteByte((byte)(Mathf.Clamp01(c.g) * 255)); raw.WriteByte((byte)(Mathf.Clamp01(c.b) * 255));
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", Be(width).Concat(Be(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte[] Be(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var td = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(Be(data.Length)); s.Write(td);
			uint crc = 0xffffffff;
			foreach (var b in td)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(Be((int)~crc));
		}
	}

	public class RenderTexture : Texture
	{
		public int renders;
		public RenderTexture(int w, int h, int depth) { width = w; height = h; }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds;
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = default; return; }
			var b = new Bounds(verts[0], Vector3.zero);
			foreach (var v in verts) b.Encapsulate(v);
			bounds = b;
		}
		internal Mesh Copy() { var m = new Mesh { name = name, verts = verts, uv = (Vector2[])uv.Clone(), bounds = bounds }; return m; }
		// Each entry's vertices placed by its matrix, one after another; entries with no mesh left out.
		public void CombineMeshes(CombineInstance[] parts)
		{
			var v = new List<Vector3>(); var u = new List<Vector2>();
			foreach (var p in parts)
			{
				if (p.mesh == null) continue;
				v.AddRange(p.mesh.verts.Select(x => p.transform.MultiplyPoint(x)));
				u.AddRange(p.mesh.uv);
			}
			verts = v.ToArray(); uv = u.ToArray();
			RecalculateBounds();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool own;
		// The first use gives this filter its own copy of the shared mesh, as the engine does.
		public Mesh mesh
		{
			get
			{
				if (!own && sharedMesh != null) { sharedMesh = sharedMesh.Copy(); own = true; }
				return sharedMesh;
			}
			set { sharedMesh = value; own = true; }
		}
	}

	public class Light : Behaviour { }

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
		// The inset placed at the object's position taken as a fraction of the screen.
		public bool HitTest(Vector3 screen)
		{
			Vector3 p = transform.position;
			var r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return r.Contains(screen);
		}
	}

	public static class GUI
	{
		public static List<(Rect rect, Texture tex)> drawn = new List<(Rect, Texture)>();
		public static void DrawTexture(Rect r, Texture t) { drawn.Add((r, t)); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static List<(Vector3 at, float r)> drawn = new List<(Vector3, float)>();
		public static void DrawSphere(Vector3 at, float r) { drawn.Add((at, r)); }
	}

	public static class GL
	{
		public static bool wireframe;
		static GL() { Host.HostReset += () => wireframe = false; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool mute;
		float until = -1;
		public static List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get { return until >= 0 && Time.time < until; } }
		public void Play() { if (clip != null) { until = Time.time + clip.length / Math.Max(Math.Abs(pitch), 0.01f); played.Add(clip); } }
		public void Stop() { until = -1; }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AnimationState
	{
		public float speed = 1, time, length = 1;
		public string name;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		// Host side: a clip of the given length that this animation can play.
		public void AddClip(AnimationClip c, string n) { states[n] = new AnimationState { name = n, length = c.length }; }
		public AnimationState this[string n] { get { return states.TryGetValue(n, out var s) ? s : null; } }
		public bool Play(string n)
		{
			if (!states.TryGetValue(n, out playing)) return false;
			if (playing.speed >= 0 && playing.time >= playing.length) playing.time = 0;
			return true;
		}
		public bool isPlaying { get { return playing != null && playing.time >= 0 && playing.time <= playing.length; } }
		void Update()
		{
			if (playing != null) playing.time += playing.speed * Time.deltaTime;
			// Past either end the clip stops and is rewound, as a clip that plays once does.
			if (playing != null && (playing.time < 0 || playing.time > playing.length)) { playing.time = 0; playing = null; }
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
	}
}
