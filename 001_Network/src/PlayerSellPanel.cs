/*
 * Represents one player in the sell list and tracks whether that player is chosen for sale,
 * mirroring the state in its PlayerSellPanelInfo. The chosen flag is read from
 * SellListManager.IsInBoxPlayer when a manager is set; without one it keeps its earlier value.
 * ChoiceReset also removes the panel from the manager. SetPlayerOnly and SetDispPlayerParams split
 * SetPlayer into assigning the player and a later display step, which the list manager spreads
 * over frames.
 */
using UnityEngine;

/// <summary>
/// 選手描画/売却待機者保管クラス
/// </summary>
public class PlayerSellPanel : PlayerPanelBase
{
	/// <summary>インスペクターで設定</summary>
	public PlayerSellPanelInfo eInfo;
	
	/// <summary>売却保管されていたらtrue</summary>
	private bool m_isInSellBox = false;
	/// <summary>マネージャー参照</summary>
	private SellListManager m_manager = null;
	
	// プロパティ定義------------------------------------
	/// <summary>売却保管されていたらtrue</summary>
	public bool IsInSellBox
	{
		get { return m_isInSellBox; }
	}
	/// <summary>売れるに指定されたらtrue</summary>
	public bool CanSell
	{
		get
		{
			// Comes from the info object and is only current after SetPlayerParams has run for
			// this player.
			return this.eInfo.CanSell;
		}
	}
	
	#region PUBLIC_FUNCTION
	protected override void OnDestroy()
	{
		this.eInfo = null;
		m_manager = null;

		base.OnDestroy();
	}
	
	public void SetAddInfo( SellListManager _manager, bool _is_stockyard=false )
	{
		this.m_manager = _manager;
		// The stockyard flag decides whether CheckCanSell runs the team checks.
		this.eInfo.mIsStockyard = _is_stockyard;
	}

	/// <summary>選手情報の登録</summary>
	public override void SetPlayer(Player _player, PlayerPanelBase.Category _category=Category.Invalid, bool isDisp=true )
	{
		base.SetPlayer(_player, _category, isDisp);

		if (this.eInfo != null && _player != null)
		{
			this.eInfo.SetPlayerParams(_player);
			if(m_manager!=null){
				// Without a manager, m_isInSellBox keeps its previous value.
				this.m_isInSellBox = m_manager.IsInBoxPlayer(_player);
			}

			if (this.m_isInSellBox)
			{
				this.eInfo.ChoiceEntry();
			}
			else
			{
				this.eInfo.ChoiceReset();
			}
		}
	}
	
	public void ChoiceEntry()
	{
		// Sets the flag and visuals only; unlike ChoiceReset, it does not call the manager.
		this.m_isInSellBox = true;
		eInfo.ChoiceEntry();
	}

	public void ChoiceReset()
	{
		this.m_isInSellBox = false;
		eInfo.ChoiceReset();
		if(m_manager!=null){
			m_manager.DeletePanelInfo(this);
		}
	}

	public virtual void OnClickCancelBtn()
	{
		ChoiceReset();
	}

	public void SetPlayerOnly(Player _player, PlayerPanelBase.Category _category=Category.Invalid)
	{
		// Passes false for display, leaving the panel hidden until SetDispPlayerParams.
		base.SetPlayer(_player, _category, false);
	}

	public void SetDispPlayerParams()
	{
		// Shown only when a player is assigned, then refreshed the same way as in SetPlayer.
		this.Disp (m_player != null && true);
		if(this.eInfo != null && m_player != null)
		{
			this.eInfo.SetPlayerParams(m_player);
			if(m_manager!=null){
				this.m_isInSellBox = m_manager.IsInBoxPlayer(m_player);
			}

			if (this.m_isInSellBox)
			{
				this.eInfo.ChoiceEntry();
			}
			else
			{
				this.eInfo.ChoiceReset();
			}
		}
	}
	#endregion 	// PUBLIC_FUNCTION
}
