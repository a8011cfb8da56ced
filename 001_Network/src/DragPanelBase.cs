/*
 * Drives dragging a player panel onto icon panels. OnBeginDrag on a non-icon panel shows this
 * overlay, hides the source panel and keeps its player. While dragging, hovering an icon panel
 * makes it the target and copies the overlay's scale onto it, and leaving any object clears the
 * target. OnEndDrag hands the source to the target IconPanel's IconAction, then shows the source
 * again, resets the target scale and hides the overlay. Clicking a non-icon panel opens a profile
 * window for its player.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragPanelBase : DragBase
{
	protected PlayerPanelBase		m_dragPanel;
	protected PlayerPanelBase		m_targetPanel;

    public PlayerPanelBase mTarget { get { return m_targetPanel; } }

	protected RectTransform			m_canvasRect;
	protected Player				m_player;

	public bool IsSetDragPanel { get { return (m_dragPanel != null) ? true : false; } }
    protected override void Awake()
    {
        GameObject go = transform.parent.gameObject;
        if (go)
        {
            // The parent's RectTransform is kept as the canvas rect before base Awake hides this
            // object.
            m_canvasRect = go.GetComponent<RectTransform>();
        }
        base.Awake();
    }

    protected virtual void OnDestroy() 
    {
        m_dragPanel = null;
        m_targetPanel = null;
        m_canvasRect = null;

        m_player = null;
    }

    public override void OnPointerDown(PointerEventData ped, GameObject obj) 
    {
        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
        if (panel)
        {
            panel.OnPointerDown();
        }
    }

    public override void OnClick(PointerEventData ped, GameObject obj)
    {
        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();

        // Icon panels are drop targets, not profiles, so clicks on them are ignored.
        if (panel == null || panel.ePanelCategory == PlayerPanelBase.Category.Icon)
        {
            return;
        }
        ClickProfile(panel);
    }

    public override void OnPointerEnter(PointerEventData ped, GameObject obj) 
    {
        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();

        // Only icon panels can become targets, and only while a drag source is set, so hovering
        // without a drag changes nothing.
        if (panel && IsSetDragPanel && panel.ePanelCategory == PlayerPanelBase.Category.Icon)
        {
            // パネルをセットする
            SetTargetPanel(panel);
        }
    }

    public override void OnPointerExit(PointerEventData ped, GameObject obj)
    {
        // ターゲットのリセット
        ResetTarget();

        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
        if (panel)
        {
            panel.OnPointerExit();
        }
    }

    public override void OnBeginDrag(PointerEventData ped, GameObject obj)
    {
        if(obj == null)
        {
            return;
        }
        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
        if (panel == null)
        {
            return;
        }

        PlayerPanelBase.Category c = panel.ePanelCategory;
        if (c == PlayerPanelBase.Category.Icon)
        {
            return;
        }
        gameObject.SetActive(true);
        // Reset clears anything left from an earlier drag and shows that panel again before the
        // new source is taken.
        Reset();

        SetDragPanel(panel);
    }

    public override void OnEndDrag(PointerEventData ped, GameObject obj)
    {
        // 動いているパネル情報を持っている物がターゲットに乗せる
        DropAction();
        // Reset must come after DropAction, because it clears the source and target that the drop
        // needs.
        Reset();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the event to the parent when vertical movement dominates. A delta of (2,10) gives
    /// true, while (10,2) or equal magnitudes give false.
    /// </summary>
    public override bool IsRouteToParent(PointerEventData ped, GameObject obj = null) { return ((Mathf.Abs(ped.delta.x) < Mathf.Abs(ped.delta.y)) ? true : false); }

    protected virtual void SetDragPanel(PlayerPanelBase _panel)
    {
        if (_panel == null)
        {
            return;
        }
        m_dragPanel = _panel;
        // The source stays hidden while the overlay stands in for it, and Reset shows it again.
        m_dragPanel.Disp(false);
        m_player = _panel.mPlayer;
    }

    protected virtual void SetTargetPanel(PlayerPanelBase _panel)
    {
        if (_panel != null)
        {
            m_targetPanel = _panel;
            // The target takes the overlay's scale as a hover mark, and TargetPanelScaleReset sets
            // it back to 1.
            m_targetPanel.gameObject.transform.localScale = gameObject.transform.localScale;
        }
    }

    public virtual void Reset()
    {
        if (m_dragPanel)
        {
            m_dragPanel.Disp(true);
        }

        TargetPanelScaleReset();

        m_dragPanel = null;
        m_targetPanel = null;
    }

    // 選択を外れた場合
    public virtual void ResetTarget()
    {
        TargetPanelScaleReset();
        m_targetPanel = null;
    }

    protected void TargetPanelScaleReset()
    {
        if (m_targetPanel)
        {
            m_targetPanel.gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public virtual void DropAction()
    {
        if (m_dragPanel != null && m_targetPanel != null)
        {
            PlayerPanelBase.Category panelCategory = m_targetPanel.ePanelCategory;
            
            // Only icon targets act. A target in the Icon category that is not an IconPanel still
            // gets its scale reset.
            if (panelCategory == PlayerPanelBase.Category.Icon)
            {
                IconPanel panel = m_targetPanel as IconPanel;
                if (panel != null)
                {
                    panel.IconAction(m_dragPanel);
                }
                TargetPanelScaleReset();
            }
        }
    }


    protected virtual void ClickProfile(PlayerPanelBase _panel)
    {
        if (_panel == null)
        {
            return;
        }
        ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();
        Sound.PlayDecideSE();
        if (profileWindow != null)
        {
            profileWindow.gameObject.SetActive(true);
            profileWindow.Init(
                _panel.mPlayer,
                (Player _player) =>
                {
                    // Closing the profile deletes the window this method created.
                    ProfileWindow.DeleteProfileWindow(profileWindow);
                },
                ProfileWindow.Type.DEFAULT);
        }
    }

}
