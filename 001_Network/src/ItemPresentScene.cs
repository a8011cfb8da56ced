/*
 * Turns the shared item list into a dialog for choosing something to present to another user. Init
 * records the target user's id and club name, runs the base initialisation, replaces the title and
 * guide texts, switches off the ITEM and SELL toggles and opens on the present-item tab. Each of
 * the four tab handlers goes through onButtonClickTogglePresent. When the pressed toggle is on,
 * every other toggle among the first six is cleared and made clickable while the pressed one is
 * locked, and updateLayout then stores the new draw type and resets the list state. The tab label
 * and the guide line in e_TextInfo are refreshed whether or not the tab changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPresentScene : ItemBaseScene
{
	// ----------------------------------------
	// UnityEditor上から設定する変数

	/** 上部の説明テキスト */
	public Text e_TextInfo;

	public ItemPresentScene()
		:base()
	{
	}

	/** 
	 * 初期化
	 */ 
	public void Init( OtherUser otherUser )
	{
		// ダイアログ内フラグを入れておく
		mIsDialog = true;

		// 現在選択中のトグル要素
		m_targetUserId 			= otherUser.user_id;
		m_targetClubName		= otherUser.club_name;

		// 親クラスで初期化
		Init( ItemCategoryId.NONE );

		// TITLE
		if( this.eTitleText.text != null )
		{
			this.eTitleText.text = TextDataManager.Change("MSG_FRIENDSHIP_T_PRESENT_TITLE");
		}

		// INFOテキストを表示
		if( this.eInfoText != null )
		{
			this.eInfoText.gameObject.SetActive(true);
			this.eInfoText.text = TextDataManager.Change("MSG_FRIENDSHIP_T_GUIDE01");
		}

		//空コンテンツ用のテキスト設定
		SetEmptyText(TextDataManager.Change("MSG_FRIENDSHIP_T_NOITEM"));

		// 説明文用テキスト
		setInfoText(TextDataManager.Change("MSG_FRIENDSHIP_T_PRESENTITEMGUID"));

		// ON・OFFを無効に
		if (this.eToggle[(int)TOGGLE_TYPE.ITEM] != null)
		{
			// Both of these tabs are switched off and made non-interactive, so only the present
			// tabs can be chosen on this screen.
			this.eToggle[(int)TOGGLE_TYPE.ITEM].isOn = false;
			this.eToggle[(int)TOGGLE_TYPE.ITEM].enabled = false;
		}
		
		if (this.eToggle[(int)TOGGLE_TYPE.SELL] != null)
		{
			this.eToggle[(int)TOGGLE_TYPE.SELL].isOn = false;
			this.eToggle[(int)TOGGLE_TYPE.SELL].enabled = false;
		}

		// 最初は0番がON
		// アイテム
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_ITEM].isOn		= true;

		// アバター
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_FP].isOn	= false;
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_GK].isOn	= false;

		// エンブレム
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_EMBLEM].isOn		= false;

		// The starting tab is locked the same way onButtonClickTogglePresent locks a chosen tab,
		// so clicking it again cannot switch it off; the other three present tabs stay clickable.
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_ITEM].enabled		= false;
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_FP].enabled= true;
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_GK].enabled= true;
		this.eToggle[(int)TOGGLE_TYPE.PRESENT_EMBLEM].enabled	= true;

		// 表示タイプを変更
		this.mDrawType = ItemBaseScene.DrawType.PresentItem;
	}

	/** 
	 * トグルの切り替え
	 */ 
	public void OnButtonClickTogglePresentItem()
	{
		// Only a toggle that is now on triggers a relayout; the label and guide text below are
		// updated either way.
		if (this.onButtonClickTogglePresent(ItemBaseScene.TOGGLE_TYPE.PRESENT_ITEM)==true)
		{
			// アップデート
			updateLayout( ItemBaseScene.DrawType.PresentItem );
		}

		//ラベル更新
		if(this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_ITEM] != null){
			this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_ITEM].UpdateView();
		}

		// 説明文用テキスト
		setInfoText(TextDataManager.Change("MSG_FRIENDSHIP_T_PRESENTITEMGUID"));
	}

	/// <summary>
	/// The FP and GK avatar tabs show the same guide text, while the emblem tab has its own.
	/// </summary>
	public void OnButtonClickTogglePresentAvatarFP()
	{
		if (this.onButtonClickTogglePresent(ItemBaseScene.TOGGLE_TYPE.PRESENT_AVATAR_FP)==true)
		{
			// アップデート
			updateLayout( ItemBaseScene.DrawType.PresentAvatarFP );
		}

		//ラベル更新
		if(this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_FP] != null){
			this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_FP].UpdateView();
		}

		// 説明文用テキスト
		setInfoText(TextDataManager.Change("MSG_FRIENDSHIP_T_PRESENTITEMGUID03"));
	}

	public void OnButtonClickTogglePresentAvatarGK()
	{
		if (this.onButtonClickTogglePresent(ItemBaseScene.TOGGLE_TYPE.PRESENT_AVATAR_GK)==true)
		{
			// アップデート
			updateLayout( ItemBaseScene.DrawType.PresentAvatarGK );
		}

		//ラベル更新
		if(this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_GK] != null){
			this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_AVATAR_GK].UpdateView();
		}

		// 説明文用テキスト
		setInfoText(TextDataManager.Change("MSG_FRIENDSHIP_T_PRESENTITEMGUID03"));
	}

	public void OnButtonClickTogglePresentEmblem()
	{
		if (this.onButtonClickTogglePresent(ItemBaseScene.TOGGLE_TYPE.PRESENT_EMBLEM)==true)
		{
			// アップデート
			updateLayout( ItemBaseScene.DrawType.PresentEmblem );
		}

		//ラベル更新
		if(this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_EMBLEM] != null){
			this.eLabelToggle[(int)TOGGLE_TYPE.PRESENT_EMBLEM].UpdateView();
		}

		// 説明文用テキスト
		setInfoText(TextDataManager.Change("MSG_FRIENDSHIP_T_PRESENTITEMGUID02"));
	}

	// 表示レイアウトの更新
	private void updateLayout( DrawType drawType )
	{
		this.mDrawType = drawType;
		// After the draw type is stored, mState goes back to Init, the grid is resized for the new
		// content and mScrollInit is raised.
		this.mState = State.Init;

		// アイテム内容に応じてGridLayoutの大きさを変える
		this.SetGridLayoutGroup(true);

		mScrollInit = true;
	}

	// プレゼントのトグルのいずれかが押された時によばれる
	private bool onButtonClickTogglePresent(ItemBaseScene.TOGGLE_TYPE toggleType)
	{
		// ONかどうか
		if (this.isOn(toggleType)==true)
		{
			this.switchToggle(toggleType);
			// The pressed toggle is disabled after the others are cleared, so a second click
			// cannot turn it off and leave no tab selected.
			this.eToggle[(int)toggleType].enabled = false;

			return true;
		}

		return false;
	}

	// ONならtrue
	private bool isOn(ItemBaseScene.TOGGLE_TYPE toggleType)
	{
		bool isOn = true;

		return ( this.eToggle[(int)toggleType] != null
				&& this.eToggle[(int)toggleType].isOn == isOn );
	}

	// トグルの切り替え
	private void switchToggle(ItemBaseScene.TOGGLE_TYPE toggleType)
	{
		// 他は解除
		cancelToggleOther(toggleType);
	}

	/** 
	 * 有効なトグル以外をキャンセルする
	 */ 
	private void cancelToggleOther(ItemBaseScene.TOGGLE_TYPE validToggleType)
	{
		// Walks eToggle indices 0 to 5, skipping empty slots and the chosen toggle; every other
		// toggle is switched off and made clickable again.
		for( int i=0; i<6; i++ )
		{
			if( this.eToggle[i] == null )
			{
				continue;
			}

			if( i == (int)validToggleType )
			{
				// 除外
				continue;
			}

			this.eToggle[i].isOn = false;
			this.eToggle[i].enabled = true;
		}
	}

	/** 
	 * 説明文を更新
	 */ 
	private void setInfoText( string text )
	{
		if( this.e_TextInfo != null )
		{
			this.e_TextInfo.text = text;
		}
	}
}
