/*
 * Wraps a Toggle so its changes reach a callback together with an id, refreshes an optional
 * LabelToggle, plays a sound on click and passes drags up to parent handlers. Awake caches the
 * components, so Init has to run after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

using UnityEngine.Events;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Toggle))]

/// <summary>
/// ラベル付きButtonクラス
/// </summary>
public class ToggleButton : MonoBehaviour {
	
	public delegate void ValueChangeCallBack(int _id,bool _isOn);

	protected ValueChangeCallBack m_callback;
	protected Toggle m_toggle;
	protected LabelToggle m_labeltoggle;
	protected int m_id = -1;
	/// <summary>
	/// Guards listener setup so that repeat Init calls don't add the same listeners again.
	/// </summary>
	private bool m_setOnEvent = false;


	private void Awake()
	{
		m_toggle = this.gameObject.GetComponent<Toggle> ();
		m_labeltoggle = this.gameObject.GetComponent<LabelToggle> ();
	}

	public virtual void Init(int _id,
		bool _isOn,
		ValueChangeCallBack _cb)
	{
		m_id = _id;
		m_callback = _cb;
		// Only the first Init wires the events; later calls just swap the id and callback.
		if (!m_setOnEvent) {
			m_setOnEvent = true;
			m_toggle.onValueChanged.AddListener (OnValueChange);
			EventTrigger trigger = this.gameObject.GetComponent<EventTrigger> ();
			// Entries are added only if an EventTrigger exists at the first Init. EventTrigger
			// handles drag events itself, so without this forwarding a parent scroll view would
			// not get drags that start on this button.
			if (trigger != null) {
				EventTrigger.Entry entry1 = new EventTrigger.Entry ();
				entry1.eventID = EventTriggerType.PointerClick;                         // クリック
				entry1.callback.AddListener ((eventData) => {
					OnClick ();
				} );
				trigger.triggers.Add (entry1);

				EventTrigger.Entry entry2 = new EventTrigger.Entry ();
				entry2.eventID = EventTriggerType.BeginDrag;
				entry2.callback.AddListener ((eventData) => {
					OnBeginDrag ( eventData );
				} );
				trigger.triggers.Add (entry2);

				EventTrigger.Entry entry3 = new EventTrigger.Entry ();
				entry3.eventID = EventTriggerType.Drag;
				entry3.callback.AddListener ((eventData) => {
					OnDrag ( eventData );
				} );
				trigger.triggers.Add (entry3);

				EventTrigger.Entry entry4 = new EventTrigger.Entry ();
				entry4.eventID = EventTriggerType.EndDrag;
				entry4.callback.AddListener ((eventData) => {
					OnEndDrag ( eventData );
				} );
				trigger.triggers.Add (entry4);
			}
		}
		// The listener is already attached, so when the state differs, Change fires OnValueChange,
		// which calls the new callback.
		Change (_isOn);
	}

	// 表示切り替え
	public void Change(bool _isOn)
	{
		if (m_toggle) {
			m_toggle.isOn = _isOn;
			if (m_labeltoggle != null) {
				m_labeltoggle.UpdateView ();
			}
		}
	}

	/// <summary>
	/// Without a callback, the label is not refreshed here either.
	/// </summary>
	public void OnValueChange(bool _isOn){
		if (m_callback != null) {
			m_callback (m_id, _isOn);
			if (m_labeltoggle != null) {
				m_labeltoggle.UpdateView ();
			}
		}
	}

	public void OnClick(){
		Sound.PlayDecideSE();
	}
	public void OnBeginDrag(BaseEventData bed){
		PointerEventData ped = bed as PointerEventData;
		// Passes the drag to the parents' IBeginDragHandler implementations through FindInterface.
		FindInterface.DoParentEventSystemHandler<IBeginDragHandler> (transform, parent => parent.OnBeginDrag (ped) );
	}
	public void OnDrag(BaseEventData bed){
		PointerEventData ped = bed as PointerEventData;
		FindInterface.DoParentEventSystemHandler<IDragHandler> (transform, parent => parent.OnDrag (ped) );
	}
	public void OnEndDrag(BaseEventData bed){
		PointerEventData ped = bed as PointerEventData;
		FindInterface.DoParentEventSystemHandler<IEndDragHandler> (transform, parent => parent.OnEndDrag (ped));
	}
}
