/*
 * Drives dragging a stock player panel onto a ReservePanel. SetDragPanel hides the source panel
 * and shows its player on this object's own StockPanel. OnPointerEnter records a ReservePanel
 * under the pointer as the target and enlarges it. OnEndDrag runs DropAction, which passes the
 * dragged panel to the target's IconAction. With a ReservePanel target, cleanup (EndDrag) is
 * handed to that panel to run after its action; otherwise it runs at once and shows the source
 * panel again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(StockPanel))]
public class DragStockPanel : DragPanelBase {
	public StockPanel ePanel;
	public ReservePanel eReservePanel;

	StockPanel m_playerDragPanel;
    /// <summary>
    /// Cached cast of m_dragPanel; once a non-null StockPanel is stored, it is returned without
    /// reading m_dragPanel again.
    /// </summary>
    protected StockPanel mDragPanel {
        get {
            if( m_playerDragPanel == null ) {
                m_playerDragPanel = m_dragPanel as StockPanel;
            }
            return m_playerDragPanel;
        }
    }
    public bool IsSetValidDragPanel {
        get {
            return mDragPanel != null;
        }
    }

    public override void OnPointerEnter( PointerEventData ped, GameObject obj ) {
        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
        // Only ReservePanel targets are accepted, and only while a drag panel is set; any other
        // panel leaves the current target unchanged.
        if( panel != null && IsSetDragPanel ) {
            ReservePanel  icon  = panel as ReservePanel;
			if( icon != null ) {
                SetTargetPanel( panel );
            }
        }
    }

	public override void OnEndDrag( PointerEventData ped, GameObject obj ) {
		ReservePanel	icon = m_targetPanel as ReservePanel;
        if( icon != null ) {
			// Cleanup is registered with the ReservePanel instead of running here, so it can wait
			// for the panel's asynchronous action and receive its reset flag.
			icon.SetAfterAction( EndDrag );
        }
        DropAction();
        // Without a ReservePanel target nothing will call EndDrag later, so the drag ends now and
        // the hidden source panel is shown again.
        if (icon == null)
            EndDrag( true );
	}

	void EndDrag( bool reset ) {
        if (reset && m_dragPanel)
            m_dragPanel.Disp(true);
        TargetPanelScaleReset();
        m_dragPanel  = null;
        m_targetPanel = null;
        gameObject.SetActive( false );
    }

    public override bool IsRouteToParent( PointerEventData ped, GameObject obj = null ) {
        if( obj == null ) {
            return false;
        }
        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
        if( panel != null ) {
            PlayerPanelBase.Category category = panel.ePanelCategory;
            if( category == PlayerPanelBase.Category.Icon ) { // ReservePanel
                return false;
            }
        }

        // Icon panels keep the event. Elsewhere it goes to the parent when movement is more
        // vertical than horizontal: delta (2, 9) gives true and (9, 2) gives false.
        return Mathf.Abs( ped.delta.x ) < Mathf.Abs( ped.delta.y );
    }
    protected override void SetDragPanel( PlayerPanelBase _panel ) {
        if( _panel != null ) {
			m_dragPanel = _panel;
			m_dragPanel.Disp( false );
			ePanel.SetPlayer( _panel.mPlayer, PlayerPanelBase.Category.Drag );
        }
    }
    protected override void SetTargetPanel( PlayerPanelBase _panel ) {
        if( _panel != null ) {
            m_targetPanel = _panel;

            IconPanel   icon = _panel as IconPanel;
            // The target is enlarged to this object's scale unless it is an IconPanel whose action
            // is disabled.
            if( icon == null || (icon != null && icon.mActionEnable) ) {
                m_targetPanel.gameObject.transform.localScale    = gameObject.transform.localScale;
            }
        }
    }
    public override void DropAction() {
        if (IsSetValidDragPanel && m_targetPanel != null) {
            PlayerPanelBase.Category    category = m_targetPanel.ePanelCategory;
            switch( category ) {
            case PlayerPanelBase.Category.Icon:
                IconAction();
                TargetPanelScaleReset();
                break;
            }
        }
    }
    private bool IconAction() {
		ReservePanel	icon = m_targetPanel as ReservePanel;
        if( icon != null ) {
            icon.IconAction( m_dragPanel, this );
            return true;
        }
        return false;
    }

    protected override void ClickProfile(PlayerPanelBase _panel)
    {
        if (_panel == null)
            return;

        Sound.PlayDecideSE();

        ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();

        if (profileWindow != null)
        {
            profileWindow.gameObject.SetActive(true);
            profileWindow.Init(_panel.mPlayer, (_player) =>
            {
                if (_player != null)
                {
                    StockPanel sp = _panel as StockPanel;
                    if (sp != null)
                    {
                        sp.SetDispPlayerParams();
                    }
                }

                ProfileWindow.DeleteProfileWindow(profileWindow);
            }, ProfileWindow.Type.CLUBHOUSE);
        }
    }
}
