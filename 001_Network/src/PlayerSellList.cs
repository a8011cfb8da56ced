/*
 * Runs the player-sell screen. Init loads the saved sort settings, resets the sell box, selects
 * the player-list toggle, registers back handling and starts the list load. Each list build sorts
 * team objects with the current settings, keeps those with a Player component and passes them to
 * the panel manager, updating the count label and the not-found text on the way. Navigation is
 * signalled through mNextScene, where -1 means stay; BackToScene and the club-house toggle set the
 * value the owning scene polls. Confirmed sort changes are written back to save data, and a
 * completed sale reloads team data and rebuilds the list.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PlayerSort;

/// <summary>
/// 選手売却トップシーン
/// </summary>
public class PlayerSellList : MonoBehaviour
{
	[System.Serializable]
	public class TextObject
	{
		public GameObject e_Object;
		public Text e_Text;
	}

    public Text eTotalPlayer;
	public GameObject eReleaseParts;
	public PlayerSellListPanelManager ePanelManager;
	public SellListManager eSellManager;
	public LabelToggle eClubHouseToggle;		// クラブハウス
	public LabelToggle ePlayerListToggle;		// 選手一覧
	public TextObject e_TextSearchNotFind = null;	// ソーティングで見つからなかった時のテキストを表示するオブジェクト
	
	/// <summary>
	/// Working copy of the sell-list sort settings. Changes made on the sort screen land here and
	/// are then copied into save data.
	/// </summary>
	private PlayerSort.SettingData 	m_sortSetting;
	/// <summary>
	/// -1 means stay on this screen. Other values are read through mNextScene by
	/// PlayerSellListScene and cast to its Next enum.
	/// </summary>
	private int						m_nextScene = -1;

	public int  mNextScene              { get { return m_nextScene; } }

	protected virtual void OnDestroy()
	{
		eTotalPlayer            = null;
		eReleaseParts           = null;
		ePanelManager           = null;
		eSellManager            = null;
		eClubHouseToggle        = null;
		ePlayerListToggle       = null;
		e_TextSearchNotFind     = null;
		m_sortSetting           = null;
	}

	public void Init()
	{
		Sound.Play(Sound.BGM.ID_004,true);
		m_nextScene = -1;
		
		// Loads the saved settings before anything below sorts or checks filtering.
		SaveDataManager.Data.m_PlayerSortSettingSellList.Copy(out m_sortSetting);

		eSellManager.Reset();
		ePanelManager.UpdateSortFiltering(m_sortSetting.IsFiltering());
		
		if(ePlayerListToggle != null)
		{
			Toggle t = ePlayerListToggle.gameObject.GetComponent<Toggle>();
			t.isOn = true;
			UpdateToggle();
		}
		
		// The not-found text is prepared hidden, and GetSortList shows it only when the sort
		// returns nothing.
		e_TextSearchNotFind.e_Text.text		= TextDataManager.Change("MSG_SORT_NOT_FOUND_02");
		e_TextSearchNotFind.e_Object.SetActive( false );
		
		// The list builds over several frames inside a coroutine.
		StartCoroutine(GetInitList());
		
		// 戻る処理の登録、ヘッダーの戻るを表示
		// ヘッダーより優先度を上げる
		BackButtonManager.Instance.AddList(this.gameObject, false);
		// The header's return button goes to the same BackToScene used by the device back button
		// in Update.
		MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);
	}

	private IEnumerator GetInitList()
	{
		// Team parameters are reloaded before GetInitSortList runs the sort.
		TeamManager.mInstance.ReloadPlayerTeamParameter();
		List<Player> sortPlayers = GetInitSortList();
		yield return StartCoroutine(ePanelManager.SetListData(sortPlayers));
	}

	private List<Player> GetInitSortList()
	{
		List<GameObject> list = GetSortList();
		List<Player> playerList = new List<Player>();
		foreach(GameObject g in list)
		{
			Player p = g.GetComponent<Player>();
			// Sorted objects without a Player component are left out.
			if(p != null)
			{
				playerList.Add( p );
			}
		}
		
		return playerList;
	}

	private void updatePlayerNum( int num )
	{
		// 所持数をクラブレベルから計算
		int own_num  = GameStateManager.mOwnedFootballerData.mValue.Count;

		UserData userData = GameStateManager.mUserData.mValue;
		ClubLevelData clubLevelData = ClubLevelDataManager.Get( userData.level );

		bool is_filtering = m_sortSetting.IsFiltering();

		// Example: with no filter at club-level max 30 and 12 players shown, the label formats 12
		// and 30. With a filter and 40 owned players, it formats 12 and 40 and turns yellow.
		int max_num = is_filtering ? own_num : clubLevelData.footballer_cnt_max;	// 絞り込んだら所持数表示

		string text = TextDataManager.Change( "MSG_COMMON_T_PLAYERNUMBER" );
		eTotalPlayer.text = string.Format(text, num.ToString(), max_num.ToString());

		Color toggle_color = is_filtering ? Color.yellow : Color.white;
		eTotalPlayer.color = toggle_color;
	}

	private List<GameObject> GetSortList()
	{
		//表示する選手達の参照を取得する。表示する選手がいなければ処理はしない
		List<GameObject> refList = TeamManager.mInstance.Sort(m_sortSetting);
		
		int ref_num = refList.Count;

		// Shown only for an empty result, so it appears and disappears on each re-sort.
		e_TextSearchNotFind.e_Object.SetActive( ref_num == 0 );

		updatePlayerNum( ref_num );

		return refList;
	}
	
	public void Update()
	{
		// The back button is only handled while no dialog is open.
		if (!DialogManager.mInstance.IsExistDialogAll)
		{
			BackButtonManager.Instance.BackButtonProc(this.gameObject
				, BackToScene);
		}
	}
	
	/// <summary>
	/// 戻り先のシーンへ動的バトンタッチ
	/// </summary>
	public void BackToScene()
	{
		BackButtonManager.Instance.DeleteList(this.gameObject);
		// 0 equals Next.DEFAULT, which the scene turns into a return to the previous scene.
		m_nextScene = 0;
	}

	public void OnClickSortBtn()
	{
		StartCoroutine(ClickSortBtn());
	}
	
	public IEnumerator ClickSortBtn()
	{
		GameStateManager.GetInstance().SetLoadingCircle(true, true);
		// Waits one frame after turning on the loading circle, before the sort screen is created.
		yield return 0;

		// ソートフィルタの初期化
		PlayerSort.SortManager sortManager = PlayerSort.SortManager.InstantiateSort();
		// The callback gets null when nothing is confirmed, and then leaves the settings and list
		// untouched. The sort screen object is destroyed in both cases.
		sortManager.Init(m_sortSetting, (_data) =>
		{
			// ソートフィルタ画面からの呼び出し
			if(_data != null)
			{
				m_sortSetting.CopyFrom(_data);

				// セーブデータに保存しておく
				SaveDataManager.Data.m_PlayerSortSettingSellList.CopyFrom(m_sortSetting);
				SaveDataManager.Save();

				// 並び替え後の情報に更新			
				List<GameObject> refList = GetSortList();
				// Replaces the panel order with the newly sorted objects.
				ePanelManager.SetSortList( refList.ToArray() );
				
				ePanelManager.UpdateSortFiltering( m_sortSetting.IsFiltering() );
			}
			
			Destroy(sortManager.gameObject);
		} );
		yield return 0;
	}

	public void OnClickSellBtn()
	{
		Sound.PlayDecideSE();

		eSellManager.OnClickSellBtn(result =>
		{
			// A false result from the sell flow leaves the team and list unchanged.
			if (result == false)
			{
				return;
			}

			TeamManager tm = TeamManager.mInstance;

			// チームの余りを削除して再読み込みしておく
			tm.mEditTeam.Reload();
			// After the edit team is reloaded, its reserves are removed from the TeamManager
			// before the list is rebuilt.
			tm.RemovePlayerReserves(tm.mEditTeam.mReserves);
			// 再セットしておく
			ePanelManager.SetListData(GetInitSortList());
			
			eSellManager.Reset();
			
			StartCoroutine(GetInitList());
		});
	}

	/// <summary>
	/// トグル切替時の処理
	/// </summary>
	/// <param name="_isOn">If set to <c>true</c> is on.</param>
	public void OnValueChangeClubHouse(bool _isOn)
	{
		// Only switching on acts. It drops back handling, empties the sell box and asks the scene
		// to go to the stockyard.
		if(_isOn)
		{
			Sound.PlayDecideSE();
			
			// 戻る処理の削除
			BackButtonManager.Instance.DeleteList(this.gameObject);
			eSellManager.Reset();
			// バトンタッチ
			m_nextScene = (int)PlayerSellListScene.Next.SELL_CLUB_HOUSE;
			
			UpdateToggle();
		}
	}

	/// <summary>
	/// ラベルのオブジェクトの表示を更新する
	/// </summary>
	private void UpdateToggle()
	{
		// Unity's object bool check skips toggles that are unassigned or destroyed.
		if(eClubHouseToggle)
		{
			eClubHouseToggle.UpdateView();	// クラブハウス
		}
		
		if(ePlayerListToggle)
		{
			ePlayerListToggle.UpdateView();	// 選手一覧
		}
	}
}
