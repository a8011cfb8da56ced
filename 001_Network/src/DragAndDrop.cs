using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on each player panel and forwards its pointer and drag events to the shared static mPanel
/// (the screen's DragBase), or to a parent handler when mPanel says so (scrolling).
/// The rental-player screen has its own copy, RentalPlayerSetting.DragAndDrop.
/// </summary>
[RequireComponent(typeof(PlayerPanelBase))]
public class DragAndDrop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public static DragBase mPanel;
	private RectTransform m_DraggingPlane;
	private bool m_routeToParent = false;
	private bool m_isDrag = false;

	private static bool m_draggable = true;
	private static bool m_preDraggable = true;
	private static bool m_clickable = true;

	public static bool mDraggable
	{
		get { return m_draggable; }
		// The old value is kept so StateBack can undo one change.
		set { m_preDraggable = m_draggable; m_draggable = value; }
	}

	public static bool mClickable
	{
		get { return m_clickable; }
		set { m_clickable = value; }
	}

	/// <summary>
	/// Restores mDraggable to the value before its last change.
	/// </summary>
	public static void StateBack()
	{
		m_draggable = m_preDraggable;
	}

	public void OnBeginDrag(PointerEventData ped)
	{
		if (!mDraggable) return;

		if (mPanel != null) {
			// The route is decided once at drag start and kept for the whole gesture.
			m_routeToParent = mPanel.IsRouteToParent(ped, this.gameObject);
			if (m_routeToParent) {
				FindInterface.DoParentEventSystemHandler<IBeginDragHandler>(this.transform, (parent) =>
				{
					parent.OnBeginDrag(ped);
				});
				return;
			}

			mPanel.OnBeginDrag(ped, this.gameObject);
			Vector3 drag_pos = this.SetDraggedPosition(ped);
			m_DraggingPlane = this.transform as RectTransform;
			mPanel.SetPos(drag_pos);
		}
		m_isDrag = true;
	}

	public void OnDrag(PointerEventData ped)
	{
		if (m_routeToParent) {
			FindInterface.DoParentEventSystemHandler<IDragHandler>(this.transform, (parent) =>
			{
				parent.OnDrag(ped);
			});
			return;
		}

		if (mPanel != null) {
			mPanel.SetPos(SetDraggedPosition(ped));
			mPanel.OnDrag(ped, this.gameObject);
		}
	}

	public void OnEndDrag(PointerEventData ped)
	{
		if (m_routeToParent) {
			FindInterface.DoParentEventSystemHandler<IEndDragHandler>(this.transform, (parent) =>
			{
				parent.OnEndDrag(ped);
			});
			m_routeToParent = false;
			return;
		}

		if (mPanel != null) {
			mPanel.OnEndDrag(ped, this.gameObject);
		}
		m_isDrag = false;
	}

	public void OnPointerDown(PointerEventData ped)
	{
		if (!m_clickable) return;

		if (mPanel != null) {
			mPanel.OnPointerDown(ped, this.gameObject);
		}
	}

	public void OnPointerEnter(PointerEventData ped)
	{
		if (mPanel != null) {
			mPanel.OnPointerEnter(ped, this.gameObject);
		}
	}

	public void OnPointerExit(PointerEventData ped)
	{
		if (mPanel != null) {
			mPanel.OnPointerExit(ped, this.gameObject);
		}
	}

	public void OnPointerClick(PointerEventData ped)
	{
		if (!m_clickable) return; // クリック不可

		// A click that ends a drag routed to the parent is ignored.
		if (mPanel != null && !m_routeToParent) {
			mPanel.OnClick(ped, this.gameObject);
		}
	}

	// ドラッグ位置をセットする
	private Vector3 SetDraggedPosition(PointerEventData data)
	{
		if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null) {
			m_DraggingPlane = data.pointerEnter.transform as RectTransform;
		}

		Vector3 globalMousePos;
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos)) {
			return globalMousePos;
		}
		return Vector3.zero;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// On resume after a pause during a drag, the drag is ended so the shared handler is not
		// left mid-drag.
		if (pauseStatus == false && this.m_isDrag) {
			this.OnEndDrag(null);
		}
	}
}
