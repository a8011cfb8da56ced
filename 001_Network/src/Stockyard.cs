/*
 * Shows the owned-player list one page at a time, in a normal mode with reserve and formation
 * buttons or in a sell mode with release controls. Init loads the mode's saved sort setting and
 * starts GetInitList. GetPlayerList sends a server request for one page, and its callback stores
 * the counts and starts makePlayerList, which builds Player objects and hands them to the page
 * manager. m_connectionEnd is false while a request and its build are running, and the coroutines
 * wait on it before restoring scroll and dragging. Buttons set m_nextScene, which callers read
 * through mNextScene.
 */
using System.Collections;
using System.Collections.Generic;
using A;
using UnityEngine;
using UnityEngine.UI;
using PlayerSort;

public class Stockyard : MonoBehaviour
{
	public Text e_HeadLineText;
	public Text e_EmptyMsgText;

	/// <summary>
	/// Player objects built for the current page; clearList destroys their game objects.
	/// </summary>
	private List<Player> m_list = new List<Player>();
	public Text eTotalPlayer;
	public PageManager ePageManager;
	public HelpOpenButton e_HelpBtn;
	public Button eChangeFormationBtn;
	public ReservePanel e_ReservePanel;
	public GameObject eReleaseParts;
	public SellListManager eSellManager;
	/// <summary>
	/// Players per page, read in Awake; every page-to-offset conversion multiplies or divides by
	/// it.
	/// </summary>
	private int m_countInPage;
	private bool m_isModeSell;

	public LabelToggle eClubHouseToggle;
	public LabelToggle ePlayerListToggle;

	/// <summary>
	/// Raw server data for the current page, replaced as a whole by setOwnedList on each response.
	/// </summary>
	private List<OwnedFootballerData> m_ownedList;

	private StockyardDefine.NextScene m_nextScene = StockyardDefine.NextScene.Invalid;
	public StockyardDefine.NextScene mNextScene { get { return m_nextScene; } }
	private StockyardSceneTutorial m_tutorial = null;

	/// <summary>
	/// False from the moment GetPlayerList sends until makePlayerList finishes or the request
	/// fails; the loading coroutines spin on it.
	/// </summary>
	private bool m_connectionEnd = true;

	/// <summary>
	/// Unfiltered total reported by the server.
	/// </summary>
	private int m_totalCount;
	/// <summary>
	/// Count after the filter is applied; drives paging and the count label.
	/// </summary>
	private int m_playerCount;
	/// <summary>
	/// Capacity shown as the denominator when no filter is active.
	/// </summary>
	private int m_maxCount;
	/// <summary>
	/// Running makePlayerList coroutine, kept so a new load can stop it first.
	/// </summary>
	private Coroutine m_coroutine;

	private SettingData m_sortSetting;

	/// <summary>
	/// Returns the list index of the first player on the current page. With _send_reserve set, the
	/// last index after one player leaves is worked out first, and the page is pulled back if it
	/// would no longer exist. Example: 21 players, 10 per page, on page 2: price becomes 19,
	/// maxPage is 1, so the offset is 10 instead of 20.
	/// </summary>
	public int GetPlayerOffset(bool _send_reserve = false)
	{
		if(this.ePageManager == null)
		{
			return 0;
		}

		int currPage = this.ePageManager.CurrentPage;
		if(_send_reserve == true)
		{
			int price = this.m_totalCount - 1;

			// Sell the selected player.
			price--;
			if(price < 0)
			{
				price = 0;
			}

			int maxPage = price / this.m_countInPage;
			if(currPage > maxPage)
			{
				// Shift the page to the previous page.
				currPage = maxPage;
			}
		}

		int index =  this.m_countInPage * currPage;
		return index;
	}

	protected virtual void OnDestroy()
	{
		// Destroys the built players before references are dropped.
		this.exit();

		this.e_HeadLineText = null;
		this.e_EmptyMsgText = null;

		this.eTotalPlayer = null;
		this.ePageManager = null;
		this.e_HelpBtn = null;
		this.eChangeFormationBtn = null;
		this.e_ReservePanel = null;
		this.eReleaseParts = null;
		this.eSellManager = null;
		this.eClubHouseToggle = null;
		this.ePlayerListToggle = null;

		this.m_tutorial = null;
		this.m_list = null;
		this.m_sortSetting = null;
	}

	private void        Awake           ()
	{
		this.m_countInPage = GameConstantDataManager.Get("FOOTBALLER_STOCK_LIST_NUMBER").intValue;
	}

	/// <summary>
	/// Order matters: m_sortSetting must be copied from save data before setPlayerNumText and
	/// GetInitList read it. The tutorial is only created in normal mode, and it is discarded at
	/// once when TutorialCheck returns false.
	/// </summary>
	public void Init(bool _sell_mode)
	{
		Sound.Play(Sound.BGM.ID_004, true);
		this.m_isModeSell = _sell_mode;

		this.e_ReservePanel.gameObject.SetActive(this.m_isModeSell == false);
		this.eReleaseParts.SetActive(this.m_isModeSell);
		this.eChangeFormationBtn.gameObject.SetActive(this.m_isModeSell == false);

		if(m_isModeSell)
		{
			// Each mode keeps its own saved sort setting; the copy is later written back in
			// ClickSortBtn.
			SaveDataManager.Data.m_PlayerSortSettingSellList.Copy(out this.m_sortSetting);

			if(this.eClubHouseToggle != null)
			{
				Toggle t = this.eClubHouseToggle.gameObject.GetComponent<Toggle>();
				t.isOn = true;
				this.UpdateToggle();
			}
		}
		else
		{
			SaveDataManager.Data.m_PlayerSortSettingPlayerList.Copy(out this.m_sortSetting);
			this.e_ReservePanel.Init();
		}

		if(this.e_HeadLineText != null)
		{
			string key = m_isModeSell ? "MSG_PLAYERRELEASE_T_HEADLINE_CLUBHOUSE" : "MSG_CLUBHOUSE_T_HEADLINE";
			this.e_HeadLineText.text = TextDataManager.Change(key);
		}

		this.m_maxCount = GameConstantDataManager.Get("MAX_FOOTBALLER_STOCK").intValue;

		this.setPlayerNumText(false);

		this.clearList();

		this.m_nextScene = StockyardDefine.NextScene.Invalid;
		StartCoroutine(GetInitList());
		BackButtonManager.Instance.AddList(this.gameObject, false);
		MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);

		if(this.m_isModeSell == false)
		{
			this.m_tutorial = new StockyardSceneTutorial();
			if(this.m_tutorial.TutorialCheck() == false)
			{
				this.m_tutorial = null;
			}
		}
	}

	public void exit()
	{
		if(this.m_ownedList != null)
		{
			this.m_ownedList.Clear();
		}
		this.m_ownedList = null;
		this.clearList();
	}

	private void clearList()
	{
		if (m_list != null) 
		{
			int cnt = m_list.Count;
			// Walks backwards, destroying each game object and nulling its slot before the list is
			// emptied.
			for (int i = cnt - 1; i >= 0; i--) 
			{
				Player player = m_list [i];
				if (player != null) 
				{
					Destroy (player.gameObject);
					m_list [i] = null;
				}
			}
		}
		m_list.Clear ();
	}

	/// <summary>
	/// Resets paging, registers RequestPlayerList as the page-change callback, and fetches page 0,
	/// then waits until that page has been built.
	/// </summary>
	private IEnumerator GetInitList()
	{
		this.ePageManager.Reset();
		this.ePageManager.Init(this.m_isModeSell, 0, RequestPlayerList, this.m_countInPage);
		this.ePageManager.UpdateSortFiltering(this.m_sortSetting.IsFiltering());

		this.GetPlayerList(0);

		while(this.m_connectionEnd == false)
		{
			yield return false;
		}

		yield break;
	}

	/// <summary>
	/// Linear search of the current page's data only; returns null when the id is not on this page.
	/// </summary>
	public OwnedFootballerData GetOwnedFootballerData(long _id)
	{
		foreach(OwnedFootballerData footballer in this.m_ownedList)
		{
			if ( footballer.id == _id )
			{
				return footballer;
			}
		}
		return null;
	}

	/// <summary>
	/// Whether the list is narrowed by the current sort setting's filter.
	/// </summary>
	public bool isFiltering()
	{
		return this.m_sortSetting.IsFiltering();
	}

	/// <summary>
	/// Runs the tutorial step each frame until it reports done, then saves its flag once and drops
	/// it. The back button is handled only while no dialog is open.
	/// </summary>
	public void Update()
	{
		if(this.m_tutorial != null)
		{
			bool ret = this.m_tutorial.TutorialProc();
			if(ret == false)
			{
				this.m_tutorial.SaveTutorialFlag();
				this.m_tutorial = null;
			}
		}

		if(DialogManager.mInstance.IsExistDialogAll == false)
		{
			BackButtonManager.Instance.BackButtonProc(gameObject, new BackButtonManager.Callback(BackToScene));
		}
	}

	 /// <summary>
	 /// Unregisters the back button, tears down any TheGame object and the opposing team, and marks
	 /// the screen as finished.
	 /// </summary>
	 public  void        BackToScene     ()
	{
		BackButtonManager.Instance.DeleteList(this.gameObject);

		TheGame theGame = FindObjectOfType(typeof(TheGame)) as TheGame;
		if (theGame != null) 
		{
			TeamManager.mInstance.DestroyOpposingTeam  ();
			Destroy(theGame.gameObject);
		}

		this.m_nextScene = StockyardDefine.NextScene.End;
	}

	/// <summary>
	/// The denominator is the unfiltered total while filtering and the capacity otherwise, so with
	/// no filter, 12 players and a cap of 200 give 12 and 200. The label turns yellow while
	/// filtering. The empty message shows only when _result_filter is set and the filtered count is
	/// zero.
	/// </summary>
	private void setPlayerNumText(bool _result_filter = false)
	{
		if(this.eTotalPlayer != null)
		{
			string msg = TextDataManager.Change("MSG_COMMON_T_PLAYERNUMBER");
			int max_count = this.m_sortSetting.IsFiltering() ? this.m_totalCount : this.m_maxCount;
			this.eTotalPlayer.text = string.Format(msg, this.m_playerCount, max_count.ToString());

			Color c = this.m_sortSetting.IsFiltering() ? Color.yellow : Color.white;
			this.eTotalPlayer.color = c;
		}

		if(this.e_EmptyMsgText != null)
		{
			bool is_empty = _result_filter && (this.m_playerCount == 0);
			this.e_EmptyMsgText.gameObject.SetActive(is_empty);
		}
	}

	/// <summary>
	/// Requests page _index, with offset = page size × index, carrying every position filter, the
	/// keeper filter, the filter type and value, and the sort role and type from m_sortSetting.
	/// </summary>
	void GetPlayerList(int _index)
	{
		this.m_connectionEnd = false;
		int offset =  this.m_countInPage * _index;

		new Network.MessageGetUserFootballerStocks(delegate(Core.NetworkMessage message)
		                                           {
			Network.MessageGetUserFootballerStocks retMes = message as Network.MessageGetUserFootballerStocks;
			if ((retMes != null) == true && message.IsSuccess == true)
			{
				// On success, the data is copied into StockyardDataManager before the page list is
				// built, so the entries stay reachable by id across page changes.
				this.m_totalCount = retMes.mTotalCount;	
				this.m_playerCount = retMes.m_FilterCount;
				this.setOwnedList(new List<OwnedFootballerData>(retMes.mUserFootballerStocks));
				StockyardDataManager.mInstance.AddList(this.m_ownedList);	// ユーザー選手データを保持.

				if(this.m_playerCount == 0)
				{
					// 総数ゼロの表示をする.
					this.setPlayerNumText(true);
					this.m_ownedList.Clear();

					this.m_coroutine = StartCoroutine(this.makePlayerList(this.m_ownedList));
					this.ePageManager.ChangeTotal(0);
				}
				else
				{
					this.setPlayerNumText();
				}
				this.ePageManager.ChangeTotal(retMes.m_FilterCount);

				this.m_coroutine = StartCoroutine(this.makePlayerList(this.m_ownedList));
				return true;
			}
			// The failure path clears the flag itself, because no build will run to do it.
			this.m_connectionEnd = true;
			// Failed request!
			return false;
		},
		this.m_countInPage,
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.CenterBack),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.LeftSideBack),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.RightSideBack),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.DeffensiveHalf),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.CenterHalf),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.OffensiveHalf),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.ShadowStriker),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.LeftMidFielder),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.RightMidFielder),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.LeftSideHalf),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.RightSideHalf),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.LeftSideAttacker),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.RightSideAttacker),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.Forward),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.LeftWing),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.RightWing),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.CenterForward),
		m_sortSetting.GetPositionFilterForMessage(Formation.PositionBonus.Striker),
		m_sortSetting.GetKeeperFilterForMessage(),
		m_sortSetting.GetFilterTypeForMessage(),
		m_sortSetting.GetFilterValueForMessage(),
		m_sortSetting.GetSortRoleForMessage(), 
		m_sortSetting.GetSortTypeForMessage(),
		offset).Send();
	}


	/// <summary>
	/// Applies a changed total from outside. The filtered count falls by however much the total
	/// fell: total 30, filtered 12, new total 28 gives 10. Any running build is stopped and one
	/// frame passes before the page is reset. The content position is cached around SetPageData so
	/// the view does not jump. Dragging stays off until the rebuild finishes.
	/// </summary>
	public IEnumerator MakePlayerList(int _total, List<OwnedFootballerData> _list, bool _result_filter = false)
	{
		DragAndDrop.mDraggable = false;
		this.m_playerCount -= Mathf.Max(0, this.m_totalCount - _total);
		this.m_totalCount = _total;
		this.ePageManager.ChangeTotal(this.m_playerCount);

		this.setOwnedList(_list);
		StockyardDataManager.mInstance.AddList(this.m_ownedList);	// ユーザー選手データを保持.

		this.setPlayerNumText(_result_filter);

		if(this.m_coroutine != null)
		{
			this.StopCoroutine(this.m_coroutine);
			this.m_coroutine = null;
			yield return false;
		}

		ScrollPlayerGridViewControl gridScroll = this.ePageManager.ePanelManager.eScroll;
		RectTransform content_trans = gridScroll.eContentPanel.GetComponent<RectTransform>();
		Vector2 cach_pos = content_trans.anchoredPosition;
		this.ePageManager.SetPageData(this.ePageManager.CurrentPage);
		content_trans.anchoredPosition = cach_pos;

		this.m_coroutine = StartCoroutine(this.makePlayerList(this.m_ownedList));
		yield return this.m_coroutine;

		while(this.m_connectionEnd == false)
		{
			yield return false;
		}

		ScrollRect view_rect = gridScroll.GetComponent<ScrollRect>();
		// Clamps the scroll position back into 0–1 in case the page now has fewer rows.
		view_rect.verticalNormalizedPosition = Mathf.Clamp01(view_rect.verticalNormalizedPosition);

		gridScroll.UpdateDisplay();
		DragAndDrop.mDraggable = true;

		yield break;
	}

	/// <summary>
	/// Loads each entry in turn through TeamManager and adds the non-null results to m_list and the
	/// page manager. It sets m_connectionEnd only after the last one, so a waiting coroutine
	/// resumes once the whole page exists.
	/// </summary>
	private IEnumerator makePlayerList(List<OwnedFootballerData> _list)
	{
		UserData ud = GameStateManager.mUserData.mValue;
		foreach(OwnedFootballerData own in _list)
		{
			// Each player is built by the team manager as a stand-alone player, one frame each.
			Player player = null;
			yield return TeamManager.mInstance.LoadPlayer(ud, own, (Player _data) => { player = _data; });
			// 選手を追加.
			if(player != null)
			{
				// リスト更新時のみ総合値を更新する.
				FieldPlayer field = player as FieldPlayer;
				if(field != null)
				{
					// Field players get their overall total from the server data.
					field.mTotal = own.GetTotal();
				}
				this.m_list.Add(player);
				this.ePageManager.AddPlayer(player);
			}
		}

		this.m_connectionEnd = true;
		yield return null;
	}

	/// <summary>
	/// Sets a new filtered count and reloads the page that holds the current offset.
	/// </summary>
	public void ReloadPlayerList(int _total)
	{
		this.m_playerCount = _total;
		this.ePageManager.ChangeTotal(this.m_playerCount);
		this.setPlayerNumText(false);

		int index = this.GetPlayerOffset() / this.m_countInPage;
		StartCoroutine(this.RequestPlayerList(index));
	}

	/// <summary>
	/// Page-change callback given to the page manager; it never keeps the scroll position.
	/// </summary>
	private IEnumerator RequestPlayerList(int _index)
	{
		yield return this.StartCoroutine(this.RequestPlayerList(_index, false));
	}

	/// <summary>
	/// Stops any running build and waits a frame, then sets the page and refreshes the filter
	/// indicator before sending the request. With is_fix_scroll_position, the cached content
	/// position is put back; without it, the scroll is reset once loading ends. Dragging is off for
	/// the whole reload.
	/// </summary>
	private IEnumerator RequestPlayerList(int _index, bool is_fix_scroll_position)
	{
		DragAndDrop.mDraggable = false;

		if(this.m_coroutine != null)
		{
			this.StopCoroutine(this.m_coroutine);
			this.m_coroutine = null;
			yield return false;
		}

		// Cache the effective character of leave coordinates.
		ScrollPlayerGridViewControl gridScroll = this.ePageManager.ePanelManager.eScroll;
		RectTransform content_trans = gridScroll.eContentPanel.GetComponent<RectTransform>();
		Vector2 cach_pos = content_trans.anchoredPosition;
		this.ePageManager.SetPageData(_index);

		// Issue filter conditions.
		this.ePageManager.UpdateSortFiltering(this.m_sortSetting.IsFiltering());

		this.GetPlayerList(_index);

		// Return the coordinates.
		if(is_fix_scroll_position == true)
		{
			content_trans.anchoredPosition = cach_pos;
		}

		while(this.m_connectionEnd == false)
		{
			yield return false;
		}

		ScrollRect view_rect = gridScroll.GetComponent<ScrollRect>();
		view_rect.verticalNormalizedPosition = Mathf.Clamp01(view_rect.verticalNormalizedPosition);

		gridScroll.UpdateDisplay();
		DragAndDrop.mDraggable = true;

		if(is_fix_scroll_position == false)
		{
			this.ePageManager.ReseScrollPosition();
		}

		yield break;
	}

	/// <summary>
	/// Empties the previous list before replacing it. StockyardDataManager keeps its own dictionary
	/// entries, so they are not affected.
	/// </summary>
	private void setOwnedList(List<OwnedFootballerData> _list)
	{
		if(this.m_ownedList != null)
		{
			this.m_ownedList.Clear();
		}
		this.m_ownedList = _list;
	}

	public void OnClickHelpBtn()
	{
		if(this.e_HelpBtn != null)
		{
			HelpDefine.HelpID id = this.m_isModeSell ? HelpDefine.HelpID.CLUBHOUSE_RELEASE : HelpDefine.HelpID.CLUBHOUSE;
			this.e_HelpBtn.OnClick((int)id);
		}
	}


	// ソートボタンを押したときの処理.
	public void OnClickSortBtn()
	{
		this.StartCoroutine(this.ClickSortBtn());
	}

	/// <summary>
	/// Shows the loading circle and waits a frame before opening the sort UI. A non-null result is
	/// copied into the setting, saved to the current mode's slot, and triggers a reload from page
	/// 0. A null result changes nothing. The sort object is destroyed either way.
	/// </summary>
	public IEnumerator ClickSortBtn()
	{
		PlayerSort.SortManager sort;

		GameStateManager.GetInstance().SetLoadingCircle(true, true);

		yield return 0;
		
		sort = PlayerSort.SortManager.InstantiateSort();
		sort.Init(this.m_sortSetting, delegate(SettingData _data)
		{
			if (_data != null)
			{
				this.m_sortSetting.CopyFrom(_data);
				if(this.m_isModeSell)
				{
					SaveDataManager.Data.m_PlayerSortSettingSellList.CopyFrom(this.m_sortSetting);
				}
				else
				{
					SaveDataManager.Data.m_PlayerSortSettingPlayerList.CopyFrom(this.m_sortSetting);
				}
				SaveDataManager.Save();
			
				this.StartCoroutine(this.RequestPlayerList(0));
			}
			
			Destroy(sort.gameObject);
		});

		yield return 0;

		yield break;
	}

	// 戦術変更ボタンを押したとき.
	public void OnClickChangeBtn()
	{
		Sound.PlayDecideSE();
		BackButtonManager.Instance.DeleteList(this.gameObject);
		this.m_nextScene = StockyardDefine.NextScene.Formation;
	}

	// 予備登録ボタンを押したとき.
	public void OnClickReserveBtn()
	{
		Sound.PlayDecideSE();
		BackButtonManager.Instance.DeleteList(this.gameObject);
		this.m_nextScene = StockyardDefine.NextScene.FormationReserve;
	}

	/// 退団ボタンを押したとき.
	public void OnClickSellBtn()
	{
		Sound.PlayDecideSE();
		this.eSellManager.OnClickSellBtn(delegate(bool result)
		{
			if(result == true)
			{
				// After a successful sale, the total is lowered by the number sold. If that moves
				// the page manager to another page, the reload does not keep the scroll position;
				// otherwise it does.
				int count = this.eSellManager.PlayerCount;	// 1度売った枚数を取得
				int last_page = this.ePageManager.CurrentPage;		// 売る前のページ位置を保存.
				
				// Change to total: total number after sale.
				this.ePageManager.ChangeTotal(this.m_playerCount - count);
				
				// Check if the number of sheets has changed and the page position has changed.
				bool ret = (last_page != this.ePageManager.CurrentPage);
				this.eSellManager.Reset();
				
				// Refresh the list.
				this.StartCoroutine(this.RequestPlayerList(this.ePageManager.CurrentPage, !ret));
			}
		});
	}

	// トグルボタンの切り替えイベント.
	public void OnValueChangePlayerList(bool _isOn)
	{
		// Only turning the toggle on acts; it leaves for the sell list.
		if(_isOn == true)
		{
			Sound.PlayDecideSE();
			BackButtonManager.Instance.DeleteList(this.gameObject);
			this.eSellManager.Reset();
			this.m_nextScene = StockyardDefine.NextScene.PlayerListSell;
			this.UpdateToggle();
		}
	}

	private void UpdateToggle()
	{
		// Unity's object truth test also skips toggles that have been destroyed.
		if(this.eClubHouseToggle)
		{
			this.eClubHouseToggle.UpdateView();
		}
		if(this.ePlayerListToggle)
		{
			this.ePlayerListToggle.UpdateView();
		}
	}
}
