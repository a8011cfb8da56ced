/*
 * Base for icon panels that act as drop targets, with a type, an action-enable flag and empty
 * IconAction and ChangePanel hooks for subclasses. The ObjAnim coroutine clones an object, places
 * the clone under this panel's parent at the dragged object's or the original's position, shrinks
 * it with iTween and then destroys it. Clones in flight are tracked so OnDisable can remove any
 * that remain. SetAfterAction stores a single callback that subclasses fire through
 * CallAfterAction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class IconPanel : PlayerPanelBase
{
    // 部屋に表示するパネルタイプ
    public enum Type
    {
        Invalid = -1,
        StockYard = 0,
        Reserve = 1,
        Sell = 2,
    }

    public Type eType;
    protected bool m_actionEnable = false;
    public bool mActionEnable
    {
        get { return m_actionEnable; }
        set { m_actionEnable = value; }
    }

    public Vector3 e_EraseAnimeEndScale = new Vector3(0.05f, 0.05f, 0.05f);
    public float e_EraseAnimTime = 0.3f;
    public iTween.EaseType e_EraseAnimEase = iTween.EaseType.linear;

    public delegate void AfterAction(bool success);
    /// <summary>
    /// Holds one callback at a time, and a later SetAfterAction replaces it.
    /// </summary>
    private AfterAction m_cb;
    public void SetAfterAction(AfterAction _action) { m_cb = _action; }
    protected void CallAfterAction(bool reset)
    {
        // With no callback set, the call is skipped.
        if (m_cb != null)
        {
            m_cb(reset);
        }
    }

    private List<GameObject> m_animObjectList = new List<GameObject>();

    public virtual void Init()
    {
        ChangePanel();
    }

    protected override void awake()
    {
        // Caches the RectTransform for SetPos and takes a child named Panel, if there is one, as
        // the frame panel.
        m_rectTrans = gameObject.GetComponent<RectTransform>();
        Transform tr = transform.Find("Panel");
        if (tr != null)
        {
            m_framePanel = tr.gameObject;
        }
    }

    public override void SetPos(Vector2 _pos, bool _anim = false)
    {
        // Places the panel at once whatever _anim says, then calls MoveEnd.
        m_rectTrans.localPosition = _pos;
        MoveEnd();
    }

    public virtual void IconAction(PlayerPanelBase _panel, DragBase _drag=null)
    {
    }
    // アニメーション
    protected virtual IEnumerator ObjAnim(GameObject _obj, GameObject _drag)
    {
        RectTransform obj = _obj.GetComponent<RectTransform>();
        if (_drag != null)
        {
            RectTransform drag = _drag.GetComponent<RectTransform>();
            if (drag != null)
            {
                // The position comes from the dragged object when it has a RectTransform, and
                // otherwise from the original.
                obj = drag;
            }
        }

        GameObject child = Clone(_obj);
        if (child == null)
        {
            yield break;
        }

        m_animObjectList.Add(child);

        Animator anim = child.GetComponent<Animator>();
        if (anim != null)
        {
            // The clone's Animator is turned off so its animations cannot drive the transform
            // during the shrink.
            anim.enabled = false;
        }

        RectTransform child_rect = child.GetComponent<RectTransform>();
        // The parent is set without keeping world values, so position and scale are copied
        // explicitly right after.
        child_rect.SetParent(gameObject.transform.parent, false);

        child_rect.anchoredPosition = obj.anchoredPosition;
        child_rect.localScale = obj.localScale;
        child_rect.localPosition = obj.localPosition;

        // Waits one frame before starting the tween.
        yield return false;

        // ポテトチップス砕けるアニメーション
        iTween.ScaleBy(child, iTween.Hash(
            "amount", e_EraseAnimeEndScale,
            "time", e_EraseAnimTime,
            "easetype", e_EraseAnimEase)
        );

        // Destroys the clone only after the tween time, which is 0.3 s by default.
        yield return new WaitForSeconds(e_EraseAnimTime);

        m_animObjectList.Remove(child);
        Destroy(child);
        child = null;
    }

    protected virtual GameObject Clone(GameObject _obj)
    {
        return Instantiate(_obj);
    }

    protected virtual void ChangePanel()
    {
    }

    void OnDisable()
    {
        // Destroys clones still mid-animation and empties the list.
        foreach (GameObject o in m_animObjectList)
        {
            Destroy(o);
        }
        m_animObjectList.Clear();
    }

}
