/*
 * Runs the player list screen. Init plays BGM, loads the saved sort setting and registers back
 * handling. It then starts a coroutine that waits for team setup and hands the sorted players to
 * the panel manager. The sort dialog writes its result into m_sortSetting and save data, then
 * rebuilds the order. Leaving only sets mNextScene, which the scene polls; -1 means stay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Chara;
using Sphere;

public class PlayerList : MonoBehaviour {

	public Text eTotalPlayer;
	public PlayerListPanelManager ePanelManager;
	public GameObject eListTitle;

	[Serializable]
	public class TextObject {
		public GameObject e_Object;
		public Text e_Text;
	}
	public TextObject e_TextSearchNotFind;	// 検索で見つけられなかったテキスト
	public GameObject e_SortFilteringObj;	// ソートでフィルタリング中の表示

	private int m_nextScene = -1
				;
	public int mNextScene {
		get { return m_nextScene; }
	}

	private PlayerSort.SettingData m_sortSetting;

	public void Init() {

		//SE
		Sound.Play(Sound.BGM.ID_004, true);

		m_nextScene = -1;

		// The working copy m_sortSetting is written back to save data only when the sort dialog
		// returns data.
		SaveDataManager.Data.m_PlayerSortSettingPlayerList.Copy(out m_sortSetting);

		if (eListTitle != null) {
			eListTitle.SetActive(true);
		}

		e_TextSearchNotFind.e_Text.text = TextDataManager.Change("MSG_SORT_NOT_FOUND_02");
		e_TextSearchNotFind.e_Object.SetActive(false);
		e_SortFilteringObj.SetActive(m_sortSetting.IsFiltering());

		StartCoroutine(GetInitList());

		//バックボタン
		BackButtonManager.Instance.AddList(gameObject, false);
		MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);
	}

	private IEnumerator GetInitList() {

		var teamManager = TeamManager.mInstance;
		// Reload and sort need the team set up, so the coroutine waits one frame at a time until
		// mTeamSetUp is true, with no time limit.
		while (!teamManager.mPlayerTeam.mTeamSetUp) {
			yield return null;
		}

		teamManager.ReloadPlayerTeamParameter();

		var _list = GetInitSortList();

		yield return StartCoroutine(ePanelManager.SetListData(_list));
	}

	private List<Player>　GetInitSortList() {

		var dispList = GetSortList();

		List<Player> _list = new List<Player>();
		foreach (var disp in dispList) {
			var player = disp.GetComponent<Player>();
			if (player != null) {
				_list.Add(player);
			}
		}
		return _list;
	}

	private List<GameObject> GetSortList() {

		List<GameObject> _list = TeamManager.mInstance.Sort(m_sortSetting, false);

		int num = _list.Count;

		// An empty sort result shows the not-found text. Every re-sort also refreshes the count
		// label.
		e_TextSearchNotFind.e_Object.SetActive(0 == num);

		updatePlayerNum(num);

		return _list;
	}

	private void updatePlayerNum(int num) {

		var userData = GameStateManager.mUserData.mValue;
		var clubLvData = ClubLevelDataManager.Get(userData.level);
		var footBallerCount = GameStateManager.mOwnedFootballerData.mValue.Count;

		bool isFiltering = m_sortSetting.IsFiltering();
		// While filtering, the limit is the number of owned footballers and the text is yellow.
		// Otherwise it is the club level's maximum and the text is white. Example: filtering with
		// 12 matches out of 40 owned passes 12 and 40 to the format.
		var limitNum = isFiltering ? footBallerCount : clubLvData.footballer_cnt_max;
		var format = TextDataManager.Change("MSG_COMMON_T_PLAYERNUMBER");
		eTotalPlayer.text = string.Format(format, num.ToString(), limitNum.ToString());

		var color = isFiltering ? Color.yellow : Color.white;
		eTotalPlayer.color = color;
	}

	public void Update() {

		// Back button input is ignored while any dialog is open.
		if(DialogManager.mInstance.IsExistDialogAll) {
			return;
		}

		//バックボタン
		BackButtonManager.Instance.BackButtonProc(gameObject, BackToScene);

	
	}

	//次のシーンへ切り替え
	public void BackToScene() {
		BackButtonManager.Instance.DeleteList(gameObject);
		// Requests the default next scene; PlayerListScene.ProcWait turns this into a change to
		// TOP.
		m_nextScene = (int)PlayerListScene.Next.DEFAULT;
	}

	//ソートボタン
	public void OnClickSortBtn() {
		StartCoroutine(ClickSortBtn());
	}
	public IEnumerator ClickSortBtn() {

		GameStateManager.GetInstance().SetLoadingCircle(true, true);
		// Waits one frame after showing the loading circle, before the sort dialog is created.
		yield return 0;


		var sortManager = PlayerSort.SortManager.InstantiateSort();
		sortManager.Init(m_sortSetting , (_data) => {
			// Only non-null data is applied. The dialog object is destroyed in either case.
			if (_data != null) {
				m_sortSetting.CopyFrom(_data);
				SaveDataManager.Data.m_PlayerSortSettingPlayerList.CopyFrom(m_sortSetting);
				SaveDataManager.Save();
				ePanelManager.SetSortList(GetSortList().ToArray());
				e_SortFilteringObj.SetActive(m_sortSetting.IsFiltering());
			}
			Destroy(sortManager.gameObject);
		});
		yield return 0;
	}

}
