// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs, Resources, Application,
// Screen and Debug. Input is what the host set for the frame; nothing opens, quits or draws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>
	/// Key values run from 0 in the order listed, unlike Unity's KeyCode, where A is 97 and Mouse0
	/// is 323, so casting ints to keys gives different keys here.
	/// </summary>
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2 }

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		// Host side: hold a key or mouse button (KeyCode.Mouse0 + n) from this frame on, or let it go.
		public static void Hold(KeyCode k, bool down) { if (down) held.Add(k); else held.Remove(k); }
		internal static void NextFrame() { before = new HashSet<KeyCode>(held); }
		internal static void Clear() { held.Clear(); before.Clear(); axes.Clear(); mousePosition = Vector3.zero; acceleration = Vector3.zero; }

		/// <summary>
		/// A name matches a member with its spaces dropped, so "space" and "mouse 0" work, but
		/// Unity's arrow names such as "up" match no member and throw here.
		/// </summary>
		static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true); }
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return held.Contains(k) && !before.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !held.Contains(k) && before.Contains(k); }
		public static bool GetKeyUp(string k) { return GetKeyUp(Key(k)); }
		public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }
		/// <summary>
		/// An axis the host never set gives 0, where Unity throws for an axis that is not set up;
		/// the value comes back exactly as set, with no smoothing.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static string file;
		internal static void Open(string path)
		{
			file = path;
			ints = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { return ints.TryGetValue(key, out var v) ? v : def; }
		public static void SetInt(string key, int v) { ints[key] = v; }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, ints.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static Resources() { Host.HostReset += () => loaded.Clear(); }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue(path, out var o) && type.IsInstanceOfType(o)) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			if (file.EndsWith(".prefab"))
				o = Host.Prefab(name, go => { foreach (var l in File.ReadAllLines(file)) if (l.Trim() != "") go.AddComponent(l.Trim()); });
			else o = new TextAsset { name = name, text = File.ReadAllText(file) };
			if (!type.IsInstanceOfType(o)) return null;
			return loaded[path] = o;
		}
		/// <summary>
		/// Does nothing here, unlike Unity, which unloads assets that nothing refers to.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string dataPath { get; set; }
		public static void LoadLevel(int i) { Host.pendingLevel = i; Host.pendingName = null; }
		public static void LoadLevel(string n) { Host.pendingName = n; Host.pendingLevel = null; }
		public static void OpenURL(string url) { Host.opened.Add(url); }
		public static void Quit() { Host.quit = true; }
		// Nothing is rendered: the shot is a blank image of the screen's size.
		public static void CaptureScreenshot(string path, int superSize)
		{
			var t = new Texture2D(Screen.width * Math.Max(1, superSize), Screen.height * Math.Max(1, superSize));
			File.WriteAllBytes(path, t.EncodeToPNG());
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool lockCursor { get; set; }
	}

	public static class Debug
	{
		public static void Log(object m) { Console.WriteLine(m); }
		public static void LogError(object m) { Console.Error.WriteLine(m); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}
}

namespace UnityEngine.SceneManagement
{
	static class SceneManager { }
}
