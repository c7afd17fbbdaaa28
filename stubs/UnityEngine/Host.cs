// Stand-in for the Unity engine's player loop: the host part that a test or the example drives.
// It keeps the one world, registers scenes, runs frames, sets input and reads what was opened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool makingPrefab;
		internal static int? pendingLevel;
		internal static string pendingName;
		static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static float fixedLeft;

		public static List<string> opened = new List<string>();
		public static bool quit;

		// A fresh world: no objects or scenes, time at zero, no input, preferences in the folder given.
		public static void Reset(string prefsFolder)
		{
			foreach (var go in objects.ToList())
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.Clear(); destroys.Clear(); coroutines.Clear(); scenes.Clear();
			pendingLevel = null; pendingName = null; fixedLeft = 0;
			opened.Clear(); quit = false;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Input.Clear();
			Screen.width = 1280; Screen.height = 720; Screen.lockCursor = false;
			AudioSource.played.Clear(); AudioListener.pause = false;
			Application.loadedLevel = 0;
			Application.dataPath = prefsFolder;
			PlayerPrefs.Open(Path.Combine(prefsFolder, "prefs.txt"));
			HostReset?.Invoke();
		}
		internal static event Action HostReset;

		public static void Scene(int index, string name, Action build) { scenes[index] = (name, build); }

		// Builds scene index now, as the player does at its start.
		public static void Open(int index)
		{
			Application.loadedLevel = index;
			scenes[index].build();
		}

		// Objects made inside build are prefabs: outside the scene, given no messages, found by no Find.
		public static GameObject Prefab(string name, Action<GameObject> build = null)
		{
			makingPrefab = true;
			try
			{
				var go = new GameObject(name);
				build?.Invoke(go);
				return go;
			}
			finally { makingPrefab = false; }
		}

		// A click as the event system gives it to the object under the pointer.
		public static void Click(GameObject go)
		{
			EventSystems.ExecuteEvents.Execute<EventSystems.IPointerClickHandler>(go, new EventSystems.PointerEventData(), (h, e) => h.OnPointerClick(e));
		}

		// The pointer pressed on the object, or let go of it (which also ends a drag).
		public static void Press(GameObject go, bool down)
		{
			var e = new EventSystems.PointerEventData();
			if (down) EventSystems.ExecuteEvents.Execute<EventSystems.IPointerDownHandler>(go, e, (h, d) => h.OnPointerDown(d));
			else
			{
				EventSystems.ExecuteEvents.Execute<EventSystems.IPointerUpHandler>(go, e, (h, d) => h.OnPointerUp(d));
				EventSystems.ExecuteEvents.Execute<EventSystems.IEndDragHandler>(go, e, (h, d) => h.OnEndDrag(d));
			}
		}

		// A drag on the object: it begins at the first screen point and moves through the others.
		public static void Drag(GameObject go, params Vector2[] at)
		{
			EventSystems.ExecuteEvents.Execute<EventSystems.IBeginDragHandler>(go, new EventSystems.PointerEventData { position = at[0] }, (h, d) => h.OnBeginDrag(d));
			foreach (var p in at.Skip(1)) EventSystems.ExecuteEvents.Execute<EventSystems.IDragHandler>(go, new EventSystems.PointerEventData { position = p }, (h, d) => h.OnDrag(d));
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.live).ToList(); }

		internal static Type TypeByName(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (var t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("no component type " + name);
		}

		static IEnumerable<Behaviour> Running() { return objects.Where(g => g.live).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.running).ToList(); }

		static void Broadcast(string method)
		{
			foreach (var b in Running()) if (b.running) b.Call(method);
		}

		public static void Frames(int n, float dt = 1 / 60f) { for (int i = 0; i < n; i++) Frame(dt); }
		public static void Run(float seconds, float dt = 1 / 60f) { Frames((int)Math.Ceiling(seconds / dt), dt); }

		public static void Frame(float dt = 1 / 60f)
		{
			Time.deltaTime = dt * Time.timeScale;
			Starts();
			fixedLeft += Time.deltaTime;
			float now = Time.time;
			// Every whole fixed step in the accumulated time runs, with no cap, unlike Unity,
			// which limits catch-up by Time.maximumDeltaTime; with a timeScale of 0 no fixed step
			// runs.
			while (Time.timeScale > 0 && fixedLeft >= Time.fixedDeltaTime)
			{
				fixedLeft -= Time.fixedDeltaTime;
				Time.time = now + dt * Time.timeScale - fixedLeft;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Starts();
			}
			Time.deltaTime = dt * Time.timeScale;
			Time.time = now + Time.deltaTime;
			Broadcast("Update");
			foreach (var b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				foreach (var inv in b.invokes.Where(i => i.at <= Time.time).ToList())
				{
					b.invokes.Remove(inv);
					if (!b.destroyed) b.Call(inv.name);
				}
			foreach (var co in coroutines.ToList())
				if (!co.done && co.wakeAt <= Time.time && co.owner.gameObject.live) co.Step();
			coroutines.RemoveAll(c => c.done);
			Broadcast("LateUpdate");
			Render();
			EndOfFrame();
			Input.NextFrame();
		}

		static void Starts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (var b in Running())
					if (!b.started && b.running) { b.started = true; b.Call("Start"); again = true; }
			}
		}

		static void Render()
		{
			GUI.drawn.Clear();
			Gizmos.drawn.Clear();
			foreach (var cam in Camera.allCameras)
			{
				Camera.current = cam;
				cam.gameObject.SendMessageQuiet("OnPreRender");
				// Every enabled renderer hears OnWillRenderObject for each camera, in view or not,
				// unlike Unity, which sends it only to objects that the camera sees.
				foreach (var r in Object.FindObjectsOfType<Renderer>())
					if (r.enabled) r.gameObject.SendMessageQuiet("OnWillRenderObject");
				cam.gameObject.SendMessageQuiet("OnPostRender");
				Camera.current = null;
			}
			Broadcast("OnGUI");
			Broadcast("OnDrawGizmos");
		}

		internal static void SendMessageQuiet(this GameObject go, string m)
		{
			foreach (var b in go.components.OfType<Behaviour>().ToList()) if (b.running) b.Call(m);
		}

		static void EndOfFrame()
		{
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			UI.LayoutRebuilder.RebuildAll();
			if (pendingLevel == null && pendingName == null) return;
			int level = pendingLevel ?? scenes.FirstOrDefault(s => s.Value.name == pendingName).Key;
			bool known = pendingLevel != null ? scenes.ContainsKey(level) : scenes.Any(s => s.Value.name == pendingName);
			string asked = pendingName ?? pendingLevel.ToString();
			pendingLevel = null; pendingName = null;
			if (!known) { Debug.LogError("Level " + asked + " couldn't be loaded: no scene was registered for it"); return; }
			foreach (var go in objects.Where(g => g.inScene && g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
			destroys.Clear();
			Application.loadedLevel = level;
			scenes[level].build();
			Broadcast("OnLevelWasLoaded", level);
		}

		static void Broadcast(string method, object value)
		{
			foreach (var b in Running().OfType<MonoBehaviour>()) b.Call(method, value, true);
		}

		/// <summary>
		/// Only OnDisable is sent, children first; Unity also sends OnDestroy to the behaviours of
		/// a destroyed object.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var t in go.transform.Tree().Reverse().ToList())
				{
					foreach (var b in t.gameObject.Behaviours(false).ToList())
						if (b.running) b.Call("OnDisable");
					foreach (var c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.SetParentRaw(null);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.running) b.Call("OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
	}
}
