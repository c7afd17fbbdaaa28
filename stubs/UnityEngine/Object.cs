// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour).
// Written from what the game's scripts call; it renders nothing. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, while Unity's ToString adds the type in parentheses after the name,
		/// as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original is Component c ? c.gameObject : original as GameObject;
			// Only a GameObject or a Component can be copied here, and any other engine object
			// throws ArgumentException; Unity also instantiates other objects, such as materials
			// or scriptable objects.
			if (src == null) throw new ArgumentException("Instantiate: nothing to copy");
			var map = new Dictionary<object, object>();
			GameObject copy = Copy(src, map);
			foreach (var pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = pos ?? src.transform.position;
			copy.transform.localRotation = rot ?? src.transform.rotation;
			copy.transform.localScale = src.transform.lossyScale;
			copy.Activate();
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform);
			map[src] = go;
			go.tag = src.tag; go.layer = src.layer; go.isStatic = src.isStatic; go.activeSelf = src.activeSelf;
			map[src.transform] = go.transform;
			foreach (var comp in src.components)
				if (!(comp is Transform)) map[comp] = go.Attach(comp.GetType());
			foreach (Transform child in src.transform)
			{
				var cc = Copy(child.gameObject, map);
				cc.transform.SetParentRaw(go.transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					if (engine && (f.Name == "own" || f.Name == "children" || f.Name == "_parent" || t == typeof(MonoBehaviour) || t == typeof(Behaviour) && f.Name != "_enabled")) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is Array a && !(v is string))
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(Remap(e, map));
				return n;
			}
			if (v is Events.UnityEventBase e1) return e1.Copy();
			return v;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			Host.destroys.Add((obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			var r = new List<Object>();
			foreach (var go in Host.Live())
			{
				if (t.IsInstanceOfType(go)) r.Add(go);
				foreach (var c in go.components) if (t.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type t) { type = t; }
	}
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab, kept;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.Bind(this);
			components.Add(transform);
			if (Host.makingPrefab) prefab = true;
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool live { get { return inScene && activeInHierarchy; } }

		public void SetActive(bool on)
		{
			if (activeSelf == on) return;
			bool was = live;
			activeSelf = on;
			if (!was && live) Activate();
			else if (was && !live) foreach (var b in Behaviours(true)) if (b.enabled) b.Call("OnDisable");
		}

		internal IEnumerable<Behaviour> Behaviours(bool tree)
		{
			var list = tree ? transform.Tree().SelectMany(t => t.gameObject.components).ToList() : components.ToList();
			return list.OfType<Behaviour>();
		}

		internal void Activate()
		{
			if (!live) return;
			foreach (var t in transform.Tree().ToList())
			{
				if (!t.gameObject.live) continue;
				foreach (var b in t.gameObject.Behaviours(false).ToList()) b.Wake();
			}
		}

		internal Component Attach(Type t)
		{
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.type) == null) Attach(rc.type);
			Component c;
			if (t == typeof(RectTransform) || t.IsSubclassOf(typeof(RectTransform)) && transform is RectTransform)
			{
				if (transform is RectTransform) return transform;
				var rt = new RectTransform();
				rt.Take(transform);
				components[components.IndexOf(transform)] = rt;
				transform = rt;
				return rt;
			}
			c = (Component)Activator.CreateInstance(t, true);
			c.Bind(this);
			Serializer.Fill(c);
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Host.TypeByName(type)); }
		public Component AddComponent(Type t)
		{
			var c = Attach(t);
			if (live) foreach (var b in components.OfType<Behaviour>().Where(b => !b.awoken).ToList()) b.Wake();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var r = new List<T>();
			foreach (var t in transform.Tree())
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				foreach (var c in t.gameObject.components) if (c is T x && !c.destroyed) r.Add(x);
			}
			return r.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T x && x != null) return x;
			return default;
		}

		/// <summary>
		/// Matches the whole name only, while Unity's Find also takes a path with '/' and walks the
		/// hierarchy by it.
		/// </summary>
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// Any tag is accepted here, and one that no object carries gives null; Unity throws an
		/// exception for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			bool any = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) any |= b.Call(method, value, true);
			if (!any) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
	}

	public class Component : Object
	{
		GameObject _gameObject;
		internal virtual void Bind(GameObject go) { _gameObject = go; }
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string m, object v) { _gameObject.SendMessage(m, v); }
		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public HingeJoint hingeJoint { get { return _gameObject.hingeJoint; } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (!awoken || !gameObject.live) return;
				Call(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.live; } }
		internal bool running { get { return _enabled && !destroyed && gameObject.live; } }
		internal void Wake()
		{
			if (destroyed) return;
			if (!awoken) { awoken = true; Call("Awake"); }
			if (_enabled && !destroyed) Call("OnEnable");
		}

		internal bool Call(string method, object value = null, bool withValue = false)
		{
			for (Type t = GetType(); t != null && t != typeof(Behaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method) continue;
					var ps = m.GetParameters();
					object[] args;
					if (ps.Length == 0) args = null;
					else if (ps.Length == 1 && withValue && Fit(value, ps[0].ParameterType, out var v)) args = new[] { v };
					else continue;
					var r = m.Invoke(this, args);
					if (r is IEnumerator e && this is MonoBehaviour mb) mb.StartCoroutine(e);
					return true;
				}
			return false;
		}

		static bool Fit(object v, Type p, out object r)
		{
			r = v;
			if (v == null) return !p.IsValueType;
			if (p.IsInstanceOfType(v)) return true;
			if (p.IsPrimitive && v.GetType().IsPrimitive) { r = Convert.ChangeType(v, p); return true; }
			return false;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<(string name, float at)> invokes = new List<(string, float)>();
		public void Invoke(string method, float time) { invokes.Add((method, Time.time + time)); }
		public void CancelInvoke() { invokes.Clear(); }
		public void StopAllCoroutines() { foreach (var co in Host.coroutines) if (co.owner == this) co.done = true; }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine(string method)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A method name that is not found leaves m null, so this throws
			// NullReferenceException; Unity logs an error instead and starts nothing.
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float s) { seconds = s; }
	}
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
		internal bool done;
		internal void Step()
		{
			if (owner.destroyed || !routine.MoveNext()) { done = true; return; }
			wakeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
		}
	}

	static class Serializer
	{
		// The engine's serializer leaves public strings, arrays and lists empty, never null.
		internal static void Fill(Component c)
		{
			if (c.GetType().Assembly == typeof(Object).Assembly) return;
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}
	}
}
