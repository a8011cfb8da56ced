// Stand-in of the engine (UnityEngine.EventSystems): pointer events and their handlers. No pointer here:
// the handlers run when something calls them (the host's drag, or the game forwarding drags to parents).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	using UnityEngine.EventSystems;

	public static partial class EngineHost
	{
		// One finger's drag from one object onto another, as the engine's EventSystem delivers it: the
		// press on from (enter, down), a first move still over it that starts the drag (begin, drag),
		// the move onto to (exit, enter, drag), the release there (up, drop, end, exit). The finger goes
		// in a straight line between the objects' positions; every handler gets the same event data.
		public static void Drag(GameObject from, GameObject to)
		{
			Vector2 start = from.transform.position;
			Vector2 end = to.transform.position;
			PointerEventData ped = new PointerEventData { position = start };
			Hover(ped, from);
			GameObject press = ExecuteHierarchy<IPointerDownHandler>(from, h => h.OnPointerDown(ped));
			GameObject drag = ExecuteHierarchy<IDragHandler>(from, null);
			MoveTo(ped, (start + end) / 2f);
			Execute<IBeginDragHandler>(drag, h => h.OnBeginDrag(ped));
			if (press != drag)
			{
				Execute<IPointerUpHandler>(press, h => h.OnPointerUp(ped));
				press = null;
			}
			Execute<IDragHandler>(drag, h => h.OnDrag(ped));
			MoveTo(ped, end);
			Hover(ped, to);
			Execute<IDragHandler>(drag, h => h.OnDrag(ped));
			Execute<IPointerUpHandler>(press, h => h.OnPointerUp(ped));
			ExecuteHierarchy<IDropHandler>(to, h => h.OnDrop(ped));
			Execute<IEndDragHandler>(drag, h => h.OnEndDrag(ped));
			Hover(ped, null);
		}

		// A key pressed (the phone's back key is Escape): down for the frame that runs next.
		public static void PressKey(KeyCode key)
		{
			Input.s_key = key;
			Input.s_keyFrame = Time.frameCount;
		}

		// One finger's tap on an object: the press and release on it (enter, down, up), then the click
		// to the first object from it upwards that handles one (a Button among them), and exit.
		public static void Tap(GameObject target)
		{
			PointerEventData ped = new PointerEventData { position = target.transform.position };
			Hover(ped, target);
			ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(ped));
			ExecuteHierarchy<IPointerUpHandler>(target, h => h.OnPointerUp(ped));
			ExecuteHierarchy<IPointerClickHandler>(target, h => h.OnPointerClick(ped));
			Hover(ped, null);
		}

		// One finger's swipe across the screen (no projection: screen space is world space): down on the
		// object for a frame, moved by delta in a straight line over the frames given, then up; the frames
		// run meanwhile. The EventSystem's pointer events go with it: enter and down on the object, begin
		// (with the first move) and drag each move to the object's drag handler, then up, end and exit
		// (the finger stays over the object as far as this stand-in knows: no drop).
		public static void Swipe(GameObject target, Vector2 delta, int frames)
		{
			Vector3 start = target.transform.position;
			Input.s_position = start;
			Input.s_held = true;
			Input.s_downFrame = Time.frameCount;
			PointerEventData ped = new PointerEventData { position = start };
			Hover(ped, target);
			GameObject press = ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(ped));
			GameObject drag = ExecuteHierarchy<IDragHandler>(target, null);
			RunFrame();
			for (int i = 1; i <= frames; i++)
			{
				Input.s_position = start + (Vector3)(delta * i / frames);
				MoveTo(ped, Input.s_position);
				if (i == 1)
				{
					Execute<IBeginDragHandler>(drag, h => h.OnBeginDrag(ped));
					if (press != drag)
					{
						Execute<IPointerUpHandler>(press, h => h.OnPointerUp(ped));
						press = null;
					}
				}
				Execute<IDragHandler>(drag, h => h.OnDrag(ped));
				RunFrame();
			}
			Input.s_held = false;
			Input.s_upFrame = Time.frameCount;
			Execute<IPointerUpHandler>(press, h => h.OnPointerUp(ped));
			Execute<IEndDragHandler>(drag, h => h.OnEndDrag(ped));
			Hover(ped, null);
			RunFrame();
		}

		static void MoveTo(PointerEventData ped, Vector2 position)
		{
			ped.delta = position - ped.position;
			ped.position = position;
		}

		// The pointer leaves the objects it was over that are not under target (from the one it was on
		// upwards), then enters those under target that it was not over.
		static void Hover(PointerEventData ped, GameObject target)
		{
			List<GameObject> before = Chain(ped.pointerEnter);
			List<GameObject> after = Chain(target);
			foreach (GameObject go in before)
			{
				if (!after.Contains(go)) { Execute<IPointerExitHandler>(go, h => h.OnPointerExit(ped)); }
			}
			ped.pointerEnter = target;
			foreach (GameObject go in after)
			{
				if (!before.Contains(go)) { Execute<IPointerEnterHandler>(go, h => h.OnPointerEnter(ped)); }
			}
		}

		static List<GameObject> Chain(GameObject go)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent) { chain.Add(t.gameObject); }
			return chain;
		}

		// The handlers of T on the object (active and enabled ones); false when it has none.
		static bool Execute<T>(GameObject go, Action<T> call)
		{
			if (go == null) { return false; }
			bool found = false;
			foreach (T handler in go.GetComponents<T>())
			{
				if (handler is Behaviour b && (!b.enabled || !b.gameObject.activeInHierarchy)) { continue; }
				found = true;
				try { call?.Invoke(handler); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return found;
		}

		// The first object from go upwards that handles T gets the event; it is returned.
		static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (Execute(t.gameObject, call)) { return t.gameObject; }
			}
			return null;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour
	{
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public GameObject pointerEnter { get; set; }
		public Camera pressEventCamera { get; set; }
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

	// Calls the entries' callbacks for the events it receives.
	public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		List<Entry> m_delegates = new List<Entry>();

		public List<Entry> triggers
		{
			get { return m_delegates; }
			set { m_delegates = value; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in m_delegates.ToArray())
			{
				if (entry.eventID == id && entry.callback != null) { entry.callback.Invoke(eventData); }
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
		public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
		public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
	}
}
