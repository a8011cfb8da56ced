/*
 * Draws the sell-specific parts of a player panel: level text, whether the player can be sold, and
 * the selection overlay. SetPlayerParams computes m_canSell and sets the cancel button and
 * overlay. ChoiceEntry and ChoiceReset redraw the selection from that stored value.
 * updateFrontText shows either the not-sellable text or the release text with the select frame, or
 * hides the overlay when m_IsShowMask is false. Owned data is looked up among owned footballers
 * first, then in the stockyard.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選手情報描画クラス
/// </summary>
public class PlayerSellPanelInfo : PanelInfo
{
	/// <summary>インスペクターで設定</summary>
	public Text		eReleaseText;
	public GameObject eCancelBtn;
	public bool mIsStockyard = false;//ストックヤードから開かれているか？
	/// <summary>売却できるならtrue</summary>
	private bool m_canSell = false;
	
	/// <summary>
	/// ストックヤードはデフォルト true
	/// メニューから派生したものはデフォルト false
	/// </summary>
	private void Awake()
	{
		// SetAddInfo overwrites this flag when it is called after the panel is created.
		this.mIsStockyard = true;
	}

	public bool CanSell
	{
		get { return this.m_canSell; }
	}

	public bool m_IsShowMask = true;

	protected override void OnDestroy()
	{
		this.eReleaseText = null;
		this.eCancelBtn = null;
		
		base.OnDestroy();
	}
	
	#region PUBLIC_FUNCTION
	/// <summary> 選手情報登録 </summary>
	public override void SetPlayerParams(Player _player)
	{
		base.SetPlayerParams(_player);
		
		// レベル
		if( eLv != null )
		{
			string text = TextDataManager.Change("MSG_PLAYERRELEASE_T_PLAYER_INFO_02_NUM"); ;
			// Example: level 12 is formatted into the entry text and appended to the common level
			// label.
			string entry_text = string.Format(text, _player.mCurrentLevel.ToString());

			this.eLv.text = TextDataManager.Change("MSG_COMMON_T_LEVEL")
				+ entry_text;
		}

		setTotal( _player );

		m_canSell = CheckCanSell( _player );
		// An unsellable player gets no cancel button and always shows the overlay with the
		// not-sellable text.
		if( m_canSell == false ){
			// 売却不可の場合
			if (this.eCancelBtn != null)
			{
				this.eCancelBtn.SetActive(false);
			}
			updateFrontText( true, true );
		}
		else{
			// 売却可能の場合
			// 選択中のキャンセルボタンを出す
			if (this.eCancelBtn != null)
			{
				this.eCancelBtn.SetActive(true);
			}
			// A sellable player starts with the overlay hidden until it is chosen.
			updateFrontText( false, false );
		}

		setAllocateBadge(_player);
	}

	public void ChoiceEntry()
	{
		ChoiceUpdate( true );
	}

	public void ChoiceReset()
	{
		ChoiceUpdate( false );
	}

	void updateFrontText( bool _disp, bool _ng_disp ){
		if( this.eFrontParts != null )
		{
			if (m_IsShowMask) 
			{
				// The not-sellable text and the release text with its select frame are never shown
				// together.
				this.eFrontParts.SetActive( _disp );
				if(this.eNgText != null)
				{
					this.eNgText.gameObject.SetActive( _ng_disp );
					if (_ng_disp) 
					{
						eNgText.text = getNgPlayerText();						
					}
				}
				if(this.eReleaseText != null)
				{
					this.eReleaseText.gameObject.SetActive( !_ng_disp );
				}
				if (this.e_SelectFrame != null) 
				{
					this.e_SelectFrame.SetActive( !_ng_disp );
				}
			}
			else 
			{
				this.eFrontParts.SetActive( false );
			}
		}
	}

	private void ChoiceUpdate(bool disp)
	{
		// 売却できないは常にここ
		if( m_canSell == false ){
			if (this.eCancelBtn != null)
			{
				this.eCancelBtn.SetActive(false);
			}
			updateFrontText( true, true );
		}
		else{
			// 売却できる場合
			// 選択中のキャンセルボタンを出す
			if (this.eCancelBtn != null)
			{
				this.eCancelBtn.SetActive(true);
			}
			// Chosen (disp true) shows the overlay with the release text and frame; reset hides
			// it.
			updateFrontText( disp, false );
		}
	}
	
	#endregion 	// PUBLIC_FUNCTION

	/// <summary>
	/// 必要なデータを所持しているか取得する
	/// </summary>
	/// <returns>The owned footballer data.</returns>
	/// <param name="_player">Player.</param>
	protected override OwnedFootballerData getOwnedFootballerData(Player _player)
	{
		OwnedFootballerData data = null;
		
		// The club number is the key, and the stockyard is only checked when owned data has no
		// entry.
		if (GameStateManager.mOwnedFootballerData.mValue.ContainsKey(_player.mNumberInTheClub))
		{
			data = GameStateManager.mOwnedFootballerData.mValue[_player.mNumberInTheClub];
		}
		else
		{
			data = StockyardDataManager.mInstance.Get(_player.mNumberInTheClub);
		}
		return data;
	}

	/// <summary>
	/// 売却画面では売却できない状態を以下のように判定する
	/// ・チームに所属している
	/// ・成長中
	/// ・トレード中
	/// ・引退済み
	/// </summary>
	/// <returns><c>true</c>, if can sell was checked, <c>false</c> otherwise.</returns>
	/// <param name="_player">Player.</param>
	private bool CheckCanSell(Player _player)
	{
		// Stockyard panels skip every check and count as sellable. Otherwise a player in a
		// starting lineup, studying abroad, being traded, or rejected by IsCanSell cannot be sold.
		if(!mIsStockyard){
			List<int>	tookaList = TeamManager.CheckStartingMemberPlayer(_player);
			if(tookaList != null){
				return false;
			}
			
			if(TeamManager.IsStudyingAbroad(m_player)){
				return false;
			}
			if(TeamManager.IsTrading(m_player)){
				return false;
			}
			
			if(!TeamManager.IsCanSell(m_player)){
				return false;
			}
		}
		
		return true;
	}
}
