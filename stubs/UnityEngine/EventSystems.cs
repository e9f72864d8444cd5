// Unity engine stand-in: the EventSystem. A click that the Player sends to an object's path reaches it here, as a tap on it would:
// pointer enter, down, up, click and exit go to the handlers on the object and its parents, while an EventSystem is enabled. A press
// (a finger held on the object, then lifted) sends enter and down, a drag each frame the finger moves, later up and exit.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public InputButton button { get; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, BeginDrag = 13 }

	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}
		[SerializeField] List<Entry> m_Delegates = new List<Entry>();
		public List<Entry> triggers { get { return m_Delegates; } }

		void Execute(EventTriggerType id, BaseEventData data)
		{
			foreach (Entry e in m_Delegates.ToArray()) if (e.eventID == id) e.callback.Invoke(data);
		}
		public virtual void OnPointerEnter(PointerEventData d) { Execute(EventTriggerType.PointerEnter, d); }
		public virtual void OnPointerExit(PointerEventData d) { Execute(EventTriggerType.PointerExit, d); }
		public virtual void OnPointerDown(PointerEventData d) { Execute(EventTriggerType.PointerDown, d); }
		public virtual void OnPointerUp(PointerEventData d) { Execute(EventTriggerType.PointerUp, d); }
		public virtual void OnPointerClick(PointerEventData d) { Execute(EventTriggerType.PointerClick, d); }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		static readonly Queue<GameObject> s_Clicks = new Queue<GameObject>();
		static readonly Queue<(GameObject go, bool down)> s_Presses = new Queue<(GameObject, bool)>();
		static PointerEventData s_Held;
		public static EventSystem current { get { return s_Systems.FirstOrDefault(); } }

		protected override void OnEnable() { s_Systems.Add(this); }
		protected override void OnDisable() { s_Systems.Remove(this); }

		// the Player's side: a tap on an object, handled in the next Update of an enabled EventSystem
		public static void HostClick(GameObject target) { s_Clicks.Enqueue(target); }
		public static int HostDropClicks() { int n = s_Clicks.Count + s_Presses.Count; s_Clicks.Clear(); s_Presses.Clear(); return n; }
		// a finger put down on an object (down) or lifted from it
		public static void HostPress(GameObject target, bool down) { s_Presses.Enqueue((target, down)); }

		protected virtual void Update()
		{
			if (current != this) return;
			while (s_Clicks.Count > 0)
			{
				GameObject go = s_Clicks.Dequeue();
				if (!go || !go.activeInHierarchy) continue;
				var data = new PointerEventData(this) { position = go.transform.position, pointerPress = go };
				Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
				Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
				Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
				Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
				Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
			}
			while (s_Presses.Count > 0)
			{
				var (go, down) = s_Presses.Dequeue();
				if (!go || !go.activeInHierarchy) continue;
				var data = new PointerEventData(this) { position = go.transform.position, pointerPress = go };
				if (down)
				{
					Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
					Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
					s_Held = data;
				}
				else
				{
					Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
					Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
					s_Held = null;
				}
			}
			if (s_Held != null && s_Held.pointerPress && Input.touchCount > 0 && (Vector2)Input.mousePosition != s_Held.position)
			{
				s_Held.position = Input.mousePosition;
				Send<IDragHandler>(s_Held.pointerPress, h => h.OnDrag(s_Held));
			}
		}
		// the first object up the hierarchy that handles the event gets it, as ExecuteEvents.ExecuteHierarchy does
		static void Send<T>(GameObject go, Action<T> call) where T : class
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				T[] handlers = t.gameObject.GetComponents<T>().Where(h => (h as Behaviour).isActiveAndEnabled).ToArray();
				if (handlers.Length == 0) continue;
				foreach (T h in handlers)
				{
					try { call(h); }
					catch (Exception e) { Engine.LogException(e is System.Reflection.TargetInvocationException ti ? ti.InnerException : e); }
				}
				return;
			}
		}
	}
}
