/*
 * Runs the study-abroad screen, where owned players are sent to timed training slots that cost
 * tickets and later come back with experience. Update runs one State handler per frame. Button
 * handlers and network callbacks only set flags or m_state, and the handlers poll those flags, so
 * most transitions take effect on a later frame. The slot list, ticket stock and loaded Player
 * objects are shared by the fetch, start and result callbacks. Each callback refreshes them and
 * rebuilds the player list through MakePlayerList before the ABROADSTATUS_BUILD states redraw the
 * slots. ProcTutorial runs after the state handler every frame and advances its own sequence by
 * watching m_state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class StudyAbroadScene : SceneBaseInMenuCommon
{
	static int SETTING_LINE_USETICKET = 0;
	static int SETTING_LINE_TIME = 0;
	static int SETTING_LINE_EXP = 0;
	static int SETTING_LINE_HAVETICKET = 0;
	static string RELEASE_LEVEL_SLOT_NUM_KEY;
	static string CAMPAIGN_TARGET_TRAINING_ID_KEY;

	public CampaignTelopScroll e_CampaignTelopScroll;
	public Text e_CampaignSceneTitle;

	public long e_PlayerId;
	public int e_Mode;

	public TrainingPlayerPanelList e_PlayerList;
	public TrainingPlayerDetail e_DataScript;
	public TrainingSettingPanel e_SettingScript;

	public StudyAbroadExpWindow e_ExpWindow;

	public LockButton e_LockStartButton;

	public Text e_StartButtonText;
	public Text e_ShopButtonText;

	public GameObject e_AbroadPlayerListObj;

	public GameObject e_AbroadPlayerListArrowL;
	public GameObject e_AbroadPlayerListArrowR;
	/// <summary>
	/// Item ID used both to open the item shop on the ticket item and to look up the ticket's
	/// display name for the shortage dialog.
	/// </summary>
	private static readonly int ABROAD_PASS_ID = 41;
	/// <summary>
	/// Number of slots visible at once; the scroll arrows appear only when the configured slot
	/// count is larger than this.
	/// </summary>
	private static readonly int ABROAD_DATA_DISP_NUM = 3;


	public GameObject eAbroadPlayerPrefab;

	public GameObject[] e_TapCursor = new GameObject[(int)TutorialTapCursor.MAX];

	private GameObject m_ListObj;
	private GameObject m_DetailObj;
	private GameObject m_StudyObj;

	/// <summary>
	/// Configured slot count read in Start; one StudyAbroadPlayerData prefab is created per slot,
	/// indexed from 0.
	/// </summary>
	int m_AbroadSlotNum = 0;

	bool m_is_back = false;
	bool m_is_start = false;
	bool m_is_help = false;
	bool m_is_item = false;
	bool m_is_player_select = false;
	bool m_is_rate = false;
	bool m_is_open_item_shop_in_abroadstatus = false;


	/// <summary>
	/// Zero-based index into m_AbroadPlayerList; requests to the server send this value plus one,
	/// because server slots start at 1.
	/// </summary>
	int m_SelectSlot = 0;

	/// <summary>
	/// Selected course: -1 means no course, and 0, 1 and 2 are trial, standard and elite, which
	/// also index m_abroadIdArray.
	/// </summary>
	int m_AbroadRateSelect = 0;

	/// <summary>
	/// Ticket cost, experience and duration of the selected course after campaign adjustments,
	/// filled by AbroadDataTextUpdate; the duration is in minutes because it is passed to
	/// TimeSpan.FromMinutes.
	/// </summary>
	int m_AbroadTicketNum = 0;
	int m_AbroadGetExp = 0;
	int m_AbroadTime = 0;
	/// <summary>
	/// Experience multiplier returned with a finished training; dispAbroadResultDialog multiplies
	/// the course experience by it.
	/// </summary>
	int m_AbroadExpCampaignCoefficient = 0;

	Player m_PlayerData = null;

	/// <summary>
	/// Campaign adjustments rebuilt by BuidCampaignList: minutes subtracted from the duration, an
	/// experience multiplier (1 means no campaign) and a replacement ticket cost (0 means no
	/// campaign).
	/// </summary>
	int m_AbroadTimeShort = 0;
	int m_AbroadExpMultiplier = 1;
	int m_AbroadCampaignTicketNum = 0;

	/// <summary>
	/// One-shot dialog key for ProcBuyAbroadTicket; when set it replaces the default shortage
	/// message once and is then cleared.
	/// </summary>
	string m_ticketDialogMsg = string.Empty;

	public enum AbroadType
	{
		TRIAL = 0,
		STANDARD,
		ELITE,
		NUM,
		INVALID = -1,
	}
	/// <summary>
	/// Training master IDs for course index 0 to 2, filled in ProcInit from master entries 1 to 3;
	/// an entry stays 0 if its master record is missing.
	/// </summary>
	int[] m_abroadIdArray = new int[3];

	/// <summary>
	/// The order must match m_studyabroad_campaign_list, because BuidCampaignList casts the list
	/// index to this enum.
	/// </summary>
	enum MyCampaignType
	{
		TIME_REDUCTION = 0,
		EXP_UP,
		TICKET_CNT,
	}

	/// <summary>
	/// Completion flags polled by the wait states: the message flag marks that the data request has
	/// been issued, and the end flag is set once MakePlayerList has queued all player loads.
	/// </summary>
	bool m_is_message_getabroadtraining = false;
	bool m_is_message_useabroadticket = false;
	/// <summary>
	/// Ensures ProcAbroadDataSend issues the start request only once per attempt; the confirmation
	/// dialog and the master re-check clear it to allow another send.
	/// </summary>
	bool m_is_abroadstart_send = false;
	bool m_is_getabroadtraining_end = false;
	bool m_is_first_loop_end = false; //最初はメッセージを待たないルートに

	/// <summary>
	/// Set by CallbackMessageMasterCheck: the check flag marks a successful reply, and the setup
	/// flag marks that a version list came back and setup was started.
	/// </summary>
	bool m_is_master_check = false;
	bool m_is_master_setup = false;

	List<UserAbroad> mUserAbroadData = new List<UserAbroad>();

	/// <summary>
	/// Ticket count, computed as the sum of cnt over every item stack in the latest response.
	/// </summary>
	int mUserItemStock = 0;


	/// <summary>
	/// Footballer state returned by the result request; it is kept until the level-up report ends
	/// so the report can compare it with the current data before overwriting.
	/// </summary>
	OwnedFootballerData m_Result_OwnedFootballerData = null;

	List<Player> m_PlayerList = new List<Player>();
	/// <summary>
	/// Async player-load counters: Add counts loads started and Cnt counts loads finished. The wait
	/// states hold while Cnt is less than Add.
	/// </summary>
	int m_PlayerMakeCnt = 0;
	int m_PlayerMakeAdd = 0;
	List<StudyAbroadPlayerData> m_AbroadPlayerList = new List<StudyAbroadPlayerData>();

	enum State
	{
		INIT = 0,
		ABROADSTATUS_INIT,				//研修状況初期化
		ABROADSTATUS_WAIT,				//研修状況待ち
		ABROADSTATUS_BUILD,				//研修状況データ取得、作成
		ABROADSTATUS_BUILD2,			//研修状況データ反映
		ABROADSTATUS,					//研修状況（プレイヤーデータからのメッセージ受信）
		ABROADSTATUS_GET_WAIT,			//研修報酬受取のメッセージ待ち

		CHEAT_TOOL_CHECK,
		CHEAT_TOOL_CHECK_WAIT,

		MASTER_CHECK,
		MASTER_CHECK_WAIT,

		ABROAD_DATASEND,				//研修スタートのメッセージ送信

		PLAYERDATA_INIT,				//选手データ初期化
		PLAYERDATA,						//选手データ（選手リストからのメッセージ受信）
		BUYTICKET,						//チケットが足りないので購入を促すダイアログ
		BUYTICKETAFTER,					//チケット購入完了後にプレイヤーデータを再取得

		PLAYERLIST_INIT,				//选手リスト初期化
		PLAYERLIST,						//选手セレクトからの帰りはプレイヤーリストを廢棄してリロードを掛ける
		END,
	};

	/// <summary>
	/// Starts at END, so Update does nothing until Start or OnEnable sets INIT.
	/// </summary>
	State m_state = State.END;

	static readonly string[] tutorial_secretary_msg = {
		"MSG_TUTORIAL_S_SECRETARY76000",
		"MSG_TUTORIAL_S_SECRETARY76001",
		"MSG_TUTORIAL_S_SECRETARY76002",
		"MSG_TUTORIAL_S_SECRETARY76003",
		"MSG_TUTORIAL_S_SECRETARY76010",
		"MSG_TUTORIAL_S_SECRETARY76020",
		"MSG_TUTORIAL_S_SECRETARY76030",
	};

	bool m_is_tutorialflag = false;
	enum TutorialSeq
	{
		INIT = 0,
		START,
		MSG_WAIT,
		SLOT_SELECT,
		PLAYERDATA_SELECT,
		PLAYERDATA_PLAYER_SEL,
		PLAYERLIST,
		PLAYERLIST_SELECT,
		PLAYERDATA_SEL_TRIAL,
		PLAYERDATA_TRIAL_WAIT,
		PLAYERDATA_START,
		PLAYERDATA_START_WAIT,
		ABROAD_START,
		ABROAD_END,
		END,
	}
	TutorialSeq m_tutorial_seq = TutorialSeq.INIT;

	enum TutorialTapCursor
	{
		STUDY_ABROAD = 0,
		SELECT_PLAYER,
		SELECT_TRIAL,
		START_STUDY_ABROAD,
		MAX,
	}

	float m_tutorial_time_cnt = 0.0f;

	/// <summary>
	/// Index order is significant; the first three entries map onto MyCampaignType in
	/// BuidCampaignList, and the fourth only feeds the telop scroll.
	/// </summary>
	private static readonly string[] m_studyabroad_campaign_list = {
		"CAMPAIGN_TYPE_ABROAD_TIME_REDUCTION",
		"CAMPAIGN_TYPE_ABROAD_EXP_UP",
		"CAMPAIGN_TYPE_ABROAD_TICKET_CNT_CHANGE",
		"CAMPAIGN_TYPE_ABROAD_TELOP",
	};

	private static readonly string[] m_stadyabroad_comment_list = {
		"MSG_STUDYABROAD_T_INFOMATION",
	};

	/// <summary>
	/// Registers the scene with SceneChanger and leaves it inactive until it is shown.
	/// </summary>
	void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.STUDY_ABROAD, this);
		this.ActivateScene(false, false);
	}

	/// <summary>
	/// Caches the three canvases that the states toggle between, then builds one slot view per
	/// configured slot and tells each view its index.
	/// </summary>
	void Start()
	{
		m_ListObj = transform.Find("CanvasPlayerList").gameObject;
		m_DetailObj = transform.Find("CanvasDetailNEW2").gameObject;
		m_StudyObj = transform.Find("CanvasSelect_New").gameObject;

		m_AbroadSlotNum = GameConstantDataManager.Get("ABROAD_RELEASE_LEVEL_SLOT_NUM").intValue;

		for (int i=0; i<m_AbroadSlotNum; i++) {
			GameObject dataObj = (GameObject)Instantiate(eAbroadPlayerPrefab);
			dataObj.transform.SetParent(e_AbroadPlayerListObj.transform, false);
			StudyAbroadPlayerData listscript = dataObj.GetComponent<StudyAbroadPlayerData>();
			m_AbroadPlayerList.Add(listscript);
			listscript.SlotSetup(i);
		}

		// For example, 5 configured slots against 3 visible shows both arrows; 3 or fewer hides
		// them.
		bool is_arrow_show = (m_AbroadSlotNum > ABROAD_DATA_DISP_NUM) ? true : false;
		e_AbroadPlayerListArrowL.SetActive(is_arrow_show);
		e_AbroadPlayerListArrowR.SetActive(is_arrow_show);

		m_state = State.INIT;
	}

	/// <summary>
	/// Each time the scene is shown it restarts from INIT with no selected player. Clearing
	/// m_is_first_loop_end makes the first status pass reuse the data already held in
	/// GameStateManager instead of sending a request.
	/// </summary>
	void OnEnable()
	{
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
		MenuCommon.Instance.SetItemShopCloseCallback(itemShopClose);
		e_PlayerId = 0;
		m_is_first_loop_end = false;
		m_state = State.INIT;
	}

	void OnDestroy()
	{
	}


	/// <summary>
	/// Sets the localized labels, points the player list's selection at clickButtonEvent, decides
	/// whether the tutorial runs, and loads the training master only if nothing is loaded yet.
	/// </summary>
	protected override void init()
	{
		base.init();

		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

		e_PlayerList.SetSelectPlayerCallback(clickButtonEvent);
		e_PlayerList.SetDeckCheckFlag(true);

		string str;
		if (e_CampaignSceneTitle != null)
		{
			str = "MSG_STUDYABROAD_T_TITLE";
			str = StringUtility.Format(TextDataManager.Change(str));
			e_CampaignSceneTitle.text = str;
		}

		if (e_StartButtonText != null)
		{
			str = "MSG_STUDYABROAD_B_START";
			str = StringUtility.Format(TextDataManager.Change(str));
			e_StartButtonText.text = str;
		}

		if (e_ShopButtonText != null)
		{
			str = "MSG_COMMON_B_SHOP";
			str = StringUtility.Format(TextDataManager.Change(str));
			e_ShopButtonText.text = str;
		}

		if (e_SettingScript != null)
		{
			//タイトル
			str = "MSG_STUDYABROAD_T_SETTING_HEADLINE";
			str = TextDataManager.Change(str);
			e_SettingScript.SetSubTitle(str);

			str = "MSG_STUDYABROAD_B_TRIAL";
			str = TextDataManager.Change(str);
			e_SettingScript.SetToggleText(0, str);
			str = "MSG_STUDYABROAD_B_STANDARD";
			str = TextDataManager.Change(str);
			e_SettingScript.SetToggleText(1, str);
			str = "MSG_STUDYABROAD_B_ELITE";
			str = TextDataManager.Change(str);
			e_SettingScript.SetToggleText(2, str);

			str = "MSG_STUDYABROAD_T_USETICKET";
			str = TextDataManager.Change(str);
			e_SettingScript.SetTextBaseTitleText(0, str);
			str = "MSG_STUDYABROAD_T_TIMELIMIT";
			str = TextDataManager.Change(str);
			e_SettingScript.SetTextBaseTitleText(1, str);
			str = "MSG_STUDYABROAD_T_GETEXP";
			str = TextDataManager.Change(str);
			e_SettingScript.SetTextBaseTitleText(2, str);
		}

		//チュートリアルフラグチェック
		m_is_tutorialflag = false;
		m_tutorial_seq = TutorialSeq.INIT;
		TutorialCheck();

		Sound.Play(Sound.BGM.ID_001, true);

		// The master must be loaded before ProcInit, which reads entries 1 to 3 from it.
		if (AbroadTrainingDataManager.Count == 0)
		{
			AbroadTrainingDataManager.Instance.Load();
		}
	}

	/// <summary>
	/// Resets the training master when leaving and removes the shop-close callback so later shop
	/// closes elsewhere do not drive this scene's states.
	/// </summary>
	protected override void exit()
	{
		if (AbroadTrainingDataManager.IsExistInstance)
		{
			AbroadTrainingDataManager.Instance.Reset();
		}
		MenuCommon.Instance.SetItemShopCloseCallback(null);
		base.exit();
	}

	/// <summary>
	/// Resets the campaign adjustments and sets them again from whichever scheduled campaigns
	/// currently exist, so an ended campaign goes back to its neutral value.
	/// </summary>
	void BuidCampaignList()
	{

		m_AbroadTimeShort = 0;//研修時間短縮
		m_AbroadExpMultiplier = 1; //経験値倍率
		m_AbroadCampaignTicketNum = 0; //消費チケット枚数変化

		// キャンペーンリストをセットアップして表示
		if (e_CampaignTelopScroll != null)
		{
			e_CampaignTelopScroll.AllClear();
			e_CampaignTelopScroll.AddType(m_studyabroad_campaign_list);
			string msg = m_stadyabroad_comment_list[0];
			msg = TextDataManager.Change(msg);
			e_CampaignTelopScroll.AddString(msg);
			e_CampaignTelopScroll.startTelop(0);
		}

		// Each entry's constant gives a schedule ID; a null schedule means that campaign is not
		// active. Index 3 has no matching case, so the telop campaign changes no value. For
		// example, an active time campaign with target_value 30 stores 30 in m_AbroadTimeShort.
		for (int i = 0; i < m_studyabroad_campaign_list.Length; ++i)
		{
			int constant_data = GameConstantDataManager.Get(m_studyabroad_campaign_list[i]).intValue;
			CampaignSchedulesData campaign_data = CampaignSchedulesDataManager.GetSchduleData(constant_data);
			if (campaign_data == null)
			{
				continue;
			}
			MyCampaignType type = (MyCampaignType)i;

			switch (type)
			{
				case MyCampaignType.TIME_REDUCTION:
					m_AbroadTimeShort = campaign_data.target_value;
					break;
				case MyCampaignType.EXP_UP:
					m_AbroadExpMultiplier = campaign_data.target_value;
					break;
				case MyCampaignType.TICKET_CNT:
					m_AbroadCampaignTicketNum = campaign_data.target_value;
					break;
			}
		}
	}

	/// <summary>
	/// Used on the first status pass: it copies slot data and ticket stock already held by
	/// GameStateManager, then builds players exactly as the network callbacks do, without a
	/// request.
	/// </summary>
	private void SetAbroadTrainingMessage()
	{
		mUserAbroadData.Clear();
		mUserItemStock = 0;
		if (GameStateManager.mUserAbroads != null)
		{
			foreach (UserAbroad abroad in GameStateManager.mUserAbroads)
			{
				mUserAbroadData.Add(abroad);
			}
		}
		
		mUserItemStock = GameStateManager.mUserItemStock;

		m_is_getabroadtraining_end = false;
		//プレイヤー作成
		MakePlayerList();

		// Setting this after MakePlayerList lets ProcAbroadStatusWait proceed once the player
		// loads it queued have finished.
		m_is_message_getabroadtraining = true;
	}

	//--------------------------------------------------------
	//
	// メッセージ送依頼
	//
	//--------------------------------------------------------
	private void SendMessageGetAbroadTraining()
	{
		// The message flag is set as soon as the request is sent, so the waits rely on the end
		// flag, which only the callback sets through MakePlayerList.
		Core.NetworkMessage.MessageCallback handler = new Core.NetworkMessage.MessageCallback(CallbackMessageGetAbroadTraining);
		Network.MessageGetAbroadTraining message = new Network.MessageGetAbroadTraining(handler);
		message.Send();

		m_is_message_getabroadtraining = true;
		m_is_getabroadtraining_end = false;
	}

	//--------------------------------------------------------
	//
	// メッセージコールバック
	//
	//--------------------------------------------------------
	private bool CallbackMessageGetAbroadTraining(Core.NetworkMessage message)
	{
		// On success it replaces the slot list and recounts tickets from the item stacks; on
		// failure it returns false and leaves the end flag clear.
		Network.MessageGetAbroadTraining mes = (Network.MessageGetAbroadTraining)message;
		if (mes.IsSuccess == true)
		{
			mUserAbroadData.Clear();
			mUserItemStock = 0;
			if (mes.mUserAbroads != null)
			{
				foreach (UserAbroad abroad in mes.mUserAbroads)
				{
					mUserAbroadData.Add(abroad);
				}
			}
			if (mes.mUserItemStacks != null)
			{
				foreach (ItemStack item in mes.mUserItemStacks)
				{
					mUserItemStock += item.cnt;
				}
			}

			//プレイヤー作成
			MakePlayerList();
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rebuilds m_PlayerList so it holds one Player per training slot. Players already built for
	/// the same footballer are reused, and others are loaded by a coroutine whose callback adds the
	/// result and bumps m_PlayerMakeCnt.
	/// </summary>
	private void MakePlayerList()
	{
		TeamManager tm = TeamManager.mInstance;
		UserData my = GameStateManager.mUserData.mValue;//自分

		//ここでリスト保持クラスを作る
		List<Player> cpList = new List<Player>(m_PlayerList);
		// The old list is kept aside so matching players can be moved back without reloading; each
		// one matched is removed from the copy so it cannot be reused twice.
		m_PlayerList.Clear();
		m_PlayerMakeCnt = 0;
		m_PlayerMakeAdd = 0;

		//リストに乗せるクラスを作る
		foreach( UserAbroad abroad in mUserAbroadData)
		{
			bool is_complite = false;
			if( abroad != null)
			{
				//既にクラスに作成されていた場合は、そちらをリストにもどす
				Player player = null;
				for (int i = 0; i < cpList.Count; i++)
				{
					player = cpList[i];
					if (abroad.user_footballer_id == player.mNumberInTheClub)
					{
						is_complite = true;
						m_PlayerList.Add(player);
						cpList.Remove(player);
						break;
					}
				}

				if (is_complite)
				{
					continue;
				}

				OwnedFootballerData trainingFootballer = null;
				bool is_find = false;
				foreach (OwnedFootballerData footballer in GameStateManager.mOwnedFootballerData.mValue.Values)
				{
					if (abroad.user_footballer_id == footballer.id)
					{
						trainingFootballer = footballer;
						is_find = true;
						break;
					}
				}

				// A slot whose footballer is not in the owned data gets no player, so its slot
				// view is later only reset.
				if (!is_find)
				{
					continue;
				}

				//新しく作る
				m_PlayerMakeAdd++;
				// The add counter is raised before the coroutine starts, so the wait check holds
				// even if the load finishes at once. The counter advances even when the load
				// returns null, so a failed load does not stall the wait, and that slot simply
				// gets no player.
				StartCoroutine(tm.LoadPlayer(my,trainingFootballer, (Player _data) => {
					if (_data != null)
					{
						m_PlayerList.Add(_data);
					}
					m_PlayerMakeCnt++;
				}));
			}
		}

		// This marks that loads have been queued, not finished; the waits also compare the two
		// make counters.
		m_is_getabroadtraining_end = true;
	}

	/// <summary>
	/// Sends the start request with the footballer, the one-based slot and the training ID. The
	/// training and campaign master versions and the active campaign schedule IDs are sent too, and
	/// a mismatch reply routes to the master re-check.
	/// </summary>
	private void SendMessageUseAbroadTicket(int _userFootballerId, int _slotNo, int _trainingId)
	{
		m_is_message_useabroadticket = false;

		List<MasterVersion> mver_list = new List<MasterVersion>();
		mver_list.Add(new MasterVersion(AbroadTrainingDataManager.Instance.DatabaseName, AbroadTrainingDataManager.GetMasterVersion()));
		mver_list.Add(new MasterVersion(CampaignSchedulesDataManager.Instance.DatabaseName, CampaignSchedulesDataManager.GetMasterVersion()));

		Core.NetworkMessage.MessageCallback handler = new Core.NetworkMessage.MessageCallback(CallbackMessageUseAbroadTicket);
		Network.MessageUseAbroadTicket message = new Network.MessageUseAbroadTicket(handler,_userFootballerId,_slotNo,_trainingId,mver_list,CampaignSchedulesDataManager.GetAbroadCampaignScheduleIDs());
		message.Send();

	}
	//--------------------------------------------------------
	//
	// メッセージコールバック
	//
	//--------------------------------------------------------
	private bool CallbackMessageUseAbroadTicket(Core.NetworkMessage message)
	{
		// On success it stores the new slots and tickets, replaces the footballer data and reloads
		// team parameters before rebuilding players, so the rebuilt players reflect the server's
		// state.
		Network.MessageUseAbroadTicket mes = (Network.MessageUseAbroadTicket)message;
		if (mes.IsSuccess == true)
		{
			mUserAbroadData.Clear();
			mUserItemStock = 0;
			if (mes.mUserAbroads != null)
			{
				foreach (UserAbroad abroad in mes.mUserAbroads)
				{
					mUserAbroadData.Add(abroad);
				}
			}

			// セーブ
			if (SaveDataManager.Data.m_AbroadEndList == null)
			{
				SaveDataManager.Data.m_AbroadEndList = new List<DateTime>();
			}
			// The saved end-time list is rebuilt from scratch from every slot whose end time
			// parses; unparsable or null times are skipped.
			SaveDataManager.Data.m_AbroadEndList.Clear();
			foreach (UserAbroad abroad in mUserAbroadData)
			{
				string end_time_str = abroad.abroad_end_time;
				if (end_time_str != null)
				{
					DateTime end_time;
					if (DateTime.TryParse(end_time_str, out end_time))
					{
						SaveDataManager.Data.m_AbroadEndList.Add(GameStateManager.GetTimeZoneTypeTime(1, end_time));
					}
				}
			}

			if (mes.mUserItemStacks != null)
			{
				foreach (ItemStack item in mes.mUserItemStacks)
				{
					mUserItemStock += item.cnt;
				}
			}
			GameStateManager.OverwriteOwnedFootballerData(mes.mUserFootballer);

			TeamManager.mInstance.ReloadPlayerTeamParameter();

			m_is_getabroadtraining_end = false;
			//プレイヤー作成
			MakePlayerList();

			// Starting a training outside the tutorial also marks the guide as done, so the
			// tutorial does not start later.
			if (!m_is_tutorialflag)
			{
				if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("studying_abroad_guide_end"))
				{
					SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("studying_abroad_guide_end");
				}
			}

			m_is_message_useabroadticket = true;
			return true;
		}

		string msg = string.Empty;
		// Error replies: max level and trading return to the detail screen, a ticket shortage
		// opens the buy dialog with its own message, a master mismatch runs the re-check, and
		// training already in progress shows an error dialog first. Other codes return false with
		// m_state unchanged.
		switch ((Network.StatusCode)mes.Status)
		{
			case Network.StatusCode.USER_FOOTBALLER_NOT_FOUND://所持サッカー選手が見つからない
				break;
			case Network.StatusCode.CAMPAIGN_EXPIRED://キャンペーン期間期限切れ
				break;
			case Network.StatusCode.TRAINING_FOOTBALLER_MAX_LEVEL://最大レベルの選手
				{
					m_state = State.PLAYERDATA;
				}
				break;
			case Network.StatusCode.CANNOT_ABROAD_ON_TRADE://移籍中に留学スタート不可
				{
					m_state = State.PLAYERDATA;
				}
				break;
			case Network.StatusCode.NOT_ENOUGH_ABROAD_TICKET://留学チケット枚数不足
				{
					m_ticketDialogMsg = "MSG_MATCH_BEFORE_D_USE_ITEM_CHECK2";
					m_state = State.BUYTICKET;
					return true;
				}
			case Network.StatusCode.CANNOT_ABROAD_ON_ABROAD://留学中に留学スタート不可
				{
					msg = TextDataManager.Change("MSG_ERROR_121");
				}
				break;
			case Network.StatusCode.ABROAD_MASTER_NOT_MATCH://差替マスタ値が不一致
				{
					m_state = State.MASTER_CHECK;
					return true;
				}
			case Network.StatusCode.CANNOT_ABROAD_ON_DECK://デッキ登録中は留学不可
				break;
		}

		// The dialog's OK handler, not this callback, moves the screen back to the detail state.
		if (!string.IsNullOrEmpty(msg))
		{
			DialogManager.mInstance.CallAppliDialogBase(msg, BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
				m_state = State.PLAYERDATA;
			});
			return true;
		}
		return false;
	}



	//--------------------------------------------------------
	//
	// メッセージ送依頼
	//
	//--------------------------------------------------------
	private void SendMessageGetAbroadFootballer(int _slotNo)
	{
		// Asks for the finished result of one slot; the argument is the one-based slot number.
		Core.NetworkMessage.MessageCallback handler = new Core.NetworkMessage.MessageCallback(CallbackMessageGetAbroadFootballer);
		Network.MessageGetAbroadFootballer message = new Network.MessageGetAbroadFootballer(handler,_slotNo);
		message.Send();
	}

	//--------------------------------------------------------
	//
	// メッセージコールバック
	//
	//--------------------------------------------------------
	private bool CallbackMessageGetAbroadFootballer(Core.NetworkMessage message)
	{
		// On success it keeps the returned footballer for the report, refreshes slots and tickets,
		// and opens the result dialog while the state returns to ABROADSTATUS. Completing the
		// report later moves the state to ABROADSTATUS_BUILD.
		Network.MessageGetAbroadFootballer mes = (Network.MessageGetAbroadFootballer)message;
		if (mes.IsSuccess == true)
		{
			m_Result_OwnedFootballerData = mes.mUserFootballer;
			mUserAbroadData.Clear();
			mUserItemStock = 0;
			m_AbroadExpCampaignCoefficient = mes.mFootballerExpCampaignCoefficient;
			if (mes.mUserAbroads != null)
			{
				foreach (UserAbroad abroad in mes.mUserAbroads)
				{
					mUserAbroadData.Add(abroad);
				}
			}
			if (mes.mUserItemStacks != null)
			{
				foreach (ItemStack item in mes.mUserItemStacks)
				{
					mUserItemStock += item.cnt;
				}
			}

			m_is_getabroadtraining_end = false;
			//プレイヤー作成	
			MakePlayerList();

			//報酬ダイアログ
			dispAbroadResultDialog();

			m_state = State.ABROADSTATUS;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears both flags before sending so ProcMasterVersionCheck waits for this reply rather than
	/// for an earlier one.
	/// </summary>
	private void SendMessageMasterCheck()
	{
		m_is_master_check = false;
		m_is_master_setup = false;
		Network.MessageGetMaster message = new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.ABROAD]);
		message.Send();
	}
	/// <summary>
	/// A null or unsuccessful message leaves both flags false, so MASTER_CHECK_WAIT keeps waiting.
	/// A success without a version list sets only the check flag.
	/// </summary>
	private bool CallbackMessageMasterCheck(Core.NetworkMessage message)
	{
		bool is_success = false;
		if (message == null)
		{
			return is_success;
		}

		Network.MessageGetMaster mm = message as Network.MessageGetMaster;
		if (mm != null && mm.IsSuccess)
		{
			m_is_master_check = true;
			if (mm.VersionList != null)
			{
				GameTotalDataManager.mInstance.SetupAll(mm.VersionList);
				m_is_master_setup = true;
			}
			else
			{
				m_is_master_setup = false;
			}
			is_success = true;
		}
		return is_success;
	}

	/*----------------------------------------------------------------------------------*/
	/*  Click 系                                                                        */
	/*----------------------------------------------------------------------------------*/
	public void clickButtonEvent(Player _player)
	{
		// Called by the player list when a player is picked; ProcPlayerList reads the flag on the
		// next frame.
		m_PlayerData = _player;
		e_PlayerId = m_PlayerData.mNumberInTheClub;
		m_is_player_select = true;
	}


	public void ClickBackButton()
	{
		m_is_back = true;
	}

	public void ClickStartButton()
	{
		m_is_start = true;
		Sound.PlayDecideSE();
	}

	public void ClickHelpButton()
	{
		m_is_help = true;
	}

	/// <summary>
	/// The guard stops a second shop from opening while one is open; the close callback clears it
	/// and routes through itemShopClose to refetch tickets.
	/// </summary>
	public void ClickItemButton()
	{
		if (m_is_item)
		{
			return;
		}

		m_is_item = true;
		ItemManager.mInstance.ItemShop(ItemShopDialog.DrawType.ITEM, ABROAD_PASS_ID, (flg) => {
			itemShopClose();
			m_is_item = false;
		});
	}


	/*----------------------------------------------------------------------------------*/
	/*  ステータス制御                                                                  */
	/*----------------------------------------------------------------------------------*/
	public void Update()
	{
		// ABROADSTATUS_GET_WAIT and CHEAT_TOOL_CHECK_WAIT have no handler, so they stay until a
		// callback or dialog changes m_state.
		switch (m_state)
		{
			case State.INIT:
				ProcInit();
				break;
			case State.ABROADSTATUS_INIT:
				ProcAbroadStatusInit();
				break;
			case State.ABROADSTATUS_WAIT:
				ProcAbroadStatusWait();
				break;
			case State.ABROADSTATUS_BUILD:
				ProcAbroadStatusBuild();
				break;
			case State.ABROADSTATUS_BUILD2:
				ProcAbroadStatusBuild2();
				break;
			case State.ABROADSTATUS:
				ProcAbroadStatus();
				break;
			case State.ABROADSTATUS_GET_WAIT:
				break;
			case State.CHEAT_TOOL_CHECK:
				ProcCheatToolCheck();
				break;
			case State.CHEAT_TOOL_CHECK_WAIT:
				break;
			case State.MASTER_CHECK:
			case State.MASTER_CHECK_WAIT:
				ProcMasterVersionCheck();
				break;
			case State.ABROAD_DATASEND:
				ProcAbroadDataSend();
				break;
			case State.PLAYERDATA_INIT:
				ProcPlayerDataInit();
				break;
			case State.PLAYERDATA:
				ProcPlayerData();
				break;
			case State.BUYTICKET:
				ProcBuyAbroadTicket();
				break;
			case State.BUYTICKETAFTER:
				ProcBuyAbroadTicketAfter();
				break;
			case State.PLAYERLIST_INIT:
				ProcPlayerListInit();
				break;
			case State.PLAYERLIST:
				ProcPlayerList();
				break;
		}

		// Runs after the state handler so the tutorial sees the state chosen this frame.
		ProcTutorial();

		BackButtonManager.Instance.BackButtonProc(base.gameObject);
	}

	/// <summary>
	/// Hides every canvas, clears the course selection, reloads campaigns and maps course indexes
	/// to training IDs before the first status fetch.
	/// </summary>
	private void ProcInit()
	{
		m_ListObj.SetActive(false);
		m_DetailObj.SetActive(false);
		m_StudyObj.SetActive(false);

		m_AbroadRateSelect = 0;
		AbroadRateButtonUpdate();

		//リストにキャンペーンリストを追加
		BuidCampaignList();

		// Master entries 1, 2 and 3 fill course indexes 0, 1 and 2.
		for (int loopnum = 0; loopnum < 3; loopnum++)
		{
			var mdata = AbroadTrainingDataManager.Get(loopnum + 1);
			if (mdata != null)
			{
				m_abroadIdArray[loopnum] = mdata.id;
			}
		}

		m_state = State.ABROADSTATUS_INIT;
	}

	/// <summary>
	/// Resets the wait flags and counters before getting slot data, so the wait state cannot pass
	/// on values left from an earlier round.
	/// </summary>
	private void ProcAbroadStatusInit()
	{
		m_is_message_getabroadtraining = false;
		m_is_getabroadtraining_end = false;
		m_PlayerMakeCnt = m_PlayerMakeAdd = 0;

		if (!m_is_first_loop_end)
		{
			m_is_first_loop_end = true;
			//最初はトレーニング情報はすでに取得しているので、メッセージを送らない。
			SetAbroadTrainingMessage(); //押した後の帰り用に同じ処理で良い
		}
		else
		{
			//トレーニング情報取得
			SendMessageGetAbroadTraining();
		}

		m_StudyObj.SetActive(false);
		AbroadPlayerDataClear();

		m_state = State.ABROADSTATUS_WAIT;
	}

	/// <summary>
	/// Proceeds only once the data has arrived, all loads have been queued and every queued load
	/// has finished.
	/// </summary>
	private void ProcAbroadStatusWait()
	{
		if (!m_is_message_getabroadtraining)
		{
			return;
		}

		if (!m_is_getabroadtraining_end)
		{
			return;
		}

		if (m_PlayerMakeCnt < m_PlayerMakeAdd)
		{
			return;
		}

		m_state = State.ABROADSTATUS_BUILD;
	}

	/// <summary>
	/// Shows the loading circle one frame before the heavy rebuild in ABROADSTATUS_BUILD2, which
	/// hides it again.
	/// </summary>
	private void ProcAbroadStatusBuild()
	{
		GameStateManager.GetInstance().SetLoadingCircle(true);
		m_state = State.ABROADSTATUS_BUILD2;
	}

	/// <summary>
	/// Redraws every slot from mUserAbroadData: empty slots are reset, and occupied ones get their
	/// player, end time and course name. It also clears pending button flags so a tap made during
	/// loading is not acted on.
	/// </summary>
	private void ProcAbroadStatusBuild2()
	{
		m_ListObj.SetActive(false);
		m_DetailObj.SetActive(false);
		m_StudyObj.SetActive(true);

		MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);

		//各留学スロットのデータチェック
		for(int i=0; i<m_AbroadPlayerList.Count; i++)
		{
			UserAbroad usd_aboad = null; //ユーザースロットデータ

			// Server slot numbers start at 1, so view index i matches abroad_slot i + 1.
			foreach (UserAbroad abroad in mUserAbroadData)
			{
				if (i + 1 == abroad.abroad_slot)
				{
					usd_aboad = abroad;
					break;
				}
			}


			if (usd_aboad == null)
			{
				//この場合はデータ初期化するだけでよい
				StudyAbroadPlayerData data = m_AbroadPlayerList[i];
				data.PlayerDataReset();
				data.SlotSetup(i);
			}
			else
			{
				// For example, abroad_slot 2 fills view index 1; indexes outside the slot count
				// are ignored by the range check below.
				int target_slot = usd_aboad.abroad_slot - 1;
				int user_footballerid = usd_aboad.user_footballer_id;
				int training_id = usd_aboad.abroad_training_id;

				Player find_player = null;

				foreach (Player player in m_PlayerList)
				{
					if (user_footballerid == player.mNumberInTheClub)
					{
						find_player = player;
						break;
					}
				}

				DateTime end_time;
				// If the end time does not parse, end_time keeps DateTime's default value.
				DateTime.TryParse(usd_aboad.abroad_end_time, out end_time);

				//タイプ
				string type_str = string.Empty;
				// Finds the course whose training ID matches the slot's, to get its display name;
				// no match leaves the name empty.
				for(int abroad_check_loop = 0; abroad_check_loop < (int)(AbroadType.NUM); abroad_check_loop++)
				{
					if( m_abroadIdArray[abroad_check_loop] == training_id)
					{
						type_str = abroadTypeToString((AbroadType)abroad_check_loop);
					}
				}

				if (target_slot >= 0 && target_slot < m_AbroadSlotNum)
				{
					StudyAbroadPlayerData plyaerdata = m_AbroadPlayerList[target_slot];
					if (plyaerdata != null && find_player != null)
					{
						// The course type comes from the training ID minus one, so training ID 2
						// becomes STANDARD; a slot whose player failed to load is left as reset.
						plyaerdata.PlayerDataInit(find_player, end_time, (AbroadType)(training_id-1), type_str);
					}
				}
			}
		}

		m_is_back = false;
		m_is_start = false;
		m_is_help = false;
		m_is_item = false;
		m_is_rate = false;

		GameStateManager.GetInstance().SetLoadingCircle(false);
		m_state = State.ABROADSTATUS;
	}

	/// <summary>
	/// Polls each slot's buttons; the first slot pressed wins. Settings opens the detail screen
	/// with no player chosen, and Result requests that slot's reward.
	/// </summary>
	private void ProcAbroadStatus()
	{
		for(int i=0;i<m_AbroadPlayerList.Count; i++)
		{
			StudyAbroadPlayerData player = m_AbroadPlayerList[i];

			if( player.GetSettingButton() )
			{
				m_SelectSlot = i;
				e_PlayerId = 0;
				m_state = State.PLAYERDATA_INIT;
				break;
			}
			else if( player.GetResultButton() )
			{
				m_SelectSlot = i;
				SendMessageGetAbroadFootballer(m_SelectSlot + 1);

				ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);

				m_state = State.ABROADSTATUS_GET_WAIT;
				break;
			}
		}
		//ここでいったんオーバーレイを全部出す
		if (m_state != State.ABROADSTATUS && m_state != State.ABROADSTATUS_GET_WAIT)
		{
			// Leaving the status screen disables every slot view; the result path stays on this
			// screen, so its views stay active.
			for (int i = 0; i < m_AbroadPlayerList.Count; i++)
			{
				StudyAbroadPlayerData player = m_AbroadPlayerList[i];
				player.SetDisable();
			}
		}
	}

	/// <summary>
	/// Shows the reward panels, then a level-up report. The report compares the footballer's
	/// current owned data with the result data, so the overwrite happens only in the report's
	/// completion handler; overwriting earlier would make the before and after values equal.
	/// </summary>
	private void dispAbroadResultDialog()
	{
		//プレイヤーデータ取得
		StudyAbroadPlayerData player = m_AbroadPlayerList[m_SelectSlot];
		Player playerdata = player.GetPlayerParams();

		int afterLv = 0;
		int afterExp = 0;
		int afterLvExp = 0;

		//ユーザ所持選手情報反映
		afterLv = m_Result_OwnedFootballerData.level;
		afterExp = (int)m_Result_OwnedFootballerData.experience;
		afterLvExp = m_Result_OwnedFootballerData.level_experience;

		//報酬ダイアログ
		string title_message = TextDataManager.Change(("MSG_PERSONALTRAINING_T_RESULT"));
		string next_message = StringUtility.Format( TextDataManager.Change(("MSG_STUDYABROAD_T_CAMEBACK")));

		// The slot's course type indexes m_abroadIdArray to get the training master used for the
		// experience figure.
		AbroadTrainingData mtData = AbroadTrainingDataManager.Get(m_abroadIdArray[(int)(player.AbroadType)]);

		//獲得経験値キャンペーン適用
		int exp = mtData.footballer_exp * m_AbroadExpCampaignCoefficient;
		bool is_exp_camp_show = (m_AbroadExpCampaignCoefficient > 1) ? true : false;

		List<TrainingResultCommonWindow.PanelParam> panel_param_list = new List<TrainingResultCommonWindow.PanelParam>();
		panel_param_list.Add(
			new TrainingResultCommonWindow.PanelParam(
				TextDataManager.Change(("MSG_STUDYABROAD_T_COURSE")),
				StringUtility.Format((TextDataManager.Change(("MSG_STUDYABROAD_T_COURSENAME"))), abroadTypeToString(player.AbroadType)),
				TrainingResultCommonWindow.PanelInfoType.NORMAL,
				false
			)
		);
		panel_param_list.Add(
			new TrainingResultCommonWindow.PanelParam(
				TextDataManager.Change(("MSG_STUDYABROAD_T_RATE")),
				StringUtility.Format((TextDataManager.Change(("MSG_STUDYABROAD_T_RATENUM"))), m_AbroadExpCampaignCoefficient),
				TrainingResultCommonWindow.PanelInfoType.NORMAL,
				is_exp_camp_show
			)
		);
		panel_param_list.Add(
			new TrainingResultCommonWindow.PanelParam(
				TextDataManager.Change(("MSG_COMMON_T_GETEXP")),
				StringUtility.Format((TextDataManager.Change(("MSG_COMMON_T_GETEXP_NUM"))), exp),
				TrainingResultCommonWindow.PanelInfoType.NORMAL,
				false
			)
		);

		DialogManager.mInstance.CallTrainingResultDialog(
			title_message,	// ダイアログタイトル
			next_message,	// 下部メッセージ
			panel_param_list,	// パネル情報
			(Dialog dialog, int result) => {
				string msg = TextDataManager.Change(("MSG_STUDYABROAD_T_LEVELUP"));
				LevelUpReportList report = new LevelUpReportList();
				// メインの選手
				Dictionary<long, OwnedFootballerData> dic = GameStateManager.mOwnedFootballerData.mValue;
				foreach (OwnedFootballerData ofd in dic.Values)
				{
					if (playerdata.mNumberInTheClub == ofd.id)
					{
						LevelUpReportData reportData = LevelUpReportData.CreateFootballerLevelUp(msg, ofd.footballer_id, ofd.commonData.name, ofd.level, afterLv, (int)ofd.experience, afterExp, ofd.level_experience, afterLvExp);
						report.Add(reportData);
						break;
					}
				}

				report.SetTitle(TextDataManager.Change("MSG_STUDYABROAD_T_RESULT_TITLE"));
				report.StartReport(
					() => {

						// Clears the slot view, applies the new footballer data and reloads team
						// parameters, then rebuilds the status screen from the refreshed slot
						// list.
						clearAbroadStudySlot(m_SelectSlot);
						//ユーザ所持選手情報反映
						GameStateManager.OverwriteOwnedFootballerData(m_Result_OwnedFootballerData);
						TeamManager.mInstance.ReloadPlayerTeamParameter();

						m_state = State.ABROADSTATUS_BUILD;
					}
				);
			}
			);

		// Clears pending button flags so taps made before the dialog opened are not acted on
		// afterwards.
		m_is_back = false;
		m_is_start = false;
		m_is_help = false;
		m_is_item = false;
		m_is_rate = false;
	}

	private void clearAbroadStudySlot(int slot_ofs)
	{
		StudyAbroadPlayerData player = m_AbroadPlayerList[slot_ofs];
		player.PlayerDataReset();
	}

	/// <summary>
	/// A detected tool parks the scene in CHEAT_TOOL_CHECK_WAIT, which has no handler. Otherwise
	/// the start request is sent in the next state.
	/// </summary>
	private void ProcCheatToolCheck()
	{
		bool isToolCheckError = CheatToolCheck.mInstance.UpdateCheat();
		if(isToolCheckError == true)
		{
			m_state = State.CHEAT_TOOL_CHECK_WAIT;
			m_is_start = false;
		}
		else
		{
			m_state = State.ABROAD_DATASEND;
			
		}
	}

	/// <summary>
	/// On the first frame it sends the master request and waits. After a successful reply, an empty
	/// version list retries the start request directly. A completed setup instead shows a dialog
	/// that returns to the title if downloaded asset masters changed, or restarts this screen from
	/// INIT otherwise.
	/// </summary>
	private void ProcMasterVersionCheck()
	{
		if (m_state == State.MASTER_CHECK)
		{
			SendMessageMasterCheck();
			m_state = State.MASTER_CHECK_WAIT;
		}
		else if (m_is_master_check)
		{
			if (!m_is_master_setup)
			{
				//マスターデータ差替があるが対象がない場合もあり
				m_is_abroadstart_send = false;
				m_state = State.ABROAD_DATASEND;
			}
			else if (GameTotalDataManager.mInstance.IsSetupSuccess())
			{
				m_is_master_setup = false;
				if (GameTotalDataManager.mInstance.mIsDlAstMaster)
				{
					DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_VER_UP_02"), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
						if (result == 0)
						{
							//タイトルに戻る
							GameStateManager.GotoTitle();
						}
					});
					// END halts the state handlers while the dialog is open; only its OK button
					// moves on.
					m_state = State.END;
				}
				else
				{
					DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_MASTER_CHECK_ABROAD"), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
						if (result == 0)
						{
							//初期画面に戻る
							m_state = State.INIT;
						}
					});
					m_state = State.END;
				}
			}
		}
	}

	/// <summary>
	/// Sends the start request once, then waits for a successful reply, for the rebuilt list to be
	/// queued and for all player loads. Error replies in the callback move m_state away from here
	/// themselves.
	/// </summary>
	private void ProcAbroadDataSend()
	{
		if (!m_is_abroadstart_send)
		{
			//ユーザIDとスロットを設定して留学に送り出す
			//クラブの選手IDではない
			int user_footballer_id = (int)(m_PlayerData.mNumberInTheClub);
			int slot = m_SelectSlot + 1;

			// The selected course index maps to its training ID, for example index 1 (standard) to
			// the ID read from master entry 2.
			int training_id = m_abroadIdArray[m_AbroadRateSelect];
			
			SendMessageUseAbroadTicket(user_footballer_id, slot, training_id);
			m_is_abroadstart_send = true;
		}

		if (!m_is_message_useabroadticket)
		{
			return;
		}

		if (!m_is_getabroadtraining_end)
		{
			return;
		}

		if (m_PlayerMakeCnt < m_PlayerMakeAdd)
		{
			return;
		}


		m_state = State.ABROADSTATUS_BUILD;
		e_PlayerId = 0;
	}

	/// <summary>
	/// Opens the detail screen. With a chosen player it enables the course toggles and preselects
	/// trial, or standard during the tutorial. With no player it shows the empty view, locks Start
	/// and turns the toggles off.
	/// </summary>
	private void ProcPlayerDataInit()
	{
		m_ListObj.SetActive(false);
		m_DetailObj.SetActive(true);
		m_StudyObj.SetActive(false);

		MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);

		m_AbroadTicketNum = 0;
		m_AbroadGetExp = 0;
		m_AbroadTime = 0;
		// e_PlayerId is zero after a slot's Settings button and positive after clickButtonEvent
		// picks a player.
		if (e_PlayerId > 0)
		{
			//セットした選手の情報をデータに書き込む
			e_DataScript.SetPlayerParams(m_PlayerData);

			//設定パネル内容作成
			m_AbroadRateSelect = 0;
			//下の描画前にトグル更新する 
			if (!m_is_tutorialflag)
			{
				//チュートリアル中はスタンダードから！
				m_AbroadRateSelect = 1;
			}
			e_SettingScript.SwitchToggleButton(true);
			e_SettingScript.UpdateToggleStatus(m_AbroadRateSelect);
			AbroadDataTextUpdate();

			LockStartButton(false);
		}
		else
		{
			e_DataScript.SetNoPlayer();

			LockStartButton(true);
		}

		AbroadRateButtonUpdate();

		m_is_back = false;
		m_is_start = false;
		m_is_help = false;
		m_is_item = false;
		m_is_rate = false;

		ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
		m_state = State.PLAYERDATA;
	}

	/// <summary>
	/// Handles one action per frame in priority order: start, help, select player, profile, course
	/// change, back. A toggle change seen this frame is applied through m_is_rate on a later frame
	/// if another action took priority.
	/// </summary>
	private void ProcPlayerData()
	{
		int selectesylaVoggle = e_SettingScript.GetSelectToggle();

		if ( selectesylaVoggle != m_AbroadRateSelect)
		{
			m_is_rate = true;
		}
		if (m_is_start)
		{
			if(e_PlayerId > 0)
			{
				// Too few tickets skips the confirmation and goes straight to the buy dialog.
				if (m_AbroadTicketNum > mUserItemStock )
				{
					m_state = State.BUYTICKET;
				}
				else
				{
					//本当に宜しいでしょうかダイアログ
					string msg_txt = string.Empty;

					//選択した時間
					var time_span = TimeSpan.FromMinutes(m_AbroadTime);
					string remaining_time = RemainingTime.GetString(RemainingTime.RemainingType.ALWAYS, time_span, null, null, null);

					// Shown as tickets left after starting; for example, 5 held and 2 needed shows
					// 3. The trial message shows only the duration.
					int remain_num = mUserItemStock - m_AbroadTicketNum;

					switch (m_AbroadRateSelect)
					{
						case 0:
							msg_txt = StringUtility.Format((TextDataManager.Change("MSG_STUDYABROAD_D_TRIAL")), remaining_time);
							break;
						case 1:

							msg_txt = StringUtility.Format((TextDataManager.Change("MSG_STUDYABROAD_D_STANDARD")), remaining_time, mUserItemStock, remain_num);
							break;
						case 2:
							msg_txt = StringUtility.Format((TextDataManager.Change("MSG_STUDYABROAD_D_ELITE")), remaining_time, mUserItemStock, remain_num);
							break;
					}

					// Only Yes (result 1) goes on, through the cheat-tool check and then the start
					// request; No leaves the screen as it is.
					GameObject dialog_obj = DialogManager.mInstance.CallAppliDialogBase(msg_txt, BaseDialog.ButtonType.YesNo, (Dialog dialog, int result) => {
						if (result == 1)
						{
							m_is_abroadstart_send = false;
							m_state = State.CHEAT_TOOL_CHECK;
							TutorialManager.GetInstance().EndButton();
						}
						else
						{
							//NGならキャンセル
						}
					});

					//チュートリアル中はTapここからダイアログを出す
					if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("studying_abroad_guide_end"))
					{
						//解除
						TutorialManager.GetInstance().EndButton();
						// While the guide is not finished, the tutorial focus is released and the
						// dialog itself shows the tap hint.
						BaseDialog d = dialog_obj.GetComponent<BaseDialog>();
						d.SetTapHere(true);
					}
				}
			}
			m_is_start = false;
		}
		else if (m_is_help)
		{
			m_is_help = false;
		}
		else if (e_DataScript.GetSelectButton())
		{
			// The loading circle stays until ProcPlayerListInit finds the team set up.
			GameStateManager.GetInstance().SetLoadingCircle(true);

			m_state = State.PLAYERLIST_INIT;
		}
		else if (e_DataScript.GetProfileButton())
		{
			if (e_PlayerId > 0)
			{
				//プロフィールウインドウ起動
				ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();

				if (profileWindow != null)
				{
					profileWindow.gameObject.SetActive(true);
					profileWindow.Init(m_PlayerData, (Player _player) =>
					{
						ProfileWindow.DeleteProfileWindow(profileWindow);
					}, ProfileWindow.Type.DEFAULT);
				}
			}

		}
		else if (m_is_rate)
		{
			AbroadRateButtonUpdate();
			m_is_rate = false;
		}
		else if (m_is_back)
		{
			e_PlayerId = 0;
			m_state = State.ABROADSTATUS_INIT;
		}

		// Any change of state this frame disables the detail view.
		if (m_state != State.PLAYERDATA)
		{
			e_DataScript.SetDisable();
		}
	}

	/// <summary>
	/// Opens the ticket shortage dialog. Yes opens the ticket shop, and closing the shop goes
	/// through itemShopClose to refetch. The state returns to PLAYERDATA at once, without waiting
	/// for the dialog.
	/// </summary>
	private void ProcBuyAbroadTicket()
	{
		//このメッセージだけチケットの場合は分岐する
		string item_name = string.Empty;
		ItemData idata = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(ABROAD_PASS_ID);
		if (idata != null)
		{
			item_name = idata.name;
		}

		string msg_txt = "MSG_STUDYABROAD_D_NOITEM";
		// The override key from a server shortage reply is used once and cleared, so a later local
		// shortage check shows the default message.
		if (m_ticketDialogMsg != null && m_ticketDialogMsg.Length > 0)
		{
			msg_txt = m_ticketDialogMsg;
			msg_txt = TextDataManager.Change((msg_txt));
			msg_txt = StringUtility.Format(msg_txt, item_name);
			m_ticketDialogMsg = string.Empty;
		}
		else
		{
			msg_txt = TextDataManager.Change((msg_txt));
			msg_txt = StringUtility.Format(msg_txt, item_name);
		}

		DialogManager.mInstance.CallAppliDialogBase(msg_txt, BaseDialog.ButtonType.YesNoClose, (Dialog dialog, int result) => {
			if (result == 1)
			{
				ItemManager.mInstance.ItemShop(ItemShopDialog.DrawType.ITEM, ABROAD_PASS_ID, (flg) => {
					itemShopClose();
				});
			}
			else
			{
				//NGならキャンセル
			}
		});

		m_state = State.PLAYERDATA;
	}

	/// <summary>
	/// Refetches slots and ticket stock after the shop closes. itemShopClose clears the message
	/// flag, so the first frame here sends the request, and the send sets the flag again so later
	/// frames only wait.
	/// </summary>
	private void ProcBuyAbroadTicketAfter()
	{
		if (!m_is_message_getabroadtraining)
		{
			m_is_getabroadtraining_end = false;
			m_PlayerMakeCnt = m_PlayerMakeAdd = 0;
			//トレーニング情報取得
			SendMessageGetAbroadTraining();
		}

		if (!m_is_message_getabroadtraining)
		{
			return;
		}

		if (!m_is_getabroadtraining_end)
		{
			return;
		}

		if (m_PlayerMakeCnt < m_PlayerMakeAdd)
		{
			return;
		}

		AbroadDataTextUpdate();

		// Returns to whichever screen the shop was opened from, as recorded by itemShopClose.
		if (m_is_open_item_shop_in_abroadstatus)
		{
			m_state = State.ABROADSTATUS;
		}
		else
		{
			m_state = State.PLAYERDATA;
		}
	}

	/// <summary>
	/// Waits for the team to finish setting up before showing the player list, so the list is built
	/// from complete data.
	/// </summary>
	private void ProcPlayerListInit()
	{
		if (!TeamManager.mInstance.mPlayerTeam.mTeamSetUp)
		{
			//初期化終わってないので帰る
			return;
		}
		m_ListObj.SetActive(true);
		m_DetailObj.SetActive(false);
		m_StudyObj.SetActive(false);

		MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);

		m_is_back = false;
		m_is_player_select = false;

		e_PlayerList.DispInit();

		GameStateManager.GetInstance().SetLoadingCircle(false);

		m_state = State.PLAYERLIST;
	}

	/// <summary>
	/// Picking a player or pressing back both return to the detail screen; back keeps the previous
	/// e_PlayerId.
	/// </summary>
	private void ProcPlayerList()
	{
		if (m_is_player_select)
		{
			if (e_PlayerId > 0)
			{
				m_state = State.PLAYERDATA_INIT;
			}
		}
		else if (m_is_back)
		{
			m_state = State.PLAYERDATA_INIT;
		}

		if (m_state != State.PLAYERLIST)
		{
			e_PlayerList.SetDisable();
		}
	}

	/// <summary>
	/// Resets every slot view before the status data arrives, so slots from an earlier pass do not
	/// show during loading.
	/// </summary>
	private void AbroadPlayerDataClear()
	{
		for(int i=0; i<m_AbroadPlayerList.Count; i++)
		{
			StudyAbroadPlayerData playerData = m_AbroadPlayerList[i];
			playerData.PlayerDataReset();
		}
	}

	private void AbroadDataTextUpdate()
	{
		string text = string.Empty;

		//トレーニングチケット
		if (e_SettingScript != null)
		{
			int itemnum = mUserItemStock;
			// A negative stock is shown as 0.
			if (itemnum <= 0)
			{
				itemnum = 0;
			}


			text = "MSG_STUDYABROAD_T_TICKETS";
			text = StringUtility.Format(TextDataManager.Change(text), itemnum);
			e_SettingScript.SetTextBaseNumText(3, text);
		}


		if (0 <= m_AbroadRateSelect && m_AbroadRateSelect < (int)AbroadType.NUM)
		{
			var mdate = AbroadTrainingDataManager.Get(m_abroadIdArray[m_AbroadRateSelect]);
			m_AbroadTicketNum = mdate.ticket_cnt;
			m_AbroadGetExp = mdate.footballer_exp;
			m_AbroadTime = mdate.time;
			bool is_campaign_ticket = false;
			bool is_campaign_time = false;
			bool is_campaign_exp = false;
			bool is_lack_ticket = false;


			// For example, a 180-minute course with a 30-minute campaign takes 150 minutes; a
			// reduction larger than the duration clamps to 0 below.
			if (m_AbroadTimeShort > 0)
			{
				m_AbroadTime -= m_AbroadTimeShort; //時間短縮
				is_campaign_time = true;
			}

			if (m_AbroadTime <= 0)
			{
				m_AbroadTime = 0;
			}

			//経験値
			if (m_AbroadExpMultiplier > 1)
			{
				// For example, 100 experience with multiplier 2 becomes 200; a multiplier of 1
				// leaves it unchanged.
				m_AbroadGetExp = m_AbroadGetExp * m_AbroadExpMultiplier; //多いほうに掛ける
				is_campaign_exp = true;
			}

			if (m_AbroadCampaignTicketNum > 0)
			{
				// The campaign ticket cost replaces the master cost only for the one training ID
				// named by the constant; other courses keep their own cost.
				int target_data = GameConstantDataManager.Get("ABROAD_CAMPAIGN_TARGET_TRAINING_ID").intValue;
				if (mdate.id == target_data)
				{
					m_AbroadTicketNum = m_AbroadCampaignTicketNum;
					is_campaign_ticket = true;
				}
			}

			text = "MSG_STUDYABROAD_T_NEEDUSETICKET_NUM";
			text = TextDataManager.Change(text);
			text = StringUtility.Format(text, m_AbroadTicketNum);
			// The cost is drawn white when the stock covers it and red otherwise, and the red case
			// also flags the shortage to the exp window.
			if (m_AbroadTicketNum <= mUserItemStock)
			{
				text = "<color=#ffffffff>" + text + "</color>";
			}
			else
			{
				text = "<color=#ff0000ff>" + text + "</color>";
				is_lack_ticket = true;
			}
			e_SettingScript.SetTextBaseNumText(0, text);

			//時間
			if (m_AbroadTime > 0)
			{
				var time_span = TimeSpan.FromMinutes(m_AbroadTime);
				text = RemainingTime.GetString(RemainingTime.RemainingType.ALWAYS, time_span, null, null, null);
			}
			e_SettingScript.SetTextBaseNumText(1, text);

			text = "MSG_COMMON_T_GETEXP_NUM";
			text = TextDataManager.Change(text);
			text = StringUtility.Format(text, m_AbroadGetExp);
			e_SettingScript.SetTextBaseNumText(2, text);


			if (e_ExpWindow != null)
			{
				e_ExpWindow.SetParam(e_PlayerId, m_AbroadGetExp, m_AbroadTicketNum, m_AbroadTime,
					m_AbroadExpMultiplier, is_lack_ticket, is_campaign_ticket, is_campaign_time, is_campaign_exp);
			}
		}
		else
		{
			// With no course selected (index -1), the three value lines show a placeholder and the
			// exp window is reset.
			text = "MSG_COMMON_T_GAMEPOINT4";
			text = TextDataManager.Change(text);
			e_SettingScript.SetTextBaseNumText(0, text);
			e_SettingScript.SetTextBaseNumText(1, text);
			e_SettingScript.SetTextBaseNumText(2, text);

			e_ExpWindow.ResetParam();
		}
	}

	/// <summary>
	/// With no player, it forces the toggles off and the course to -1, which makes
	/// AbroadDataTextUpdate show placeholders. With a player, it recomputes only when the toggle
	/// differs from the stored course.
	/// </summary>
	private void AbroadRateButtonUpdate()
	{
		if (e_PlayerId == 0)
		{
			e_SettingScript.UpdateToggleStatus(-1);
			e_SettingScript.SwitchToggleButton(false);
			m_AbroadRateSelect = -1;
			AbroadDataTextUpdate();
		}
		else
		{
			int nowtoggle = e_SettingScript.GetSelectToggle();

			if ( nowtoggle != m_AbroadRateSelect)
			{
				m_AbroadRateSelect = nowtoggle;
				AbroadDataTextUpdate();
			}
		}
	}

	/// <summary>
	/// Returns the localized course name, or an empty string for NUM, INVALID or any other value.
	/// </summary>
	private string abroadTypeToString(AbroadType type)
	{
		switch (type)
		{
			case AbroadType.TRIAL:
				return TextDataManager.Change("MSG_STUDYABROAD_T_TRIAL");
			case AbroadType.STANDARD:
				return TextDataManager.Change("MSG_STUDYABROAD_T_STANDARD");
			case AbroadType.ELITE:
				return TextDataManager.Change("MSG_STUDYABROAD_T_ELITE");
			default:
				return string.Empty;
		}
	}

	private void LockStartButton(bool flag)
	{
		if (e_LockStartButton != null)
		{
			if (flag == false)
			{
				e_LockStartButton.mLocked = false;
			}
			else
			{
				e_LockStartButton.mLocked = true;
			}
		}
	}

	/// <summary>
	/// Records whether the shop was opened from the status screen, then forces a refetch of ticket
	/// stock through BUYTICKETAFTER.
	/// </summary>
	private void itemShopClose()
	{
		//便利機能ショップクローズ
		m_is_open_item_shop_in_abroadstatus = (m_state == State.ABROADSTATUS) ? true : false;

		m_is_message_getabroadtraining = false;
		m_state = State.BUYTICKETAFTER;
	}


	/// <summary>
	/// The tutorial runs only when the guide flag is unset and the player list reports at least one
	/// player it can use; with none, the tutorial is skipped for this visit without saving the
	/// flag.
	/// </summary>
	void TutorialCheck()
	{
		m_is_tutorialflag = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("studying_abroad_guide_end");

		if (!m_is_tutorialflag)
		{
			//ガイドセーブが入っていない時にクラブ選手情報を見て、問題ないか調べる。	
			int cnt = e_PlayerList.CheckPlayerList();

			//育てられる選手がいないので終了！
			if (cnt == 0)
			{
				m_is_tutorialflag = true;
				m_tutorial_seq = TutorialSeq.END;
				return;
			}
			else
			{
				//開始！
				m_tutorial_seq = TutorialSeq.START;
			}
		}
		else
		{
			//終わり
			m_tutorial_seq = TutorialSeq.END;
		}

	}
	/// <summary>
	/// Advances the guide by watching m_state: each step shows an assistant dialog, highlights a
	/// button through TutorialManager, then waits for the state it leads to. Steps that wait on
	/// dialogs park in MSG_WAIT until the dialog's handler moves on.
	/// </summary>
	void ProcTutorial()
	{
		if (m_is_tutorialflag)
		{
			return;
		}


		switch (m_tutorial_seq)
		{
			case TutorialSeq.INIT:
				break;
			case TutorialSeq.START:
				if (m_state == State.ABROADSTATUS)
				{
					// The guide uses slot 0. If that slot is locked or already holds a player, the
					// guide is marked done and skipped.
					StudyAbroadPlayerData player = m_AbroadPlayerList[0];
					if (player.IsSlotStatusLock())
					{
						//ロック中は行わない。
						SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("studying_abroad_guide_end");
						m_is_tutorialflag = true;
						m_tutorial_seq = TutorialSeq.ABROAD_END;
						break;
					}
					else if (player.IsPlayer())
					{
						//研修中は行わない。
						SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("studying_abroad_guide_end");
						m_is_tutorialflag = true;
						m_tutorial_seq = TutorialSeq.ABROAD_END;
						break;
					}

					// Only the first two assistant messages are joined into pages for the opening
					// dialog.
					int num = 2;
					string[] msg = new string[num];
					for (int i = 0; i < num; i++)
					{
						msg[i] = GameStateManager.GetAssistantMessage(tutorial_secretary_msg[i]);
					}

					string txt = GameCommonManager.StringPageConcat(msg);

					DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change(("MSG_TOP_S_ADVICE")), txt, (Dialog dialog, int result) => {

						TutorialManager tutorialManager = TutorialManager.GetInstance();
						if (tutorialManager != null)
						{
							StudyAbroadPlayerData slot_player = m_AbroadPlayerList[0];
							GameObject go = slot_player.e_SettingButton.gameObject;
							tutorialManager.SetButton(go);
							tutorialTapButton(TutorialTapCursor.STUDY_ABROAD);
							m_tutorial_seq = TutorialSeq.SLOT_SELECT;
						}
					}, false);
					m_tutorial_seq = TutorialSeq.MSG_WAIT;
				}
				break;
			case TutorialSeq.MSG_WAIT:
				break;
			case TutorialSeq.SLOT_SELECT:
				// Leaving the status screen means slot 0's Settings button was pressed, so the
				// highlight is released.
				if (m_state != State.ABROADSTATUS)
				{
					//ステートが違っていたらボタンフォーカス解除してDATA待ち!
					TutorialManager tutorialManager = TutorialManager.GetInstance();
					if (tutorialManager != null)
					{
						tutorialManager.EndButton();
					}
					m_tutorial_seq = TutorialSeq.PLAYERDATA_SELECT;
				}
				break;
			case TutorialSeq.PLAYERDATA_SELECT:
				if (m_state == State.PLAYERDATA)
				{
					string txt = "MSG_TUTORIAL_S_SECRETARY76003";
					txt = GameStateManager.GetAssistantMessage(txt);

					DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change(("MSG_TOP_S_ADVICE")), txt, (Dialog dialog, int result) =>
					{
						TutorialManager tutorialManager = TutorialManager.GetInstance();

						if (tutorialManager != null)
						{
							//プレイヤー情報オブジェクトを探して点滅
							GameObject go = this.transform.Find("CanvasDetailNEW2/PlayerDetail/PlayerWindow").gameObject;
							tutorialManager.SetButton(go);
							tutorialTapButton(TutorialTapCursor.SELECT_PLAYER);
						}
					}, false);
					m_tutorial_seq = TutorialSeq.PLAYERDATA_PLAYER_SEL;
				}
				break;

			case TutorialSeq.PLAYERDATA_PLAYER_SEL:
				if (m_state != State.PLAYERDATA)
				{
					//一度、プレイヤーリスト選択に、遷移したら、これ以降来ない
					//ステートが違っていたらボタンフォーカス解除してDATA待ち!
					TutorialManager tutorialManager = TutorialManager.GetInstance();
					if (tutorialManager != null)
					{
						tutorialManager.EndButton();
					}
					m_tutorial_seq = TutorialSeq.PLAYERLIST;
				}
				break;
			case TutorialSeq.PLAYERLIST:
				if ( m_state == State.PLAYERLIST)
				{
					string txt = "MSG_TUTORIAL_S_SECRETARY76010";
					txt = GameStateManager.GetAssistantMessage(txt);

					DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change(("MSG_TOP_S_ADVICE")), txt, (Dialog dialog, int result) => {
						//戻るだけボタンを無効
						MenuCommon.Instance.SetBackButtonEnable(false,true);
						MenuCommon.Instance.SetHeaderCoinChatButtonEnable(false, true);

					}, false);
					m_tutorial_seq = TutorialSeq.PLAYERLIST_SELECT;
				}
				break;
			case TutorialSeq.PLAYERLIST_SELECT:
				if ( m_state != State.PLAYERLIST)
				{
					// 戻るボタンを有効に
					MenuCommon.Instance.SetBackButtonEnable(true,false);
					MenuCommon.Instance.SetHeaderCoinChatButtonEnable(true,false);
					m_tutorial_seq = TutorialSeq.PLAYERDATA_SEL_TRIAL;
				}
				break;
			case TutorialSeq.PLAYERDATA_SEL_TRIAL:
				if (m_state == State.PLAYERDATA)
				{
					//一度、選手選択をこなしているので戻る
					string txt = "MSG_TUTORIAL_S_SECRETARY76002";
					txt = GameStateManager.GetAssistantMessage(txt);

					DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change(("MSG_TOP_S_ADVICE")), txt, (Dialog dialog, int result) => {
						TutorialManager tutorialManager = TutorialManager.GetInstance();

						if (tutorialManager != null)
						{
							//トレーニングタイプの選択
							GameObject go = this.transform.Find("CanvasDetailNEW2/TrainingSetting/Toggle1").gameObject;
							tutorialManager.SetButton(go);
							tutorialTapButton(TutorialTapCursor.SELECT_TRIAL);
						}
					}, false);
					m_tutorial_seq = TutorialSeq.PLAYERDATA_TRIAL_WAIT;
				}
				break;
			case TutorialSeq.PLAYERDATA_TRIAL_WAIT:
				// Waits until the user switches to trial, which is index 0, and the toggle change
				// has been applied; the tutorial opened the detail screen on standard.
				if (m_AbroadRateSelect == 0 && m_is_rate == false)
				{
					TutorialManager tutorialManager = TutorialManager.GetInstance();
					if (tutorialManager != null)
					{
						tutorialManager.EndButton();
					}

					// Keeps the trial toggle highlighted for two seconds of unscaled time before
					// the start step.
					TimeSpan wait_time = new TimeSpan(0, 0, 2);
					m_tutorial_time_cnt = (float)wait_time.TotalSeconds;

					GameObject go = this.transform.Find("CanvasDetailNEW2/TrainingSetting/Toggle1").gameObject;
					tutorialManager.SetButton(go);

					m_tutorial_seq = TutorialSeq.PLAYERDATA_START;
				}
				break;

			case TutorialSeq.PLAYERDATA_START:
				// Unscaled delta time keeps the countdown running even when the time scale is
				// changed.
				m_tutorial_time_cnt -= Time.unscaledDeltaTime;
				if (m_tutorial_time_cnt < 0.0f)
				{
					TutorialManager tutorialManager = TutorialManager.GetInstance();
					if (tutorialManager != null)
					{
						tutorialManager.EndButton();
					}

					string txt = "MSG_TUTORIAL_S_SECRETARY76020";
					txt = GameStateManager.GetAssistantMessage(txt);


					DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change(("MSG_TOP_S_ADVICE")), txt, (Dialog dialog, int result) => {
						TutorialManager tm = TutorialManager.GetInstance();

						if (tm != null)
						{
							//練習開始を点滅させる
							GameObject go = this.transform.Find("CanvasDetailNEW2/ButtonStart").gameObject;
							tm.SetButton(go);
							tutorialTapButton(TutorialTapCursor.START_STUDY_ABROAD);
						}
					}, false);
					m_tutorial_seq = TutorialSeq.PLAYERDATA_START_WAIT;
				}
				break;

			case TutorialSeq.PLAYERDATA_START_WAIT:
				//スタート経由で、状態が変わるのを待つ
				if (m_state != State.PLAYERDATA)
				{
					//ステートが違っていたらボタンフォーカス解除
					TutorialManager tutorialManager = TutorialManager.GetInstance();
					if (tutorialManager != null)
					{
						tutorialManager.EndButton();
					}
					m_tutorial_seq = TutorialSeq.ABROAD_START;
				}
				break;

			case TutorialSeq.ABROAD_START:
				// After the start request rebuilds the status screen, the final message is shown;
				// closing it ends the tutorial.
				if (m_state == State.ABROADSTATUS)
				{
					string txt = "MSG_TUTORIAL_S_SECRETARY76030";
					txt = GameStateManager.GetAssistantMessage(txt);

					DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change(("MSG_TOP_S_ADVICE")), txt, (Dialog dialog, int result) => {
						m_tutorial_seq = TutorialSeq.ABROAD_END;
					}, false);
					m_tutorial_seq = TutorialSeq.MSG_WAIT;
				}
				break;
			// Ending here only stops the sequence; the saved guide flag is set by the successful
			// start callback or by the slot 0 skip.
			case TutorialSeq.ABROAD_END:
				m_is_tutorialflag = true;
				m_tutorial_seq = TutorialSeq.END;
				break;
			case TutorialSeq.END:
				break;
		}
	}

	/// <summary>
	/// Shows the tap cursor for a step by cloning its prefab through TutorialManager; a missing
	/// prefab shows nothing.
	/// </summary>
	void tutorialTapButton(TutorialTapCursor type)
	{
		TutorialManager tutorialManager = TutorialManager.GetInstance();
		if (tutorialManager != null)
		{
			int type_num = (int)type;
			if (e_TapCursor[type_num] != null)
			{
				UnityEngine.GameObject go = tutorialManager.CloneObject(e_TapCursor[type_num]);
				go.SetActive(true);
			}
		}
	}
}
