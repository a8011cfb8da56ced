/*
 * Forwards Unity pointer and drag events from a player panel to one static DragBase handler,
 * mPanel, passing this GameObject and, while dragging, the pointer position projected into world
 * space. Static flags shared by every instance decide whether panels can be dragged or clicked. At
 * drag start mPanel decides whether the drag is handled here or passed up to parent drag handlers,
 * and OnDrag and OnEndDrag then follow that same route until the drag ends. Panels whose
 * PlayerPanel has no m_Helper ignore drags and clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

// 選手を借りる：プレイヤー設定
namespace RentalPlayerSetting
{
	[RequireComponent(typeof(PlayerPanelBase))]
	public class DragAndDrop :MonoBehaviour, IBeginDragHandler , IDragHandler, IEndDragHandler, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
	{
		/// <summary>
		/// Shared by every instance and assigned from outside; while it is null, enter, exit and
		/// click events are dropped and drags are never routed to a parent.
		/// </summary>
		public static DragBase mPanel;
		private RectTransform m_DraggingPlane;
		/// <summary>
		/// Chosen once per drag in OnBeginDrag and cleared only by the routed OnEndDrag, so all
		/// events of one drag go the same way.
		/// </summary>
		private bool m_routeToParent = false;


		/// <summary>
		/// Static, so turning dragging off affects every panel at once.
		/// </summary>
		private static bool m_draggable = true;
		private static bool m_preDraggable = true;

		private static bool m_clickable = true;
		public static bool mDraggable
		{		
			get{return m_draggable;}
			// Keeps the previous value for StateBackDraggable, one level deep: true, set false,
			// restore gives true; but setting false twice stores false, and restoring then gives
			// false.
			set{m_preDraggable = m_draggable; m_draggable = value;}
		}

		public static bool mClickable
		{		
			get{return m_clickable;}
			set{m_clickable = value;}
		}
		
		private PlayerPanel m_player_panel;
		
		public void OnBeginDrag(PointerEventData ped)
		{
			if(!mDraggable) return;

			PlayerPanel panel = this.GetComponent<PlayerPanel>();
			// The same PlayerPanel and m_Helper check opens OnDrag and OnEndDrag, so a panel that
			// ignores the start also ignores the rest of the drag.
			if (panel == null || (panel != null && panel.m_Helper == null)) return;

			if (mPanel != null) {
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
				// The first position is measured on the rect under the pointer; this panel's own
				// rect then becomes the fallback plane for later moves over objects with no
				// RectTransform.
				m_DraggingPlane = this.transform as RectTransform;
				mPanel.SetPos(drag_pos);
			}
			m_isDrag = true;
		}
		
		public void OnDrag(PointerEventData ped)
		{
			PlayerPanel panel = this.GetComponent<PlayerPanel>();
			if (panel == null || (panel != null && panel.m_Helper == null)) return;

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
			PlayerPanel panel = this.GetComponent<PlayerPanel>();
			if (panel == null || (panel != null && panel.m_Helper == null)) return;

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
			// Only mClickable gates clicks; mDraggable has no effect here.
			if (!m_clickable) return; // クリック不可

			if( m_player_panel == null ) m_player_panel = this.GetComponent<PlayerPanel>();
			// A click is not passed on while the current drag is routed to a parent.
			if (mPanel != null && !m_routeToParent && m_player_panel != null && m_player_panel.m_Helper != null) {
				mPanel.OnClick(ped, this.gameObject);
			}
		}

		public static void StateBackDraggable()
		{
			m_draggable = m_preDraggable;
		}

		// ドラッグ位置をセットする
		private Vector3 SetDraggedPosition(PointerEventData data)
		{
			// The rect under the pointer takes priority; otherwise the last plane is used again.
			if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null){
				m_DraggingPlane = data.pointerEnter.transform as RectTransform;
			}
				
			Vector3 globalMousePos;
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos)) {
				return globalMousePos;
			}
			// Returned when the screen point cannot be projected onto the plane.
			return Vector3.zero;
		}
		
		/// <summary>
		/// Lets OnApplicationPause close a drag left open when the app was paused.
		/// </summary>
		private bool m_isDrag = false;
		void OnApplicationPause(bool pauseStatus) {
			// On resume with a drag still open, ends it with a null event so that mPanel still
			// receives OnEndDrag.
			if (pauseStatus == false && this.m_isDrag) {
				this.OnEndDrag(null);
			}
		}
	}
}
