/*
 * Handles pointer input for the floating drag copy on the sell list. A click on a list panel
 * either takes a chosen player back out of the sell box or opens the profile modal. Hovering a
 * SellBoxPanel during a drag makes it the drop target, and ending the drag runs the drop, clears
 * references and hides the copy. SetDragPanel hides the source panel and shows its player in
 * ePanel, and the inherited m_dragPanel and m_targetPanel carry state between these events.
 * IsRouteToParent chooses which gestures go to the parent, so vertical swipes scroll the list
 * instead of dragging.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 売却リストでの選手オブジェクトが作り出すつまみ・掴み表示
/// </summary>
public class DragSellListPanel : DragPanelBase
{
	/// <summary>保持用</summary>
	public PlayerSellPanel ePanel;
	/// <summary>保持用</summary>
	public SellBoxPanel eSellPanel;

	/// <summary>保持用</summary>
	private PlayerSellPanel m_playerDragPanel = null;
	/// <summary>保持用</summary>
	protected PlayerSellPanel mDragPanel
	{
		// Casts the inherited m_dragPanel to PlayerSellPanel and caches the first non-null result.
		// A failed cast gives null and is tried again on the next access.
		get
		{
			if(m_playerDragPanel == null)
			{
				m_playerDragPanel = m_dragPanel as PlayerSellPanel;
			}
			return m_playerDragPanel;
		}
	}
	
	/// <summary>選手が居たら有効</summary>
	public bool IsSetValidDragPanel
	{
		get
		{
			// True only while the dragged panel is a PlayerSellPanel, which DropAction requires
			// before it acts.
			return mDragPanel != null && true;
		}
	}
	
	#region UNITY_CALLBACK
	protected override void OnDestroy()
	{
		this.ePanel = null;
		this.eSellPanel = null;
		m_playerDragPanel = null;
		base.OnDestroy();
	}
	#endregion	// UNITY_CALLBACK

	#region OVERRIDE
	/// <summary>
	/// オブジェクトがクリックの時の処理
	/// </summary>
	/// <param name="ped"></param>
	/// <param name="obj"></param>
	public override void OnClick(PointerEventData ped, GameObject obj)
	{
		//タッチしたオブジェクトが選手オブジェクト以外なら処理しない
		PlayerPanelBase ppb = obj.GetComponent<PlayerPanelBase>();
		// Icon-category panels, such as the sell box, take no click action here.
		if(ppb==null || ppb.ePanelCategory == PlayerPanelBase.Category.Icon){
			return;
		}
		
		PlayerSellPanel sellPanel = ppb as PlayerSellPanel;
		// A dragged-category panel whose player is already in the sell box is deselected on click.
		// ChoiceReset clears its flag and removes it from the SellListManager. Every other player
		// panel opens the profile modal instead.
		if (ppb.ePanelCategory == PlayerPanelBase.Category.Drag 
			&& sellPanel != null
			&& sellPanel.IsInSellBox)
		{
			sellPanel.ChoiceReset();
			return;
		}
		
		ClickProfile(ppb);
	}

	/// <summary>
	/// 選手オブジェクトが載る時の処理
	/// </summary>
	/// <param name="ped"></param>
	/// <param name="obj"></param>
	public override void OnPointerEnter(PointerEventData ped, GameObject obj)
	{
		//タッチしたオブジェクトが選手オブジェクト以外なら処理しない
		PlayerPanelBase ppb = obj.GetComponent<PlayerPanelBase>();
		// Targets are only picked while a drag is active, and only SellBoxPanel components
		// qualify.
		if(ppb==null || !IsSetDragPanel){
			return;
		}
		SellBoxPanel icp = ppb as SellBoxPanel;
		if (icp != null)
		{
			this.SetTargetPanel(ppb);
		}
	}

	/// <summary>
	/// ドラッグが終了した時の処理
	/// </summary>
	/// <param name="ped"></param>
	/// <param name="obj"></param>
	public override void OnEndDrag(PointerEventData ped, GameObject obj)
	{
		// DropAction must run before Reset because it reads the drag and target references that
		// Reset releases.
		this.DropAction();				//ドロップ先が決まっていたら実行する
		Reset();						//参照を解除する
		base.gameObject.SetActive(false);//次の処理の邪魔にならないようにする
	}	
	
	/// <summary>
	/// このオブジェクトがEventSystemに経由してもらうかどうか
	/// </summary>
	public override bool IsRouteToParent(PointerEventData ped, GameObject obj=null)
	{
		if(obj == null)
		{
			// With no object under the pointer, nothing is passed to the parent.
			return false;
		}
		
		PlayerPanelBase ppb = obj.GetComponent<PlayerPanelBase>();
		if (ppb != null)
		{
			PlayerPanelBase.Category cate = ppb.ePanelCategory;
			if (cate == PlayerPanelBase.Category.Icon)
			{
				return false;
			}
			else if (cate == PlayerPanelBase.Category.ScrollList)
			{
				return true;
			}
			
			PlayerSellPanel pc = ppb as PlayerSellPanel;
			if (pc != null)
			{
				// Panels that cannot be sold or are already in the sell box pass the gesture to
				// the parent, so they are never dragged toward the box.
				if (pc.CanSell == false || pc.IsInSellBox == true)
				{
					return true;
				}
			}
		}
		// 縦移動の方が大きければtrueを返す
		return (Mathf.Abs(ped.delta.x) < Mathf.Abs(ped.delta.y)) && true;
	}
	#endregion	// OVERRIDE
	
	#region BASE_FUNCITON
	/// <summary>
	/// ターゲットになるオブジェクトがIconPanelの時
	/// </summary>
	/// <returns></returns>
	private bool IconAction()
	{
		// Acts only when the target is a SellBoxPanel with mActionEnable set, and returns whether
		// the box's IconAction was called.
		SellBoxPanel icp = m_targetPanel as SellBoxPanel;
		if(icp != null && icp.mActionEnable)
		{
			icp.IconAction(m_dragPanel, this);
			return true;
		}
		return false;
	}

	protected override void SetDragPanel(PlayerPanelBase _panel)
	{
		if(_panel != null)
		{
			m_dragPanel   = _panel;
			m_dragPanel.Disp(false);
			// Clears ePanel's manager and marks it as stockyard, so CheckCanSell skips the team
			// checks for the copy before the player is shown as a Drag panel.
			this.ePanel.SetAddInfo( null, true );
			this.ePanel.SetPlayer( _panel.mPlayer, PlayerPanelBase.Category.Drag );
		}
	}

	protected override void SetTargetPanel(PlayerPanelBase _panel)
	{
		if(_panel != null)
		{
			m_targetPanel = _panel;
			IconPanel icp = _panel as IconPanel;
			// Non-IconPanel targets, and IconPanels with actions enabled, take the drag copy's
			// local scale.
			if(icp == null || (icp!=null && icp.mActionEnable) )
			{
				m_targetPanel.gameObject.transform.localScale = base.gameObject.transform.localScale;
			}
		}
	}

	/// <summary>
	/// ドロップが確定した時
	/// </summary>
	public override void DropAction()
	{
		if(IsSetValidDragPanel && m_targetPanel != null)
		{
			PlayerPanelBase.Category panelCategory = m_targetPanel.ePanelCategory;
			// A drop only acts on an Icon-category target, and the target's scale is reset after
			// the box action.
			if (panelCategory == PlayerPanelBase.Category.Icon)
			{
				this.IconAction();
				TargetPanelScaleReset();
			}
		}
	}
	
	/// <summary>
	/// オブジェクトがクリックの時の処理（選手情報表示モーダル）
	/// </summary>
	/// <param name="_panel"></param>
	protected override void ClickProfile(PlayerPanelBase _panel)
	{
		//選手情報モーダルを開く
		
			ProfileWindow.Type mode = ProfileWindow.Type.SELL;

			// A null panel returns before the sound plays or a window is created.
			if( _panel == null ){ return;}
			//選手情報モーダル作成
			ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();

			Sound.PlayDecideSE();
			
			if (profileWindow != null)
			{
				profileWindow.gameObject.SetActive(true);
				// The close callback ignores the player argument and only deletes this window.
				profileWindow.Init(_panel.mPlayer, (player) =>
				{
					// 選手情報モーダルを閉じる
					ProfileWindow.DeleteProfileWindow(profileWindow);
				},mode);
			}
		
	}
	#endregion BASE_FUNCTION
}
