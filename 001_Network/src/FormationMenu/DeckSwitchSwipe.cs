/*
 * Turns a horizontal drag over this object into a deck switch by comparing the release position
 * with the press position against a pixel threshold.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FormationMenu
{
    public class DeckSwitchSwipe : MonoBehaviour
        , IBeginDragHandler                     // ドラッグ開始のイベントを受け取るためのインターフェース
        , IDragHandler				            // ドラッグイベントを受け取るためのインターフェース
        , IEndDragHandler                       // ドラッグ終了のイベントを受け取るためのインターフェース
    {
        public DeckSwitchBtn eDeckController;
        /// <summary>
        /// Minimum horizontal travel, in screen pixels, before a drag counts as a swipe.
        /// </summary>
        public float eSwipeThreshold = 20f;
        Vector2 m_pushPos;

        public void OnBeginDrag(PointerEventData ped)
        {
            m_pushPos = ped.position;            
        }

        /// <summary>
        /// Left empty; implementing IDragHandler is what lets the event system deliver begin and
        /// end drag events to this object.
        /// </summary>
        public void OnDrag(PointerEventData ped)
        {            
        }

        public void OnEndDrag(PointerEventData ped)
        {
            if (eDeckController != null)
            {
                Vector2 delta = ped.position - m_pushPos;

                // Dragging leftwards moves to the deck on the right: pressing at x 300 and
                // releasing at 270 gives -30, which is past -20. Travel within the threshold in
                // either direction does nothing.
                if (delta.x < -eSwipeThreshold)
                {
                    eDeckController.OnClickDeckRight();
                }
                else if (delta.x > eSwipeThreshold)
                {
                    eDeckController.OnClickDeckLeft();
                }
            }
        }
    }
}
