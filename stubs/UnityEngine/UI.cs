// Stand-in for the Unity engine's UI: events, Canvas, Text, Image, Button, Toggle, ScrollRect and
// layout rebuilds. The host plays the event system by calling the handlers of the object it points at.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) { calls.Add(a); }
		public void Invoke() { foreach (var c in calls.ToList()) c(); }
		internal override UnityEventBase Copy() { return (UnityEventBase)Activator.CreateInstance(GetType()); }
	}

	public class UnityEvent<T> : UnityEventBase
	{
		List<UnityAction<T>> calls = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> a) { calls.Add(a); }
		public void Invoke(T v) { foreach (var c in calls.ToList()) c(v); }
		internal override UnityEventBase Copy() { return (UnityEventBase)Activator.CreateInstance(GetType()); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }

	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		protected virtual void OnRectTransformDimensionsChange() { }
		protected virtual void OnValidate() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public static class ExecuteEvents
	{
		// The host's event system: every handler of type T on the object gets the event.
		public static bool Execute<T>(GameObject go, PointerEventData e, Action<T, PointerEventData> f) where T : IEventSystemHandler
		{
			var hs = go.components.OfType<T>().Where(h => !(h is Behaviour b) || b.running).ToList();
			foreach (var h in hs) f(h, e);
			return hs.Count > 0;
		}
	}
}

namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public float scaleFactor = 1;
	}
}

namespace UnityEngine.UI
{
	public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
	public interface ILayoutSelfController : ILayoutController { }

	public static class LayoutRebuilder
	{
		static List<RectTransform> marked = new List<RectTransform>();
		/// <summary>
		/// In this stub a later rebuild runs only the marked transform's own layout controllers,
		/// all horizontal calls then all vertical ones, unlike Unity, which walks up to the
		/// outermost layout group and rebuilds from that root.
		/// </summary>
		public static void MarkLayoutForRebuild(RectTransform rt) { if (!marked.Contains(rt)) marked.Add(rt); }
		internal static void RebuildAll()
		{
			var now = marked.ToList();
			marked.Clear();
			foreach (var rt in now.Where(r => r != null && r.gameObject.live))
			{
				var cs = rt.gameObject.components.OfType<ILayoutController>().ToList();
				foreach (var c in cs) c.SetLayoutHorizontal();
				foreach (var c in cs) c.SetLayoutVertical();
			}
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}
	public class Image : Graphic
	{
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData e) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on = true;
		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
		public void OnPointerClick(PointerEventData e) { if (interactable && isActiveAndEnabled) isOn = !isOn; }
	}

	public class ScrollRect : UIBehaviour
	{
		/// <summary>
		/// In this stub velocity is a plain field that nothing changes, unlike Unity's ScrollRect,
		/// which moves the content by it and lowers it each frame when inertia is on.
		/// </summary>
		public Vector2 velocity;
	}

	public class CanvasScaler : UIBehaviour { }
}
