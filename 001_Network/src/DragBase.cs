/*
 * Base for a drag overlay that receives pointer and drag events on behalf of other objects. Every
 * handler is an empty virtual for subclasses to fill. InitLink registers this instance as the
 * panel for both DragAndDrop holders and enables drag and click on each. Awake caches the
 * RectTransform that SetPos moves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragBase : MonoBehaviour
{
    protected RectTransform m_rectTrans = null;

    public void InitLink()
    {
        DragAndDrop.mPanel = this;
        DragAndDrop.mDraggable = true;
        DragAndDrop.mClickable = true;

        RentalPlayerSetting.DragAndDrop.mPanel = this;
        RentalPlayerSetting.DragAndDrop.mDraggable = true;
        RentalPlayerSetting.DragAndDrop.mClickable = true;
    }
    protected virtual void Awake()
    {
        m_rectTrans = gameObject.GetComponent<RectTransform>();

        // Starts hidden, and a subclass shows it when a drag begins.
        gameObject.SetActive(false);
    }
    public virtual void SetPos(Vector3 pos)
    {
        m_rectTrans.position = pos;
    }

    public virtual void OnClick(PointerEventData ped, GameObject obj) { }
    public virtual void OnPointerDown(PointerEventData ped, GameObject obj) { }
    public virtual void OnPointerEnter(PointerEventData ped, GameObject obj) { }
    public virtual void OnPointerExit(PointerEventData ped, GameObject obj) { }
    public virtual void OnBeginDrag(PointerEventData ped, GameObject obj) { }
    public virtual void OnEndDrag(PointerEventData ped, GameObject obj) { }
    public virtual void OnDrag(PointerEventData ped, GameObject obj) { }
    /// <summary>
    /// Default is false, so no event is passed up unless a subclass says so.
    /// </summary>
    public virtual bool IsRouteToParent(PointerEventData ped, GameObject obj) { return false; }
}
