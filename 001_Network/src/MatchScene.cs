/*
 * Drives the screen shown before a match starts and after it ends, for career, cup, guild and
 * friendly modes. init picks the menu type from whether a TheGame object exists, maps the game
 * mode to m_type, fills MatchSceneData for both sides and lays out the panels through settingMenu.
 * A start press moves m_readyState into a per-frame state machine in Update that checks cost and
 * deadline and may fetch helpers over the network. It then creates the TheGame object and opposing
 * team and switches to the formation scene. After a match, the GoTo methods show award dialogs,
 * tear down match objects and return to the calling mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using GameDataEnum;
using Network;

[System.Serializable]
public class MatchScene : SceneBaseInMenuCommon
{
	/// <summary>
	/// Lists the shared header parts to show for each match type. settingMenu indexes it by
	/// (int)m_type, so the rows follow the Type enum order, one row per value below NUM. For
	/// example GUILD is the eighth row and the only one with guild ranking texts and guild emblems,
	/// while FRIENDLY_MATCH and FREE show only emblems and names.
	/// </summary>
	private readonly static CommonObj[][] COMMON_OBJECT_TBL =
	{
		new CommonObj[]{ 				// CAREER_OFFICIAL
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT,
			CommonObj.SCORE_PLAYER, 
			CommonObj.SCORE_OPPONENT
		},
		new CommonObj[]{				// CAREER_RAID
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT,
			CommonObj.TIME
		},
		new CommonObj[]{				// CAREER_FRIEND
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT
		},
		new CommonObj[]{				// FRIENDLY_MATCH
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT
		},
		new CommonObj[]{				// FREE
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT
		},
		new CommonObj[]{				// CUP
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT,
			CommonObj.SCORE_PLAYER, 
			CommonObj.SCORE_OPPONENT,
			CommonObj.TIME
		},
		new CommonObj[]{				// CUP_WORLD
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT,
			CommonObj.SCORE_PLAYER, 
			CommonObj.SCORE_OPPONENT,
			CommonObj.TIME
		},
		new CommonObj[]{				// GUILD
			CommonObj.GUILD_RANKING_TEXT_PLAYER, 
			CommonObj.GUILD_RANKING_TEXT_OPPONENT,
			CommonObj.EMBLEM_PLAYER, 
			CommonObj.EMBLEM_OPPONENT,
			CommonObj.GUILD_EMBLEM_PLAYER,
			CommonObj.GUILD_EMBLEM_OPPONENT,
			CommonObj.NAME_PLAYER,
			CommonObj.NAME_OPPONENT,
			CommonObj.SCORE_PLAYER, 
			CommonObj.SCORE_OPPONENT,
			CommonObj.TIME
		}
	};
	/// <summary>
	/// Slot indices into e_MatchObjectParts, whose length is MATCH_OBJ_MAX. The three start-button
	/// slots are all hidden in init before one is chosen as m_buttonObj, and settingMatchText
	/// addresses the four info slots by their literal values 3 to 6.
	/// </summary>
	private static int						MATCH_OBJ_START_BTN_PENNANT = 0;
	private static int						MATCH_OBJ_START_BTN_COST = 1;
	private static int						MATCH_OBJ_START_BTN = 2;
	private static int						MATCH_OBJ_INFO_WINS_PLAYER = 3;
	private static int						MATCH_OBJ_INFO_WIN_PLAYER_CENTER = 4;
	private static int						MATCH_OBJ_INFO_WIN_OPPONENT = 5;
	private static int						MATCH_OBJ_INFO_WIN_OPPONENT_CENTER = 6;
	private static int						MATCH_OBJ_LV_BONUS = 7;
	private static int						MATCH_OBJ_CHANGE_OPPONENT = 8;
	private static int						MATCH_OBJ_MAX = 9;
	
	private static string m_remainingTimeEndSoonMsgEvent;
	private static string m_remainingTimeEndSoonMsgRaid;
	private static string m_remainingTimeEndSoonMsgCup;
	private static string m_remainingTimeEndSoonMsgGuildCup;
	private static string m_remainingTimeZeroMsg;
	
	// チュートリアル用リーグID
	private static int JUNIOR_1_LEAGUE_ID = 1;
	private static int SENIOR_1_LEAGUE_ID = 2;
	private static int EXCELLENCE_1_LEAGUE_ID = 7;
	private static int ARGENTINA_1_LEAGUE_ID = 16;
	// チュートリアルでキャリアモードを抜けて他のモードにするリーグID最大値
	private static int TUTORIAL_LEAGUE_ID_MAX = 16;

    /// <summary>
    /// Before while no TheGame object exists when init runs (pre-match layout), Result when one
    /// does (post-match layout).
    /// </summary>
    private MenuType						m_menuType;
    /// <summary>
    /// Match type derived from GameStateManager in init; it selects table rows, titles, cost
    /// display, deadline checks and opponent setup throughout the class.
    /// </summary>
    private Type                            m_type;
	public GameObject						eCommons;
	public GameObject						eMatch;
	public GameObject						eResult;
	public GameObject						eStats;
	public GameObject						eTheGame;
	public TitleBar							m_TitleBar;
	public CommonObject						m_CommonObject;
	public GameObject[]						e_CommonObjectParts = new GameObject[(int)CommonObj.NUM];
	public MatchObject						m_MatchObject = new MatchObject();
	public GameObject[]						e_MatchObjectParts = new GameObject[MATCH_OBJ_MAX];
	/// <summary>
	/// The start button picked by the setupMatchingInfo method for the current mode; tutorial
	/// masking enables or copies this object.
	/// </summary>
	private GameObject						m_buttonObj = null;
	/// <summary>
	/// Current step of the start sequence run in Update; GoToFormationScene only enters it when the
	/// value is IDLE or below.
	/// </summary>
	private ReadyState						m_readyState = ReadyState.IDLE;
	/// <summary>
	/// Match points the start button consumes; friendly matches force it to 0, and guild matches
	/// check guild points instead of this value.
	/// </summary>
	private int								m_matchPointCost = 0;
	/// <summary>
	/// Whether this match type shows and enforces a deadline, as decided by isRemainingTimeExist in
	/// settingMenu.
	/// </summary>
	private bool 							m_isRemainingTimeExist = false;
	/// <summary>
	/// Ten-minute threshold: having this much time or less left before the deadline makes
	/// CHECK_REMAINING_TIME ask for confirmation instead of going straight on.
	/// </summary>
	private TimeSpan						m_needTime = new TimeSpan(0, 10, 0);
	/// <summary>
	/// Time left until the deadline, refreshed every frame from the RemainingTime component on the
	/// time text.
	/// </summary>
	private TimeSpan						m_remainingTime = new TimeSpan();
	public GameObject 						e_TutorialCursorUp = null;
	private GameObject						m_TutorialCursorUp = null;
	public GameObject 						e_TutorialCursorLo = null;
	private GameObject						m_TutorialCursorLo = null;
	/// <summary>
	/// Tutorial step; FIRST_MSG and MASK_ONLY are the only values at which GoToFormationScene
	/// accepts a press.
	/// </summary>
	private TutorialStep					m_tutorialStep = TutorialStep.FIRST_MSG;
	/// <summary>
	/// Seconds left before updateTutorial advances a timed step; the dialog callbacks reset it to
	/// zero, so the next step fires on the first frame after the dialog closes.
	/// </summary>
	private float							m_tutorialWait = 0.0f;
	/// <summary>
	/// True while a secretary dialog is open; updateTutorial does nothing until the dialog callback
	/// clears it.
	/// </summary>
	private bool							m_isSecretaryMsg = false;
	/// <summary>
	/// Index into the message list of callTutorialSecretaryDialog2070; levelUpProc and
	/// callDropItems set it back to 0.
	/// </summary>
	private int								m_tutorialMsgIndex = -1;
	/// <summary>
	/// Set by OnEnable when the start button should be highlighted; updateTutorial consumes it once
	/// in the MASK_ONLY step by calling maskSetting.
	/// </summary>
	private bool							m_isMakeSetting = false;
	public GameObject						e_TutorialNextFocus;
	public GameObject						e_TutorialNextTap;
	public ResultWindowManager				e_ResultWindowManager;
	
	public enum MenuType
	{
		Before,
		Result,
	}

	/// <summary>
	/// Match types; their numeric values double as row indices into COMMON_OBJECT_TBL.
	/// </summary>
	public enum Type
	{
		CAREER_OFFICIAL = 0,
		CAREER_RAID,
		CAREER_FRIEND,
		FRIENDLY_MATCH,
		FREE,
		CUP,
		CUP_WORLD,
		GUILD,
		
		NUM,
	}
	
	/// <summary>
	/// Indices into e_CommonObjectParts, whose length is NUM.
	/// </summary>
	private enum CommonObj
	{
		RANKING_TEXT_PLAYER = 0,
		RANKING_TEXT_OPPONENT,
		GUILD_RANKING_TEXT_PLAYER,
		GUILD_RANKING_TEXT_OPPONENT,
		EMBLEM_PLAYER,
		EMBLEM_OPPONENT,
		GUILD_EMBLEM_PLAYER,
		GUILD_EMBLEM_OPPONENT,
		NAME_PLAYER,
		NAME_OPPONENT,
		SCORE_PLAYER,
		SCORE_OPPONENT,
		TIME,
		
		NUM,
	}
	
	/// <summary>
	/// States of the start sequence driven by Update. WAIT_DIALOG, WAIT_NETWORK_MESSAGE,
	/// TRY_USE_ITEM_WAIT and END_OF_SCENE do nothing per frame; the waiting states move on only
	/// when a dialog, item or network callback assigns a new state.
	/// </summary>
	private enum ReadyState
	{
		IDLE, //無しの状態
		CHECK_COST, //確認コストの状態
		CHECK_REMAINING_TIME, //確認
		ALREADY_PAST, //過ぎた
		END_SOON, //もうすぐ終わる
		SUCCESS, //成功
		TRY_USE_ITEM, // アイテム使用確認へ
		TRY_USE_ITEM_WAIT, // アイテム使用確認待ち
		FAILED, //失敗
		GO_TO_NEXT, //次へ行く
		END_OF_SCENE, // 終了中
		GO_BACK, // 戻る
		WAIT_DIALOG, // ダイアログの応答待ち
		WAIT_NETWORK_MESSAGE, // メッセージの応答待ち
		
		NUM,
		INVALID = -1,
	}
	
	/// <summary>
	/// Tutorial steps of the first pre-match visit, advanced by dialog callbacks and updateTutorial
	/// in the order HEADER_COST, START_BUTTON, CONSUMPTION_COST, FINAL_MSG, MASK_ONLY, then back to
	/// FIRST_MSG.
	/// </summary>
	private enum TutorialStep
	{
		FIRST_MSG,
		HEADER_COST,
		START_BUTTON,
		CONSUMPTION_COST,
		FINAL_MSG,
		MASK_ONLY,
	}
	
	// Use this for initialization
	void Awake()
	{
		// Registers this object under SceneChanger.SceneName.MATCH so scene changes can reach it,
		// then deactivates it through ActivateScene.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.MATCH, this);
		ActivateScene(false, false);
	}

	void OnEnable() {
		// Only the pre-match layout runs the tutorial checks; the result layout goes straight to
		// setBgm. The branches are tested in order, so the first one whose flags match decides the
		// outcome.
		if (m_menuType == MenuType.Before) {
			bool isTutorialFirstClear	= SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_1");
			bool isTutorialSecondClear	= SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_2");
			bool isJunior1Drop			= SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_LEAGUE_1_BONUS_GET");
			bool isExcellence1End		= SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
			bool isTutorialLeagueChange = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_1_END");

			// 東京予選前
			if (isTutorialFirstClear == false) {
				// Before the first tutorial team save, the secretary sequence starts from
				// HEADER_COST and the method returns without starting BGM.
				callTutorialSecretaryDialog(TutorialStep.HEADER_COST);
				return;
			}

			// 東京予選後ドロップ発生前
			else if ((isTutorialFirstClear == true) && (isJunior1Drop == false)) {
				// After the first save but before the league bonus flag is set, the start button
				// is highlighted on the next updateTutorial frame; unlike the other branches this
				// one falls through to setBgm.
				m_tutorialStep = TutorialStep.MASK_ONLY;
				m_isSecretaryMsg = false;
				m_isMakeSetting = true;
			}

			/**
			 * チュートリアルで南米予選に移行する前に色々する
			 */
			else if(
				(isExcellence1End == true) && (isTutorialLeagueChange == false) && (m_type == MatchScene.Type.CUP)
			) {
				// A tutorial cup after the excellence area ends but before the first tutorial cup
				// match ends gets the same button highlight and returns before setBgm.
				m_tutorialStep = TutorialStep.MASK_ONLY;
				m_isSecretaryMsg = false;
				m_isMakeSetting = true;
				return;
			}

			
			// 東京予選後
			else if((isTutorialFirstClear == true && isTutorialSecondClear == false)
					|| (isTutorialSecondClear == true && isJunior1Drop == false)
					|| (m_type == MatchScene.Type.CUP && isTutorialLeagueChange == false) )
			{
				// Remaining tutorial windows, including any CUP visit before the first tutorial
				// cup match ends, highlight the button and return without starting BGM.
				m_tutorialStep = TutorialStep.MASK_ONLY;
				m_isMakeSetting = true;
				m_isSecretaryMsg = false;
				return;
			}
		}

		setBgm();
	}

	private void setBgm() {
		// Official and friend career matches share one track, raids use another, and every other
		// type, including cup, guild and friendly, falls to the default track.
		switch (m_type) {
		case Type.CAREER_OFFICIAL:
			Sound.Play(Sound.BGM.ID_005, true);
			break;
		case Type.CAREER_FRIEND:
			Sound.Play(Sound.BGM.ID_005, true);
			break;
		case Type.CAREER_RAID:
			Sound.Play(Sound.BGM.ID_007, true);
			break;
		default:
			Sound.Play(Sound.BGM.ID_006, true);
			break;
		}
	}

	/// <summary>
	/// Opens a secretary dialog for a tutorial step and records the step only when the dialog
	/// closes, which is what lets updateTutorial advance to the following step.
	/// </summary>
	private void callTutorialSecretaryDialog(TutorialStep step) {
		bool endButton = true;
		string messageID = null;
		
		// Blocks updateTutorial until the dialog callback clears the flag.
		m_isSecretaryMsg = true;
		
		switch (step) {
		case TutorialStep.HEADER_COST:
			messageID = "MSG_TUTORIAL_S_SECRETARY00060";
			// Highlights the game-cost icon in the shared header for this message.
			MenuCommon.Instance.SetHeaderTutorialParts(MenuCommon.HeaderTutorialParts.FOCUS_GAME_COST, true, false);
			break;
		case TutorialStep.CONSUMPTION_COST:
			messageID = "MSG_TUTORIAL_S_SECRETARY00061";
			// Disables the real start button and masks around e_TutorialNextFocus, showing its
			// masked copy, so the match cannot be started while this message is up.
			m_buttonObj.GetComponent<Button>().enabled = false;
			TutorialManager.mInstance.SetMask(e_TutorialNextFocus);
			GameObject obj = TutorialManager.mInstance.SetMaskObject(e_TutorialNextFocus);
			obj.SetActive(true);
			break;
		case TutorialStep.START_BUTTON:
			messageID = "MSG_TUTORIAL_S_SECRETARY00062";
			break;
		default:
			return;
		}
		
		DialogManager.mInstance.CallSecretaryDialog(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameStateManager.GetAssistantMessage(messageID),
			delegate(Dialog dialog, int result)
			{
				// Zeroing the wait and storing the step here makes updateTutorial act on the first
				// frame after the dialog closes.
				m_tutorialWait = 0.0f;
				m_tutorialStep = step;
				m_isSecretaryMsg = false;
			},
			endButton
		);
	}
	/// <summary>
	/// Last message of the sequence; closing it sets MASK_ONLY and calls maskSetting at once, so
	/// the start button becomes tappable without waiting a frame.
	/// </summary>
	private void callTutorialSecretaryDialogFinalMsg() {
		
		m_isSecretaryMsg = true;
		
		DialogManager.mInstance.CallSecretaryDialog(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY00063"),
			delegate(Dialog dialog, int result)
			{
				m_tutorialStep = TutorialStep.MASK_ONLY;
				maskSetting();
				m_isSecretaryMsg = false;
			},
			true
		);
	}
	/// <summary>
	/// Builds the tutorial overlay for the current step. MASK_ONLY re-enables the real button,
	/// registers an enabled copy with TutorialManager and shows a clone of the tap hint object.
	/// </summary>
	private void maskSetting() {
		
		switch (m_tutorialStep) {
		case TutorialStep.HEADER_COST:
			GameObject obj = MenuCommon.Instance.gameObject;
			GameObject headerGameCostIconObj = obj.transform.FindChild("Canvas/Header/Front_Top/Game_Icon").gameObject;
			GameObject headerTrainCostIconObj = obj.transform.FindChild("Canvas/Header/Front_Top/Training_Icon").gameObject;
			TutorialManager.GetInstance().SetMask(headerGameCostIconObj, headerTrainCostIconObj, new Vector2(1, 1), true);
			TutorialManager.GetInstance().SetMask(-363, 290, 300,  50);
			m_TutorialCursorUp = TutorialManager.GetInstance().SetMaskObject(e_TutorialCursorUp);
			m_TutorialCursorUp.SetActive(true);
			break;
		case TutorialStep.CONSUMPTION_COST:
			// Shows a copy of the start button that cannot be pressed, plus a clone of the lower
			// cursor.
			GameObject cloneObj = TutorialManager.GetInstance().SetButton(m_buttonObj, false);
			cloneObj.GetComponent<Button>().enabled = false;
			m_TutorialCursorLo = TutorialManager.GetInstance().CloneObject(e_TutorialCursorLo, false);
			m_TutorialCursorLo.SetActive(true);
			break;
		case TutorialStep.MASK_ONLY:
			
			m_buttonObj.GetComponent<Button>().enabled = true;
			GameObject eneabledObj = TutorialManager.GetInstance().SetButton(m_buttonObj, true);
			eneabledObj.GetComponent<Button>().enabled = true;
			GameObject obj2 = TutorialManager.mInstance.CloneObject(e_TutorialNextTap, true);
			obj2.SetActive(true);
			break;
		default:
			return;
		}
	}
	
	/// <summary>
	/// Per-frame tutorial driver, called only in the pre-match layout. Timed steps count
	/// m_tutorialWait down by Time.deltaTime and, because callbacks zero it, trigger on the first
	/// frame after their dialog closes: HEADER_COST opens the START_BUTTON message, START_BUTTON
	/// opens CONSUMPTION_COST, and CONSUMPTION_COST opens the final message.
	/// </summary>
	private void updateTutorial() {

		if (m_isSecretaryMsg) {
			return;
		}
		
		switch (m_tutorialStep) {
		case TutorialStep.HEADER_COST:
			m_tutorialWait -= Time.deltaTime;
			if (m_tutorialWait <= 0.0f) {
				// Ends any mask and button overlay set through TutorialManager before the next
				// message opens.
				matchSceneTutorialMaskClose();
				callTutorialSecretaryDialog(TutorialStep.START_BUTTON);
			}
			break;
		case TutorialStep.CONSUMPTION_COST:
			m_tutorialWait -= Time.deltaTime;
			if (m_tutorialWait <= 0.0f) {
				// FINAL_MSG has no case below, so the tutorial idles there until the final
				// dialog's callback sets MASK_ONLY.
				m_tutorialStep = TutorialStep.FINAL_MSG;
				matchSceneTutorialMaskClose();
				callTutorialSecretaryDialogFinalMsg();
			}
			break;
		case TutorialStep.START_BUTTON:
			m_tutorialWait -= Time.deltaTime;
			
			if (m_tutorialWait <= 0.0f) {
				callTutorialSecretaryDialog(TutorialStep.CONSUMPTION_COST);
			}
			break;
		case TutorialStep.MASK_ONLY:
			// Applies the button highlight once when OnEnable asked for it; after the final
			// message the flag is false because maskSetting already ran from that dialog's
			// callback.
			if (m_isMakeSetting == true) {
				m_isMakeSetting = false;
				maskSetting();
			}
			// Returns to FIRST_MSG, which updateTutorial ignores and GoToFormationScene accepts.
			m_tutorialStep = TutorialStep.FIRST_MSG;
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Ends TutorialManager's mask and button overlay only where each is set, so it can be called
	/// when no tutorial overlay exists, as exit and CHECK_COST do.
	/// </summary>
	private void matchSceneTutorialMaskClose() {
		if (TutorialManager.GetInstance ().IsSetMask ()) {
			TutorialManager.GetInstance ().EndMask ();
		}
		
		if (TutorialManager.GetInstance ().IsSetButton ()) {
			TutorialManager.GetInstance ().EndButton ();
		}
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	/// <summary>
	/// Rebuilds the whole screen from current game state; changeOpponent calls it again after a
	/// guild opponent change. The start-button slots are hidden first because the setupMatchingInfo
	/// method for the mode reactivates only the one it picks.
	/// </summary>
	protected override void init()
	{
		base.init();
		e_TutorialCursorUp.SetActive(false);
		e_TutorialCursorLo.SetActive(false);

		// A TheGame object in the scene, such as the one GO_TO_NEXT creates, selects the result
		// layout; without one the pre-match layout is used.
		if(FindObjectOfType<TheGame>() == null)
		{
			m_menuType = MenuType.Before;
			MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
		}
		else
		{
			m_menuType = MenuType.Result;
			MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.NORETURN_NOFOOTER);
		}
		e_MatchObjectParts[MATCH_OBJ_START_BTN].SetActive(false);
		e_MatchObjectParts[MATCH_OBJ_START_BTN_COST].SetActive(false);
		e_MatchObjectParts[MATCH_OBJ_START_BTN_PENNANT].SetActive(false);
		// Top mode leaves m_type and MatchSceneData untouched, so the layout below uses whatever
		// values they already held.
		switch (GameStateManager.mGameMode)
		{
		case GameStateManager.GameMode.Top:
			break;
		case GameStateManager.GameMode.Career:
			switch (GameStateManager.mIsCareerMatchType)
			{
			case GameStateManager.CareerMatchType.Official:
				m_type = Type.CAREER_OFFICIAL;
				break;
			case GameStateManager.CareerMatchType.Friend:
				m_type = Type.CAREER_FRIEND;
				break;
			case GameStateManager.CareerMatchType.Raid:
				m_type = Type.CAREER_RAID;
				break;
			}
			setupMatchingInfoCareer();
			break;
		case GameStateManager.GameMode.Cup:
			// CUP is the fallback; only a GLOBAL cup grade switches the type to CUP_WORLD.
			m_type = Type.CUP;
			switch (GameStateManager.mCupGrade)
			{
			case CupScheduleData.WorldCupType.IN_COUNTRY:
			case CupScheduleData.WorldCupType.CONTINENT:
				m_type = Type.CUP;
				break;
			case CupScheduleData.WorldCupType.GLOBAL:
				m_type = Type.CUP_WORLD;
				break;
			}
			setupMatchingInfoCup();
			break;
		case GameStateManager.GameMode.Guild:
			m_type = Type.GUILD;
			setupMatchingInfoGuild();
			break;
		case GameStateManager.GameMode.FriendlyMatch:
			switch (GameStateManager.mIsFriendlyMatchType)
			{
			case GameStateManager.FriendlyMatchType.Friend:
				m_type = Type.FRIENDLY_MATCH;
				break;
			case GameStateManager.FriendlyMatchType.Free:
				m_type = Type.FREE;
				break;
			}
			setupMatchingInfoFriendly();
			break;
		default:
			break;
		}
		// All three panels are hidden here, and settingMenu reopens eMatch or eResult according to
		// the menu type.
		eMatch.SetActive(false);
		eResult.SetActive(false);
		eStats.SetActive(false);
		settingMenu();
		// Resets the start sequence so a rebuilt screen accepts a new start press.
		m_readyState = ReadyState.IDLE;
		// Routes the shared header's return button to the same per-mode exit as OnButtonClickBack.
		MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickBack);
	}
	
	protected override void exit()
	{
		base.exit();
		matchSceneTutorialMaskClose();
	}
	
	/// <summary>
	/// Fills MatchSceneData for a career match: cost from the current league's data, the player's
	/// standing from CareerDataManager, and the opponent's figures from the league ranking row
	/// whose club name equals the opponent's team name. If no row matches, the opponent's result
	/// fields are not written.
	/// </summary>
	private void setupMatchingInfoCareer()
	{
		m_buttonObj = e_MatchObjectParts[MATCH_OBJ_START_BTN_COST];
		m_buttonObj.transform.Find("BtnText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_BEFORE_B_PREPARE");
		m_buttonObj.SetActive(true);
		if (CareerDataManager.Instance != null)
		{
			CareerLeaguesData leagueData = CareerLeaguesDataManager.Get(CareerDataManager.Instance.GetLeagueId());
			if (leagueData != null)
			{
				m_matchPointCost = leagueData.match_point_cost;
			}
		}
		
		setupUserData(MatchSceneData.GetInstance().m_PlayerMatchData, GameStateManager.mUserData.mValue);
		if (CareerDataManager.Instance != null && CareerDataManager.Instance.mUserCareerLeagueResult != null)
		{
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.SetMatchResult(CareerDataManager.Instance.mUserCareerLeagueResult);
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Point = CareerDataManager.Instance.GetMyPoint();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_AdvantagePoint = CareerDataManager.Instance.GetMyGoalDiff();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Rank = CareerDataManager.Instance.GetMyRanking();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Win = CareerDataManager.Instance.GetMyWin();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Lose = CareerDataManager.Instance.GetMyLose();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Draw = CareerDataManager.Instance.GetMyDraw();
		}
		if (CareerDataManager.Instance != null && CareerDataManager.Instance.mOpponentData != null)
		{
			setupUserData(MatchSceneData.GetInstance().m_OpponentMatchData, CareerDataManager.Instance.mOpponentData.user);
			if (CareerDataManager.Instance.mLeagueRanking != null)
			{
				List<LeagueRanking> localRankingList = new List<LeagueRanking>(CareerDataManager.Instance.mLeagueRanking);
				if (localRankingList != null)
				{
					for (int i = 0; i < localRankingList.Count; ++i)
					{
						LeagueRanking ranking = localRankingList[i];
						if (ranking.club_name == MatchSceneData.GetInstance().m_OpponentMatchData.m_UserData.m_TeamName)
						{
							MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Point = ranking.point;
							MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_AdvantagePoint = ranking.goal_diff;
							MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Rank = ranking.ranking;
							MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Win = ranking.win;
							MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Lose = ranking.lose;
							MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Draw = ranking.draw;
							// The first matching club name wins, so with duplicate club names the
							// earlier ranking row is used.
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Cup version: cost and both sides' standings come from the current CupData; without a current
	/// cup only the player's user data is filled.
	/// </summary>
	private void setupMatchingInfoCup()
	{
		m_buttonObj = e_MatchObjectParts[MATCH_OBJ_START_BTN_COST];
		m_buttonObj.transform.Find("BtnText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_BEFORE_B_PREPARE");
		m_buttonObj.SetActive(true);
		CupData cup = GameStateManager.mCurrentCupData;
		if (cup != null)
		{
			m_matchPointCost = cup.GetMatchPointCost();
		}
		
		setupUserData(MatchSceneData.GetInstance().m_PlayerMatchData, GameStateManager.mUserData.mValue);
		if (cup != null)
		{
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Point = cup.GetPoint();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_AdvantagePoint = cup.GetGoalDifference();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Rank = cup.GetRanking();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Win = cup.GetWin();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Lose = cup.GetLose();
			MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Draw = cup.GetDraw();
		}
		if (cup != null)
		{
			setupUserData(MatchSceneData.GetInstance().m_OpponentMatchData, cup.mOpponentData.user);
			MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Point = cup.GetOpponentPoint();
			MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_AdvantagePoint = cup.GetOpponentGoalDifference();
			MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Rank = cup.GetOpponentRanking();
			MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Win = cup.GetOpponentWin();
			MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Lose = cup.GetOpponentLose();
			MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Draw = cup.GetOpponentDraw();
		}
	}
	
	/// <summary>
	/// Guild version: uses the pennant start button, and a null guild ranking becomes 0, which
	/// setupCommons shows as placeholder text instead of a rank.
	/// </summary>
	private void setupMatchingInfoGuild()
	{
		m_buttonObj = e_MatchObjectParts[MATCH_OBJ_START_BTN_PENNANT];
		m_buttonObj.transform.Find("BtnText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_BEFORE_B_PREPARE");
		m_buttonObj.SetActive(true);
		
		setupUserData(MatchSceneData.GetInstance().m_PlayerMatchData, GameStateManager.mUserData.mValue);
		MatchSceneData.GetInstance().m_PlayerMatchData.m_Result.m_Rank = UnionCupDataManager.mGuildRanking ?? 0;
		if (UnionCupDataManager.mOpponent != null)
		{
			setupUserData(MatchSceneData.GetInstance().m_OpponentMatchData, UnionCupDataManager.mOpponent.other_user.GetConvertUserData());
			MatchSceneData.GetInstance().m_OpponentMatchData.m_Result.m_Rank = UnionCupDataManager.mOpponentGuildRanking ?? 0;
		}
	}
	
	/// <summary>
	/// Friendly matches cost nothing; the opponent's display data comes from
	/// m_FriendlyMatchOpponentData in MatchSceneData.
	/// </summary>
	private void setupMatchingInfoFriendly()
	{
		m_matchPointCost = 0;
		m_buttonObj = e_MatchObjectParts[MATCH_OBJ_START_BTN];
		m_buttonObj.transform.Find("BtnText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_BEFORE_B_PREPARE");
		m_buttonObj.SetActive(true);
		
		setupUserData(MatchSceneData.GetInstance().m_PlayerMatchData, GameStateManager.mUserData.mValue);
		setupUserData(MatchSceneData.GetInstance().m_OpponentMatchData, MatchSceneData.GetInstance().m_FriendlyMatchOpponentData.user);
	}
	
	
	/// <summary>
	/// True for an official career match while the excellence area tutorial flag is still unset.
	/// </summary>
	private bool isTutorialCareerMode() {
		bool				ret = false;
		bool				isTutorialExcellenceEnd		= SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");

		if ((isTutorialExcellenceEnd == false) && (m_type == Type.CAREER_OFFICIAL)) {
			ret = true;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Copies display fields from a UserData into one MatchData side. It loads the nickname table
	/// on first use, falls back to the common hyphen text when the nickname id is null or unknown,
	/// and maps null emblem and nationality ids to 0. A null userData leaves the side unchanged.
	/// </summary>
	private void setupUserData(MatchSceneData.MatchData matchData, UserData userData) {
		if (userData == null) {
			return;
		}
		if (NickNameDataManager.Count == 0) {
			NickNameDataManager.Instance.Load(-1);
		}

		if (userData.nickname_id != null) {
			NickNameData nickNameData	= NickNameDataManager.Get((int)userData.nickname_id);

			matchData.m_UserData.m_NickName = (nickNameData == null) ? TextDataManager.Change("MSG_COMMON_T_HYPHEN") : nickNameData.text;
		} else {
			matchData.m_UserData.m_NickName = TextDataManager.Change("MSG_COMMON_T_HYPHEN");
		}
		matchData.m_UserData.m_TeamName = userData.club_name;
		matchData.m_UserData.m_UnionName = userData.guild_name;
		matchData.m_UserData.m_Lv = userData.level;
		matchData.m_UserData.m_Div = userData.division_id;
		matchData.m_UserData.m_EmblemId = userData.emblem_item_id ?? 0;

		// In the tutorial career phase both sides get the player's own nationality, so an opponent
		// from any country is shown with the player's flag.
		if (isTutorialCareerMode()) {
			matchData.m_UserData.m_NationalityId = GameStateManager.mUserData.mValue.nationality_id ?? 0;
		} else {
			matchData.m_UserData.m_NationalityId = userData.nationality_id ?? 0;
		}
	}
	
	/// <summary>
	/// NPC version: NPC clubs show level 1, division 0 and no union name; division 0 later makes
	/// settingMatchText borrow the player's division.
	/// </summary>
	private void setupNpcData(MatchSceneData.MatchData matchData, NpcClubData npcData) {
		if (npcData == null) {
			return;
		}
		if (NickNameDataManager.Count == 0) {
			NickNameDataManager.Instance.Load(-1);
		}
		NickNameData nickNameData = NickNameDataManager.Get(npcData.nickname_id);

		matchData.m_UserData.m_TeamName = npcData.club_name;
		matchData.m_UserData.m_NickName = (nickNameData == null) ? TextDataManager.Change("MSG_COMMON_T_HYPHEN") : nickNameData.text;
		matchData.m_UserData.m_UnionName = string.Empty;
		matchData.m_UserData.m_Lv = 1;
		matchData.m_UserData.m_Div = 0;
		matchData.m_UserData.m_EmblemId = npcData.emblem_item_id;
		matchData.m_UserData.m_NationalityId = npcData.nationality_id;
	}
	
	
	/// <summary>
	/// Fills one side of the shared header: emblem, flag, name and title, plus ranking and record
	/// for the types that show them. Raid, career friend and friendly types hide ranking and score;
	/// guild uses the guild ranking field and guild score texts, and the others use the normal
	/// ranking and a win, draw, lose record.
	/// </summary>
	private void setupCommons(MatchSceneData.MatchData matchData, PlayerObject playerObject, bool isPlayer)
	{
		GameCommonManager.SetEmblemItemImage(playerObject.m_Emblem.e_Object, matchData.m_UserData.m_EmblemId);
		GameCommonManager.SetNationalityImage(playerObject.m_Flag.e_Object, matchData.m_UserData.m_NationalityId);

		bool isRankingInVisible = m_type == Type.FRIENDLY_MATCH || m_type == Type.FREE || m_type == Type.CAREER_RAID || m_type == Type.CAREER_FRIEND;
		if (isRankingInVisible)
		{
			playerObject.m_Ranking.e_Object.SetActive(false);
			playerObject.m_GuildRanking.e_Object.SetActive(false);
			playerObject.m_Score.e_Object.SetActive(false);
		}
		else
		{
			if (m_type == Type.GUILD)
			{
				playerObject.m_GuildRanking.e_Object.SetActive(true);
			}
			else
			{
				playerObject.m_Ranking.e_Object.SetActive(true);
			}
			playerObject.m_Score.e_Object.SetActive(true);
		}
		if (isPlayer)
		{
			playerObject.m_Name.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_TEAMNAME_01), matchData.m_UserData.m_TeamName);
			playerObject.m_PlayerTitle.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_INFO_TITLE), MatchSceneData.GetInstance().m_PlayerMatchData.m_UserData.m_NickName);
		}
		else
		{
			playerObject.m_Name.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_TEAMNAME_02), matchData.m_UserData.m_TeamName);
			playerObject.m_PlayerTitle.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_INFO_ENEMY_TITLE), MatchSceneData.GetInstance().m_OpponentMatchData.m_UserData.m_NickName);
		}
		string rankStr = string.Empty;
		int rank = matchData.m_Result.m_Rank;
		// Rank 0 means no rank is known and is shown as placeholder text plus the rank unit; the
		// guild setup, for example, stores 0 when the ranking is null.
		if (rank == 0)
		{
			rankStr = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4") + TextDataManager.Change("MSG_COMMON_T_RANK04_UNIT");
		}
		else
		{
			rankStr = GameCommonManager.GetRankString(rank);
		}
		if (m_type == Type.GUILD)
		{
			if (isPlayer)
			{
				playerObject.m_Score.e_Text.text = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_UNION_SCORE_01);
				playerObject.m_Point.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_UNION_SCORE_02), matchData.m_Result.m_Point);
			}
			else
			{
				playerObject.m_Score.e_Text.text = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_UNION_SCORE_04);
				playerObject.m_Point.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_UNION_SCORE_03), matchData.m_Result.m_Point);
			}
			playerObject.m_GuildRanking.e_Text.text = rankStr;
		}
		else if (!isRankingInVisible)
		{
			if (isPlayer)
			{
				playerObject.m_Point.e_Text.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT04_PTS"), matchData.m_Result.m_Point);
			}
			else
			{
				playerObject.m_Point.e_Text.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT04_PTS"), matchData.m_Result.m_Point);
			}
			playerObject.m_Ranking.e_Text.text = rankStr;
			playerObject.m_Score.e_Text.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT02"), matchData.m_Result.m_Win, matchData.m_Result.m_Draw, matchData.m_Result.m_Lose);
		}
	}
	
	/// <summary>
	/// Decides whether this match type has a deadline. For official career matches the answer comes
	/// from GetLeagueLimitTime, which also writes m_remainingTime through its out parameter;
	/// tutorial cups have none; raids, world cups and guild cups always do; friendly types never
	/// do.
	/// </summary>
	private bool isRemainingTimeExist()
	{
		bool result = true;
		if (m_type == Type.CAREER_OFFICIAL)
		{
			return CareerDataManager.Instance.GetLeagueLimitTime(out m_remainingTime) == result;
		}
		if (m_type == Type.CUP)
		{
			CupData cup = GameStateManager.mCurrentCupData;
			return cup.cup_type != CupType.TUTORIAL;
		}
		if (m_type == Type.CAREER_RAID || m_type == Type.CUP_WORLD || m_type == Type.GUILD)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Lays out the screen for the current type and menu type: titles, both header sides, the
	/// world-cup grade badge, table-driven part visibility, the deadline display, guild details and
	/// finally the pre-match or result panel. Every common part is hidden before the row for m_type
	/// is shown, so nothing from a previous type stays visible after a rebuild.
	/// </summary>
	private void settingMenu()
	{
		if (m_menuType == MenuType.Before)
		{
			m_TitleBar.e_TitleText.text = settingTitleDescription(m_type);
		}
		else
		{
			m_TitleBar.e_TitleText.text = TextDataManager.Change(TextDataManager.MATCH_RESULT_D_LAYOUT_01);
		}
		
		m_TitleBar.e_Text.text = SettingTitleText(m_type, m_menuType);
		eCommons.SetActive(true);
		setupCommons(MatchSceneData.GetInstance().m_PlayerMatchData, m_CommonObject.m_Player, true);
		setupCommons(MatchSceneData.GetInstance().m_OpponentMatchData, m_CommonObject.m_Opponent, false);
		
		if (m_type != Type.CUP_WORLD)
		{
			m_CommonObject.m_Grade.e_Object.SetActive(false);
		}
		else 
		{
			CupData cup = GameStateManager.mCurrentCupData;
			if (cup != null)
			{
				// Grade images are numbered from 0 while ranks start at 1: rank 3 loads
				// Scene/Match/Sprite/Grade02, and a rank of 0 or less leaves the badge hidden.
				int orderIndex = (int)cup.GetCurrentRank();
				if (orderIndex > 0)
				{
					int listNo = orderIndex - 1;
					string imagePath = "Scene/Match/Sprite/Grade0" + listNo;
					m_CommonObject.m_Grade.e_RawImage.texture = Resources.Load(imagePath) as Texture;
					m_CommonObject.m_Grade.e_Object.SetActive(true);
				}
			}
		}
		
		foreach (GameObject cObj in e_CommonObjectParts)
		{
			cObj.SetActive(false);
		}
		
		foreach (CommonObj nextObj in COMMON_OBJECT_TBL[(int)m_type])
		{
			e_CommonObjectParts[(int)nextObj].SetActive(true);
		}

		// Before the tutorial cup's second phase ends, the timer parts stay hidden and
		// m_isRemainingTimeExist keeps whatever value it already had.
		if (m_type == Type.CUP &&
			SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_2_END") == false) {//チュートリアルの場合
			e_CommonObjectParts[(int)CommonObj.TIME].SetActive(false);
			m_CommonObject.m_Time.e_Object.SetActive(false);
			m_CommonObject.m_TimeText.e_Object.SetActive(false);
		} else {
			// The table row may list TIME, but its actual visibility follows whether this type has
			// a deadline.
			m_isRemainingTimeExist = isRemainingTimeExist();
			if (m_isRemainingTimeExist)
			{
				initRemainingTime();
			}
			e_CommonObjectParts[(int)CommonObj.TIME].SetActive(m_isRemainingTimeExist);
			m_CommonObject.m_Time.e_Object.SetActive(m_isRemainingTimeExist);
			m_CommonObject.m_TimeText.e_Object.SetActive(m_isRemainingTimeExist);
		}

		// Guild mode adds guild emblem, union name and weekly best points; the opponent side is
		// filled only when the opponent record and its user exist.
		if (m_type == Type.GUILD)
		{
			setGuildCommon(GameStateManager.mUserData.mValue, m_CommonObject.m_Player, CommonObj.SCORE_PLAYER, UnionCupDataManager.mWeekMaxPoint);
			if (UnionCupDataManager.mOpponent != null && UnionCupDataManager.mOpponent.other_user != null)
			{
				setGuildCommon(UnionCupDataManager.mOpponent.other_user.GetConvertUserData(), m_CommonObject.m_Opponent, CommonObj.SCORE_OPPONENT, UnionCupDataManager.mOpponentWeekMaxPoint);
			}
		}
		
		if (m_menuType == MenuType.Before)
		{
			eMatch.SetActive(true);
			settingMatchText();
		}
		else
		{
			eResult.SetActive(true);
			// The result layout hides the level bonus and opponent change controls, which only the
			// pre-match guild layout uses.
			if (m_MatchObject != null)
			{
				m_MatchObject.m_LvBonus.SetActive(false);
				m_MatchObject.e_ChangeOpponent.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// For a user in a guild (guild_id not 0) this shows the guild emblem and name, with the weekly
	/// maximum as the point text, or placeholder text when it is null. Otherwise it hides the guild
	/// parts, that side's score part and both ranking labels.
	/// </summary>
	private void setGuildCommon(UserData user, PlayerObject playerObject, CommonObj cmn, int? maxPoint)
	{
		if (user != null && user.guild_id != 0)
		{
			playerObject.m_GuildEmblemObject.SetActive(true);
			setGuildEmblem(user, playerObject);
			playerObject.m_GuildEmblem.e_Object.SetActive(true);
			playerObject.m_UnionName.e_Text.text = user.guild_name;
			playerObject.m_UnionName.e_Object.SetActive(true);
			playerObject.m_Score.e_Text.text = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_UNION_SCORE_01);
			if (maxPoint != null)
			{
				int maxPointInner = maxPoint ?? 0;
				playerObject.m_Point.e_Text.text = maxPointInner.ToString();
			}
			else
			{
				playerObject.m_Point.e_Text.text = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
			}
			playerObject.m_GuildRanking.e_Object.SetActive(true);
			playerObject.m_Ranking.e_Object.SetActive(false);
		}
		else
		{
			playerObject.m_GuildEmblemObject.SetActive(false);
			playerObject.m_GuildEmblem.e_Object.SetActive(false);
			playerObject.m_UnionName.e_Object.SetActive(false);
			e_CommonObjectParts[(int)cmn].SetActive(false);
			playerObject.m_Ranking.e_Object.SetActive(false);
			playerObject.m_GuildRanking.e_Object.SetActive(false);
		}
	}

	private void setGuildEmblem(UserData user, PlayerObject playerObject)
	{
		if (user != null && user.guild_id != 0)
		{
			// If the guild item is not found, the emblem keeps its previous texture.
			GuildItemsData guildItem = GuildItemsDataManager.Get(user.guild_emblem_guild_item_id);
			if (guildItem != null)
			{
				playerObject.m_GuildEmblem.e_RawImage.texture = guildItem.LoadImage();
			}
		}
	}
	
	/// <summary>
	/// Explanatory line for the pre-match title bar; raid and both cup types share texts with other
	/// helpers, and an unknown type yields an empty string.
	/// </summary>
	private string settingTitleDescription(Type type)
	{
		string description = string.Empty;
		switch (type)
		{
		case Type.CAREER_OFFICIAL:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_EXPLAIN_01);
			break;
		case Type.CAREER_RAID:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_MATCHCLASS_02);
			break;
		case Type.CAREER_FRIEND:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_EXPLAIN_01_EX);
			break;
		case Type.FRIENDLY_MATCH:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_MATCHCLASS_05);
			break;
		case Type.FREE:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_MATCHCLASS_06);
			break;
		case Type.CUP:
		case Type.CUP_WORLD:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_EXPLAIN_06);
			break;
		case Type.GUILD:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_EXPLAIN_07);
			break;
		default:
			break;
		}
		return description;
	}
	
	/// <summary>
	/// Main title text, static so other code can build it; the defaults give the pre-match official
	/// career title. Cup titles show the upcoming match number before a match and the played count
	/// after, capped at the cup's match count: with 4 of 5 played the pre-match title shows 5, and
	/// with 5 of 5 it still shows 5 instead of 6.
	/// </summary>
	public static string SettingTitleText(Type type = Type.CAREER_OFFICIAL, MenuType menu_type = MenuType.Before)
	{
		string description = string.Empty;
		switch (type)
		{
		case Type.CAREER_OFFICIAL:
			description = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_MATCHCLASS_01), CareerDataManager.Instance.GetAreaName(), CareerDataManager.Instance.GetLeagueName(), CareerDataManager.Instance.mLeagueStepNum, CareerDataManager.Instance.mLeagueStepMax);
			break;
		case Type.CUP:
		case Type.CUP_WORLD:
			CupData cup = GameStateManager.mCurrentCupData;
			CupResult current = cup.mResult;
			int currentWeek = current.GetCurrentGames();
			if (menu_type == MenuType.Before)
			{
				currentWeek += 1;
			}
			if (currentWeek > current.GetMatchMax())
			{
				currentWeek = current.GetMatchMax();
			}
			if (cup.cup_type == CupType.CHALLENGE)
			{
				description = StringUtility.Format(TextDataManager.Change("MSG_CUPTOP_T_01_CHALLENGECUP"), cup.GetName(), currentWeek, current.GetMatchMax());
			}
			else
			{
				description = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_MATCHCLASS_03), cup.GetName(), cup.GetLeagueName(), currentWeek, current.GetMatchMax());
			}
			break;
		case Type.GUILD:
			{
			string name;
			if (UnionCupDataManager.mSchedule != null)
			{
				name = UnionCupDataManager.mSchedule.name;
			}
			else
			{
				// With no guild schedule, null is passed as the name to the format string.
				name = null;
			}
			string day = UnionCupDataManager.mGuildCupDay.ToString();
			string matchNum = UnionCupDataManager.mMatchCount.ToString();
			// The daily maximum of guild cup games comes from the constant table, not from the
			// schedule.
			string maxMatchNum = GameConstantDataManager.GetConstantData(GameConstantDataManager.Param.GUILD_CUP_DAY_MAX_GAME).intValue.ToString();
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_MATCHCLASS_04_WITH_CUP);
			description = StringUtility.Format(description, name, day, matchNum, maxMatchNum);
			}
			break;
		case Type.CAREER_RAID:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_MATCHCLASS_02);
			break;
		case Type.FRIENDLY_MATCH:
		case Type.CAREER_FRIEND:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_EXPLAIN_02);
			break;
		case Type.FREE:
			description = TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_EXPLAIN_05);
			break;
		}
		
		return description;
	}
	
	/// <summary>
	/// Formats the hometown label; an unknown hometown id still yields the label, with an empty
	/// name.
	/// </summary>
	public string GetHometownName(int hometown_id)
	{
		string hometownName = string.Empty;
		HometownData hometown = HometownDataManager.Get(hometown_id);
		if (hometown != null)
		{
			hometownName = hometown.name;
		}
		return StringUtility.Format(TextDataManager.Change(TextDataManager.CLUBINFO_T_HOMENAME), hometownName);
	}
	
	/// <summary>
	/// Fills one info panel: level and, unless divisions are disabled, division. Guild matches
	/// replace hometown and position with team power; other types show the hometown, left empty in
	/// career modes, and the union name.
	/// </summary>
	private void settingMatchObject(InfoObject obj, int div, bool isPlayer)
	{
		string hometown = string.Empty;
		bool isCareerMode = m_type == Type.CAREER_OFFICIAL || m_type == Type.CAREER_RAID || m_type == Type.CAREER_FRIEND;
		if (isPlayer)
		{
			obj.m_LV.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_INFO_01), MatchSceneData.GetInstance().m_PlayerMatchData.m_UserData.m_Lv);

			if (GameStateManager.IsDisableDivision == false) {
				obj.m_DIV.e_Text.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_DIVISION"), div);
			} else {
				obj.m_DIV.e_Object.SetActive(false);
			}

			if (m_type == Type.GUILD)
			{
				obj.m_HomeTown.e_Object.SetActive(false);
				obj.m_Position.e_Object.SetActive(false);
				// GetPower fills both totals by reference from the current main deck and all owned
				// footballers; only the divided total is displayed.
				int totalDividPower			= 0;
				int totalBarePower			= 0;
				int currentMainDeckNum		= GameStateManager.GetCurrentMainDeckNum();
				TeamData teamData			= GameStateManager.GetTeamData(currentMainDeckNum);
				OwnedFootballerData[] footballerStatusList = GameStateManager.mOwnedFootballerData.mValue.Values.ToArray();
				Team.GetPower(teamData, footballerStatusList, ref totalDividPower, ref totalBarePower);

				obj.m_TeamPower.SetText(TextDataManager.Change("MSG_COMMON_T_TEAM_STRENGTH") + totalDividPower);

			}
			else
			{
				if (isCareerMode == false) {
					hometown = GetHometownName(GameStateManager.mUserData.mValue.hometown_id);
				}
				
				obj.m_HomeTown.e_Text.text = hometown;
				obj.m_Position.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_INFO_UNION), MatchSceneData.GetInstance().m_PlayerMatchData.m_UserData.m_UnionName);
				obj.m_TeamPower.SetActive(false);
			}
		}
		else
		{
			obj.m_LV.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_INFO_02), MatchSceneData.GetInstance().m_OpponentMatchData.m_UserData.m_Lv);
			if (GameStateManager.IsDisableDivision == false) {
				obj.m_DIV.e_Text.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_DIVISION"), div);
			} else {
				obj.m_DIV.e_Object.SetActive(false);
			}

			if (m_type == Type.GUILD)
			{
				obj.m_HomeTown.e_Object.SetActive(false);
				obj.m_Position.e_Object.SetActive(false);
				int totalDividPower			= 0;
				int totalBarePower			= 0;
				// The opponent's power is computed from the guild cup opponent record rather than
				// from a deck.
				Team.GetPower(UnionCupDataManager.mOpponent, ref totalDividPower, ref totalBarePower);
				obj.m_TeamPower.SetText(TextDataManager.Change("MSG_COMMON_T_TEAM_STRENGTH") + totalDividPower);
			}
			else
			{
				if (isCareerMode == false)
				{
					// Cup opponents' hometowns come from the cup's opponent data, and other
					// non-career types use the friendly opponent data.
					if (m_type == Type.CUP || m_type == Type.CUP_WORLD)
					{
						hometown = GetHometownName(GameStateManager.mCurrentCupData.mOpponentData.user.hometown_id);
					}
					else
					{
						hometown = GetHometownName(MatchSceneData.GetInstance().m_FriendlyMatchOpponentData.user.hometown_id);
					}
				}
				
				obj.m_HomeTown.e_Text.text = hometown;
				obj.m_Position.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_T_INFO_ENEMY_UNION), MatchSceneData.GetInstance().m_OpponentMatchData.m_UserData.m_UnionName);
				obj.m_TeamPower.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Fills the pre-match cost and info panels. Friendly types hide every cost; career friend
	/// shows the match point cost; guild with a schedule shows the pennant cost against current
	/// guild points, the level bonus and the opponent change button; the rest show the match point
	/// cost. isCenter selects the centred info panels for friendly types and career friend.
	/// </summary>
	private void settingMatchText()
	{
		bool isCenter = false;
		if (m_type == Type.FRIENDLY_MATCH || m_type == Type.FREE)
		{
			m_MatchObject.m_Cost.e_Object.SetActive(false);
			m_MatchObject.m_PennantCost.e_Object.SetActive(false);
			m_MatchObject.m_LvBonus.e_Object.SetActive(false);
			m_MatchObject.e_ChangeOpponent.gameObject.SetActive(false);
			isCenter = true;
		}
		else
		{
			if (m_type == Type.CAREER_FRIEND)
			{
				m_MatchObject.m_Cost.e_Object.SetActive(true);
				m_MatchObject.m_Cost.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_B_MATCH_POINT), m_matchPointCost.ToString());
				m_MatchObject.m_PennantCost.e_Object.SetActive(false);
				m_MatchObject.m_LvBonus.e_Object.SetActive(false);
				m_MatchObject.e_ChangeOpponent.gameObject.SetActive(false);
				isCenter = true;
			}
			else if (m_type == Type.GUILD
				&& UnionCupDataManager.mSchedule != null
			)
			{
				m_MatchObject.m_Cost.e_Object.SetActive(false);
				m_MatchObject.m_PennantCost.e_Object.SetActive(true);
				m_MatchObject.m_PennantCost.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_B_MATCH_POINT_02), UnionCupDataManager.mSchedule.guild_point_cost.ToString(), GameStateManager.mUserData.mValue.guild_point.ToString());
				// ギルドカップレベルボーナス
				m_MatchObject.m_LvBonus.e_Object.SetActive(true);
				string lvBonusStr = TextDataManager.Change(TextDataManager.GUILDCUP_T_LEVELBONUS);
				int playerLv = MatchSceneData.GetInstance().m_PlayerMatchData.m_UserData.m_Lv;
				int opponentLv = MatchSceneData.GetInstance().m_OpponentMatchData.m_UserData.m_Lv;
				// The bonus is computed by UnionCupDataManager from the player's and opponent's
				// levels.
				int bonus = UnionCupDataManager.GetWinLvBonus(playerLv, opponentLv);
				m_MatchObject.m_LvBonus.e_Text.text = StringUtility.Format(lvBonusStr, bonus);
				// 対戦相手変更
				m_MatchObject.e_ChangeOpponent.gameObject.SetActive(true);
				// Also locks the change button when the change cost exceeds the current guild
				// points.
				m_MatchObject.SettingChangeOpponent();
			}
			else
			{
				m_MatchObject.m_Cost.e_Object.SetActive(true);
				m_MatchObject.m_PennantCost.e_Object.SetActive(false);
				m_MatchObject.m_LvBonus.e_Object.SetActive(false);
				m_MatchObject.e_ChangeOpponent.gameObject.SetActive(false);
				m_MatchObject.m_Cost.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_B_MATCH_POINT), (object)m_matchPointCost.ToString());
			}
		}
		if (!isCenter)
		{
			settingMatchObject(m_MatchObject.m_Player, MatchSceneData.GetInstance().m_PlayerMatchData.m_UserData.m_Div, true);
			// Slots 3 and 4 are MATCH_OBJ_INFO_WINS_PLAYER and MATCH_OBJ_INFO_WIN_PLAYER_CENTER;
			// exactly one of the pair is left active.
			e_MatchObjectParts[3].SetActive(true);
			e_MatchObjectParts[4].SetActive(false);
		}
		else
		{
			settingMatchObject(m_MatchObject.m_PlayerCenter, MatchSceneData.GetInstance().m_PlayerMatchData.m_UserData.m_Div, true);
			e_MatchObjectParts[3].SetActive(false);
			e_MatchObjectParts[4].SetActive(true);
		}
		int divInner = MatchSceneData.GetInstance().m_OpponentMatchData.m_UserData.m_Div;
		// An opponent division of 0, as set for NPC data, borrows the player's division so the
		// panel does not show 0.
		if (divInner == 0)
		{
			divInner = MatchSceneData.GetInstance().m_PlayerMatchData.m_UserData.m_Div;
		}
		if (!isCenter)
		{
			settingMatchObject(m_MatchObject.m_Opponent, divInner, false);
			// Slots 5 and 6 are the opponent's normal and centred panels, again one of the pair
			// active.
			e_MatchObjectParts[5].SetActive(true);
			e_MatchObjectParts[6].SetActive(false);
		}
		else
		{
			settingMatchObject(m_MatchObject.m_OpponentCenter, divInner, false);
			e_MatchObjectParts[5].SetActive(false);
			e_MatchObjectParts[6].SetActive(true);
		}
	}
	
	/// <summary>
	/// Configures the RemainingTime component on the time text from the deadline for this type and
	/// reads back the time left. If no deadline string applies, such as a non-event official career
	/// area, an empty end time is passed. Raids warn from one minute out instead of one hour.
	/// </summary>
	private void initRemainingTime()
	{
		if (!m_isRemainingTimeExist)
		{
			return;
		}
		string remainingTimeEndAt = string.Empty;
		RemainingTime.WarningType endOfTimeInfoType = RemainingTime.WarningType.HOUR_1;
		int remainingTimeZone = 0;
		if (m_type == Type.CAREER_OFFICIAL)
		{
			CareerAreasData careerArea = CareerAreasDataManager.Get(CareerDataManager.Instance.GetAreaId());
			if (careerArea != null && careerArea.end_at != null && careerArea.area_type == (int)CareerAreaType.EVENT)
			{
				remainingTimeEndAt = careerArea.end_at;
				remainingTimeZone = careerArea.time_zone_type;
			}
		}
		else if (m_type == Type.CAREER_RAID)
		{
			remainingTimeEndAt = CareerDataManager.Instance.GetCareerRaidEndAt();
			endOfTimeInfoType = RemainingTime.WarningType.MINUTE_1;
		}
		else if (m_type == Type.CUP || m_type == Type.CUP_WORLD)
		{
			CupData cup = GameStateManager.mCurrentCupData;
			if (cup != null)
			{
				remainingTimeEndAt = cup.GetLimitTimeEndAt();
				remainingTimeZone = cup.GetLimitTimeZone();
			}
		}
		else if (m_type == Type.GUILD
			&& UnionCupDataManager.mSchedule != null)
		{
			// Guild cups have a separate end time per cup day; a day outside one to seven leaves
			// the end time empty.
			switch ((GuildCupSchedulesData.DAY)UnionCupDataManager.mGuildCupDay)
			{
			case GuildCupSchedulesData.DAY._1:
				remainingTimeEndAt = UnionCupDataManager.mSchedule.day_1_end_at;
				break;
			case GuildCupSchedulesData.DAY._2:
				remainingTimeEndAt = UnionCupDataManager.mSchedule.day_2_end_at;
				break;
			case GuildCupSchedulesData.DAY._3:
				remainingTimeEndAt = UnionCupDataManager.mSchedule.day_3_end_at;
				break;
			case GuildCupSchedulesData.DAY._4:
				remainingTimeEndAt = UnionCupDataManager.mSchedule.day_4_end_at;
				break;
			case GuildCupSchedulesData.DAY._5:
				remainingTimeEndAt = UnionCupDataManager.mSchedule.day_5_end_at;
				break;
			case GuildCupSchedulesData.DAY._6:
				remainingTimeEndAt = UnionCupDataManager.mSchedule.day_6_end_at;
				break;
			case GuildCupSchedulesData.DAY._7:
				remainingTimeEndAt = UnionCupDataManager.mSchedule.day_7_end_at;
				break;
			}
			remainingTimeZone = UnionCupDataManager.mSchedule.time_zone_type;
		}
		RemainingTime comp = m_CommonObject.m_TimeText.e_Object.GetComponent<RemainingTime>();
		comp.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, endOfTimeInfoType);
		comp.SetTime(remainingTimeZone, remainingTimeEndAt, true);
		comp.SetString(null, null, null, null);
		// Overwrites any value GetLeagueLimitTime wrote, so from here on the component is where
		// m_remainingTime comes from.
		m_remainingTime = comp.GetRemainingTime();
	}
	
	/// <summary>
	/// Called every frame from Update, so m_remainingTime tracks the countdown even while the start
	/// sequence waits on a dialog.
	/// </summary>
	private void updateRemainingTime()
	{
		RemainingTime comp = m_CommonObject.m_TimeText.e_Object.GetComponent<RemainingTime>();
		m_remainingTime = comp.GetRemainingTime();
	}
	
	/// <summary>
	/// True only when more than need is left: with need at 10 minutes, 10:01 passes while exactly
	/// 10:00 and 9:59 both count as ending soon.
	/// </summary>
	public static bool IsTimeRemainingEnough(TimeSpan timeSpan, TimeSpan need)
	{
		return TimeSpan.Compare(timeSpan, need) > 0;
	}
	
	/// <summary>
	/// Any nonzero span counts as time left, including a negative one; only exactly zero counts as
	/// past.
	/// </summary>
	public static bool IsTimeRemaining(TimeSpan timeSpan)
	{
		return !timeSpan.Equals(TimeSpan.Zero);
	}
	
	/// <summary>
	/// Per-frame driver: refreshes the countdown, advances the tutorial in the pre-match layout,
	/// then runs one step of the start sequence. A press sets CHECK_COST; enough cost leads to
	/// CHECK_REMAINING_TIME, which goes to SUCCESS directly or through an END_SOON confirmation;
	/// SUCCESS may wait on a helper request; GO_TO_NEXT creates the match and leaves for the
	/// formation scene.
	/// </summary>
	private void Update()
	{
		updateRemainingTime();
		if (m_menuType == MenuType.Before) {
			updateTutorial();
		}
		
		switch (m_readyState) // "m_readyState": 現ステート
		{
		case ReadyState.IDLE: //無しの状態
			// The global button lock is released on every idle frame, so a lock taken by a button
			// handler lasts only until the next idle frame.
			ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
			if (m_menuType == MenuType.Before)
			{
				// Back button processing runs only in the pre-match layout.
				BackButtonManager.Instance.BackButtonProc(base.gameObject);
			}
			break;
		case ReadyState.CHECK_COST: //確認コストの状態
			if (m_type == Type.GUILD)
			{
				UserData user = GameStateManager.mUserData.mValue;
				// Guild matches pay in guild points against the schedule's cost; a shortage shows
				// a message and returns to idle without offering items.
				if (user != null && user.guild_point >= UnionCupDataManager.mSchedule.guild_point_cost)
				{
					m_readyState = ReadyState.CHECK_REMAINING_TIME;
				}
				else
				{
					DialogManager.mInstance.CallAppliDialogBase(
						TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPUSERMAIN3),
						BaseDialog.ButtonType.Ok,
						delegate(Dialog dialog, int result)
						{
								// Nothing:
						}
					);
					m_readyState = ReadyState.IDLE;
				}
			}
			else
			{
				UserData user = GameStateManager.mUserData.mValue;
				// Only this successful cost path closes the tutorial overlay before moving on.
				if ((user != null) && (user.match_point >= (int)m_matchPointCost)) { // 試合pが足りてるならキックオフだコラ!!
					m_readyState = ReadyState.CHECK_REMAINING_TIME;
					matchSceneTutorialMaskClose();
				} else if (IsTutorialJunior1LeagueNumber(1) || IsTutorialJunior1LeagueNumber(2) || IsTutorialJunior1LeagueNumber(3)) { // チュートリアル中にポイントを消費させるんちゃうで、コルァ!!
					// During junior league tutorial matches 1 to 3 a shortage shows a notice and
					// returns to idle instead of offering items.
					DialogManager.mInstance.CallAppliDialogBase(
						TextDataManager.Change(TextDataManager.TUTORIAL_D_COST01), // 「試合ポイントは、使用しません」
						BaseDialog.ButtonType.Ok,
						delegate(Dialog dialog, int result)
						{
								// Nothing:
						}
					);
					m_readyState = ReadyState.IDLE;
				} else { // あらヤダ、P足りないじゃない
					// Otherwise a match item is offered; for example a cost of 5 with 3 points
					// left takes this path.
					m_readyState = ReadyState.TRY_USE_ITEM;
				}
				
			}
			break;
		case ReadyState.CHECK_REMAINING_TIME: //確認
			// Types without a deadline go straight on. With a deadline, zero time left refuses the
			// match, ten minutes or less asks first, and more goes on.
			if (!m_isRemainingTimeExist)
			{
				m_readyState = ReadyState.SUCCESS;
				break;
			}
			if (!IsTimeRemaining(m_remainingTime))
			{
				m_readyState = ReadyState.ALREADY_PAST;
			}
			else if (!IsTimeRemainingEnough(m_remainingTime, m_needTime))
			{
				m_readyState = ReadyState.END_SOON;
			}
			else
			{
				m_readyState = ReadyState.SUCCESS;
			}
			break;
		case ReadyState.ALREADY_PAST: //過ぎた
			// Shows a notice and moves to GO_BACK, which waits until the dialog is gone before
			// leaving.
			string remainingTimeOverMsg = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_D_JUSTBEFORE_05"));
			DialogManager.mInstance.CallAppliDialogBase(
				remainingTimeOverMsg,
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
						// Nothing:
				}
			);
			m_readyState = ReadyState.GO_BACK;
			break;
		case ReadyState.END_SOON: //もうすぐ終わる
			// Builds the warning text for the type; other types are not expected here because
			// isRemainingTimeExist returns false for them.
			string remainingTimeEndMsg = string.Empty;
			if (m_type == Type.CAREER_OFFICIAL) // キャリア公式戦
			{
				remainingTimeEndMsg = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_RESULT_D_JUSTBEFORE_01));
			}
			else if (m_type == Type.CAREER_RAID) // キャリアレイド
			{
				remainingTimeEndMsg = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_RESULT_D_JUSTBEFORE_02));
			}
			else if (m_type == Type.CUP || m_type == Type.CUP_WORLD) // カップ
			{
				string cupName = string.Empty;
				CupData cupResult = GameStateManager.mCurrentCupData;
				if (cupResult != null)
				{
					cupName = cupResult.GetName();
				}
				remainingTimeEndMsg = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_D_JUSTBEFORE_03), cupName);
			}
			else if (m_type == Type.GUILD) // ギルドカップ
			{
				string name = UnionCupDataManager.mSchedule.name;
				string day = UnionCupDataManager.mGuildCupDay.ToString();
				remainingTimeEndMsg = StringUtility.Format(TextDataManager.Change(TextDataManager.MATCH_BEFORE_D_JUSTBEFORE_03), name, day);
			}
			else
			{
				Debug.BreakOrThrow("時間制限のない試合タイプのはずでは？");
			}

			DialogManager.mInstance.CallAppliDialogBase(
				remainingTimeEndMsg,
				BaseDialog.ButtonType.YesNoClose,
				delegate(Dialog dialog, int result)
				{
					// Result 1 is the confirming choice: cup and guild types still fetch helpers
					// before the match, while the others go straight to GO_TO_NEXT. Any other
					// result returns to idle.
					if (result == 1)
					{
						if (m_type == Type.CUP || m_type == Type.CUP_WORLD)
						{
							getCupFriend();//キックオフ
						}
						else if (m_type == Type.GUILD)
						{
							getGuildCupFriend();
						}
						else
						{
							m_readyState = ReadyState.GO_TO_NEXT; //次へ行く
						}
					}
					else
					{
						m_readyState = ReadyState.IDLE; //キャンセル選んだので試合前のステートに戻る
					}
				}
			);
			// Set right after the dialog call, so the state machine pauses until the callback
			// writes a new state.
			m_readyState = ReadyState.WAIT_DIALOG;
			break;
		case ReadyState.SUCCESS: //成功
			// Cups and guild cups request helpers first; their network callbacks then set
			// GO_TO_NEXT or IDLE.
			if (m_type == Type.CUP || m_type == Type.CUP_WORLD)
			{
				getCupFriend();
			}
			else if (m_type == Type.GUILD)
			{
				getGuildCupFriend();
			}
			else
			{
				m_readyState = ReadyState.GO_TO_NEXT; //次へ行く
			}
			break;
		case ReadyState.TRY_USE_ITEM: // アイテム使用確認へ
			// A successful item use goes back to CHECK_COST so the new point total is checked
			// again; a failure passes through FAILED back to IDLE.
			ItemManager.mInstance.ItemUseCategory(
				ItemCategoryId.FOR_MATCH, 
				delegate(bool flg) 
				{
					if ( flg ) // アイテムが買えた
					{
						m_readyState = ReadyState.CHECK_COST;
					}
					else // アイテム買えなかった
					{
						m_readyState = ReadyState.FAILED;
					}
				}
			);
			m_readyState = ReadyState.TRY_USE_ITEM_WAIT;
			break;
		case ReadyState.TRY_USE_ITEM_WAIT: // アイテム使用確認待ち
			break;
		case ReadyState.FAILED: //失敗
			m_readyState = ReadyState.IDLE; //無しの状態に戻る //買えなかった
			break;
		case ReadyState.GO_TO_NEXT: //次へ行く
			// Creates the match object from the eTheGame prefab; SceneChangeReset destroys it when
			// the player leaves after the match.
			GameObject obj = UnityEngine.Object.Instantiate(eTheGame, Vector3.zero, Quaternion.identity) as GameObject;
			TheGame game = obj.GetComponent<TheGame>();
			InitTheGame(game); // デフォルトパラメター
			
			// Early tutorial matches change the game settings: before match 1 ends mIsNoneSkill is
			// set, and before match 2 ends mIsEmitShotAndGoal; both apply only while match 3 has
			// not ended.
			if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_3_END") == false) {				// チュートリアル中
				if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_1_END") == false) {			// 東京予選
					game.mIsNoneSkill = true;
				}else if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END") == false) {		// ジュニア1部
					game.mIsEmitShotAndGoal = true;
				}
			}

			// Cleared here and refilled only by the cup and guild branches below.
			game.cup_helpers = null;
			
			// 試合タイトルの設定
			game.mLeagueName = m_TitleBar.e_Text.text;
			if (GameStateManager.mGameMode == GameStateManager.GameMode.Career) // キャリアモードでいく
			{
				// Career stadium and experience awards come from the current league after the
				// opponent team is created.
				createCareerOpponentTeam(); // 生成
				CareerLeaguesData careerLeague = CareerLeaguesDataManager.Get(CareerDataManager.Instance.GetLeagueId());
				game.stadiumID = careerLeague.stadium_type;
				game.award_win_exp = careerLeague.award_win_footballer_exp;
				game.award_lose_exp = careerLeague.award_lose_footballer_exp;
				game.award_draw_exp = careerLeague.award_draw_footballer_exp;
			}
			else if (GameStateManager.mGameMode == GameStateManager.GameMode.Cup) // カップにいく
			{
				// Only the first tutorial cup match sets mIsYaocho; InitTheGame cleared it just
				// before, so every other match keeps it false.
				if (GameStateManager.mCurrentCupData.cup_type == CupType.TUTORIAL 
					&& SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_1_END") == false) {
					game.mIsYaocho = true;
				}
				game.stadiumID = GameStateManager.mCurrentCupData.stadium_type;
				game.award_win_exp = GameStateManager.mCurrentCupData.award_win_footballer_exp;
				game.award_lose_exp = GameStateManager.mCurrentCupData.award_lose_footballer_exp;
				game.award_draw_exp = GameStateManager.mCurrentCupData.award_draw_footballer_exp;
				game.cup_helpers = GameStateManager.mCurrentCupData.cup_helpers;
				createCupOpponentTeam();
			}
			else if (GameStateManager.mGameMode == GameStateManager.GameMode.Guild) // ギルド
			{
				game.stadiumID = UnionCupDataManager.mSchedule.stadium_type;
				game.award_win_exp = UnionCupDataManager.mSchedule.award_win_footballer_exp;
				game.award_lose_exp = UnionCupDataManager.mSchedule.award_lose_footballer_exp;
				game.award_draw_exp = UnionCupDataManager.mSchedule.award_draw_footballer_exp;
				// Guild helpers were stored in the current cup data by
				// callbackMessageGetGuildCupHelpers before this state was reached.
				game.cup_helpers = GameStateManager.mCurrentCupData.cup_helpers;
				createGuildOpponentTeam();
			}
			else if (GameStateManager.mGameMode == GameStateManager.GameMode.FriendlyMatch) // フレンド
			{
				// Friendly matches keep the stadium InitTheGame set and get no experience awards
				// from here.
				createFriendlyMatchOpponentTeam();
			}
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION, true);
			
			// END_OF_SCENE does nothing per frame, so no second match object is created while the
			// scene changes.
			m_readyState = ReadyState.END_OF_SCENE; //何処かに行こうとしてる時
			break;
		case ReadyState.END_OF_SCENE: //何処かに行こうとしてる時
			break;
		case ReadyState.GO_BACK: //もどる
			// Waits while a base dialog is open, such as the deadline-passed notice, before
			// leaving.
			if (DialogManager.mInstance.IsExistBaseDialog) {
				break;
			}
			// Releases the lock first because OnButtonClickBack returns at once when it cannot
			// take it.
			ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
			OnButtonClickBack();
			m_readyState = ReadyState.END_OF_SCENE; //何処かに行こうとしてる時
			break;
		case ReadyState.WAIT_DIALOG: //ダイアログの応答待ち
			break;
		case ReadyState.WAIT_NETWORK_MESSAGE: //メッセージの応答待ち
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Guild cup opponent change button. A locked button only shows the shortage message; otherwise
	/// a yes/no dialog shows the current guild points and the total after paying the change cost,
	/// for example 50 and 30 with a cost of 20.
	/// </summary>
	public void OnButtonClickChangeOpponent()
	{
		Sound.PlayDecideSE();
		if(m_MatchObject.e_ChangeOpponent.mLocked == true)
		{
			DialogManager.mInstance.CallAppliDialogBase(
				StringUtility.Format(( TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPUSERMAIN3) )),
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
							// Nothing
						});
			return;
		}
		string pointName = string.Empty;
		int pointId = GameConstantDataManager.Get(GameConstantDataManager.Param.GUILD_POINT_ITEM_ID).intValue;
		ItemData itemData = ItemDataManager.Get(pointId);
		if (itemData != null)
		{
			pointName = itemData.name;
		}
		int guildPoint = GameStateManager.mUserData.mValue.guild_point;
		int changeCost = GameConstantDataManager.Get(GameConstantDataManager.Param.GUILD_CUP_CHANGE_COST).intValue;
		string message = StringUtility.Format(TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPKICKOFFBEFORE3), guildPoint.ToString(), (guildPoint - changeCost).ToString(), pointName);
		DialogManager.mInstance.CallAppliDialogBase(
			message,
			BaseDialog.ButtonType.YesNo,
			delegate(Dialog dialog, int result)
			{
				if (result == 1)
				{
					sendChangeOpponent();
				}
			});
	}
	
	/// <summary>
	/// Asks the server for a new guild cup opponent. On day 0 an error dialog sends the player back
	/// to the stored guild cup scene while the state stays waiting. On a failed reply the state
	/// returns to idle; on success changeOpponent rebuilds the screen.
	/// </summary>
	private void sendChangeOpponent()
	{
		m_readyState = ReadyState.WAIT_NETWORK_MESSAGE;
		UnionCupDataManager manager = UnionCupDataManager.GetInstance();
		int day = manager.GetGuildCupDay();
		if (day == 0)
		{
			DialogManager.mInstance.CallAppliDialogBase(
				TextDataManager.Change(TextDataManager.ERROR_97),
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
					SceneChanger.Instance.SceneChange(UnionCupDataManager.mUnionCupTopMenuFromScene, true);
				}
			);
		}
		else
		{
			manager.mMessanger.ChangeGuildCupMatchOpponent(delegate(bool result)
			                                               {
				// The value returned to the messenger starts as the request's own result and is
				// turned true below for the statuses answered with their own notice.
				bool isSuccess = result;
				if (!result)
				{
					UnionCup.Messanger message;
					string cuasionMessage;
					bool sceneChange;
					SceneChanger.SceneName nextScene;
					message = UnionCupDataManager.GetInstance().mMessanger;
					cuasionMessage = string.Empty;
					sceneChange = false;
					nextScene = SceneChanger.SceneName.TOP;
					switch (message.mStatusCode)
					{
					// These two statuses only tear down match objects, without a message or scene
					// change here.
					case StatusCode.GUILD_CUP_DAY_NOT_MATCH:
					case StatusCode.GUILD_NOT_FOUND:
						SceneChangeReset();
						break;
					case StatusCode.GUILD_CUP_NOT_JOIN:
						cuasionMessage = TextDataManager.Change(TextDataManager.ERROR_130);
						sceneChange = true;
						nextScene = UnionCupDataManager.mUnionCupTopMenuFromScene;
						isSuccess = true;
						break;
					case StatusCode.GUILD_CUP_NOT_OPEN:
						cuasionMessage = TextDataManager.Change(TextDataManager.ERROR_97);
						sceneChange = true;
						nextScene = UnionCupDataManager.mUnionCupTopMenuFromScene;
						isSuccess = true;
						break;
					case StatusCode.GUILD_CUP_UPPER_LIMIT_TODAY_MATCH:
						cuasionMessage = TextDataManager.Change(TextDataManager.CUPTOP_D_02);
						isSuccess = true;
						break;
					case StatusCode.NOT_ENOUGH_GUILD_POINT:
						cuasionMessage = TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPUSERMAIN3);
						isSuccess = true;
						break;
					default:
						break;
					}
					// Statuses without a message, including the default case, show nothing; only
					// the not-joined and not-open errors leave the scene after the notice is
					// closed.
					if (!string.IsNullOrEmpty(cuasionMessage))
					{
						DialogManager.mInstance.CallAppliDialogBase(
							cuasionMessage,
							BaseDialog.ButtonType.Ok,
							delegate(Dialog dialog, int result2)
							{
								if (sceneChange)
								{
									SceneChangeReset();
									SceneChanger.Instance.SceneChange(nextScene, true);
								}
							}
						);
					}
					m_readyState = ReadyState.IDLE;
				}
				else
				{
					StartCoroutine(changeOpponent());
				}
				// False only for unhandled failures and for the two reset-only statuses.
				return isSuccess;
			});
		}
	}
	
	/// <summary>
	/// Fades out over 0.25 seconds, swaps in the new opponent and rebuilds the screen through init
	/// while hidden, fades back in, then reports the pennant count before the change and the guild
	/// points now.
	/// </summary>
	private IEnumerator changeOpponent()
	{
		Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
		// A frame passes before IsFade is polled for the first time.
		yield return null;
		while (Fader.Instance.IsFade())
		{
			yield return null;
		}
		UnionCupDataManager.GetInstance().UpdateChangeOpponent();
		init();
		Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
		yield return null;
		while (Fader.Instance.IsFade())
		{
			yield return null;
		}
		string pointName = string.Empty;
		int pointId = GameConstantDataManager.Get(GameConstantDataManager.Param.GUILD_POINT_ITEM_ID).intValue;
		ItemData itemData = ItemDataManager.Get(pointId);
		if (itemData != null)
		{
			pointName = itemData.name;
		}
		DialogManager.mInstance.CallAppliDialogBase(
			StringUtility.Format(TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPKICKOFFBEFORE1), UnionCupDataManager.GetInstance().mMessanger.mPreUnionPenant.ToString(), GameStateManager.mUserData.mValue.guild_point.ToString(), pointName),
			BaseDialog.ButtonType.Ok,
			delegate(Dialog dialog, int result)
			{
			}
		);
	}
	
	/// <summary>
	/// Leaves for the menu that matches the game mode; the global lock stops repeated presses, and
	/// Top mode does nothing after taking the lock.
	/// </summary>
	public void OnButtonClickBack()
	{
		if (!ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global))
		{
			return;
		}
		switch (GameStateManager.mGameMode)
		{
		case GameStateManager.GameMode.Career:
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_SITUATION, true);
			break;
		case GameStateManager.GameMode.Cup:
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CUP, true);
			break;
		case GameStateManager.GameMode.Guild:
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION_CUP_USER_MENU, true);
			break;
		case GameStateManager.GameMode.FriendlyMatch:
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FRIENDLY_MATCH, true);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Replaces every panel with the stats panel and registers it with the back button manager;
	/// GoToResultScene reverses both.
	/// </summary>
	public void GoToStatsWindow()
	{
		eCommons.SetActive(false);
		eMatch.SetActive(false);
		eResult.SetActive(false);
		eStats.SetActive(true);
		BackButtonManager.Instance.AddList(eStats, false);
	}
	
	public void GoToResultScene()
	{
		eResult.SetActive(true);
		eCommons.SetActive(true);
		eStats.SetActive(false);
		BackButtonManager.Instance.DeleteList(eStats);
		// After the first junior league tutorial match the result window gets its tutorial next
		// button.
		if (IsTutorialJunior1LeagueNumber(1))
		{
			e_ResultWindowManager.SetTutorialNextButton();
		}
	}
	
	/// <summary>
	/// Shows post-match rewards one dialog at a time. Each dialog's callback clears its source and
	/// calls this method again, so the order is: drop item plus guild point gain, then raid
	/// rewards, then guild cup items, then the guild score window or the return to the mode.
	/// </summary>
	public void GoToDropWindow()
	{
		int guildPoint = 0;
		UserData user = GameStateManager.mUserData.mValue;
		UserData beforeRefineUser = GameStateManager.mUserData.mPrevValue;
		// Guild points gained are the difference between the current and previous user data; for
		// example 130 against 100 adds an award of 30 guild point items.
		guildPoint = (user.guild_point - beforeRefineUser.guild_point);
		if ((MatchData.DropItem != null && MatchData.DropItem.get_result != (int)GetItem.SendType.NONE) || guildPoint > 0)
		{
			int count = 0;
			bool displayAward = MatchData.DropItem != null && MatchData.DropItem.get_result != (int)GetItem.SendType.NONE && true;
			if (displayAward)
			{
				count++;
			}
			if (guildPoint > 0)
			{
				count++;
			}
			int index = 0;
			// The array is sized by count, so a drop alone, points alone or both give one or two
			// entries, with the drop first.
			AwardPanel.ITEM_PARAM[] awards = new AwardPanel.ITEM_PARAM[count];
			if (displayAward)
			{
				awards[index] = new AwardPanel.ITEM_PARAM();
				awards[index].target_type = MatchData.DropItem.target_type;
				awards[index].target_value = MatchData.DropItem.target_value;
				awards[index].cnt = MatchData.DropItem.cnt;
				// Only career drops keep the new footballer marker.
				if (GameStateManager.mGameMode == GameStateManager.GameMode.Career)
				{
					awards[index].is_new_footballer = MatchData.DropItem.is_new_footballer;
				}
				else
				{
					awards[index].is_new_footballer = (int)AwardPanel.NEW_FOOTBALLER_TYPE.NONE;
				}
				index++;
			}

			if (guildPoint > 0)
			{
				awards[index] = new AwardPanel.ITEM_PARAM();
				awards[index].target_type = GameConstantDataManager.Get(GameConstantDataManager.Param.TARGET_TYPE_ITEM).intValue;
				awards[index].target_value = GameConstantDataManager.Get(GameConstantDataManager.Param.GUILD_POINT_ITEM_ID).intValue;
				awards[index].cnt = guildPoint;
				awards[index].is_new_footballer = (int)AwardPanel.NEW_FOOTBALLER_TYPE.NONE;
				index++;
			}
			string getItemStr = string.Empty;
			if (displayAward)
			{
				// Picks the dialog message by where the item went; the present box cases share one
				// message and unknown send types use the default.
				GetItem.SendType sendType = (GetItem.SendType)MatchData.DropItem.get_result;
				switch (sendType)
				{
				case GetItem.SendType.PLAYER_FRAME:
				case GetItem.SendType.POSSESSION_ITEM:
					getItemStr = "MSG_RESULT_D_GETAWARD1";
					break;
				case GetItem.SendType.STOCK_YARD:
					getItemStr = "MSG_RESULT_D_GETAWARD2";
					break;
				case GetItem.SendType.PRESENT_BOX_FOR_STOCK_YARD_OVER:
				case GetItem.SendType.PRESENT_BOX_FOR_DUPLICATION_PLAYER:
				case GetItem.SendType.PRESENT_BOX_FOR_POSSESSION_ITEM_OVER:
				case GetItem.SendType.PRESENT_BOX_FOR_BONUS_ITEM:
					getItemStr = "MSG_RESULT_D_GETAWARD3";
					break;
				default:
					getItemStr = "MSG_RESULT_D_GETAWARD1";
					break;
				}
			}
			else
			{
				getItemStr = "MSG_RESULT_D_GETAWARD1";
			}
			DialogManager.mInstance.CallAwardDialog(
				TextDataManager.Change(TextDataManager.MATCH_RESULT_T_DROPAWARD_01),
				TextDataManager.Change(getItemStr),
				awards,
				delegate(Dialog dialog, int result) 
				{
					MatchData.ClearDropItem();
					GoToDropWindow();
				}
			);
		}
		else if (MatchData.RewardsList != null && MatchData.RewardsList.Count > 0)
		{
			AwardPanel.ITEM_PARAM[] awards = new AwardPanel.ITEM_PARAM[MatchData.RewardsList.Count];
			for (int index = 0; index < MatchData.RewardsList.Count; index++)
			{
				awards[index] = new AwardPanel.ITEM_PARAM();
				awards[index].target_type = MatchData.RewardsList[index].target_type;
				awards[index].target_value = MatchData.RewardsList[index].target_value;
				awards[index].cnt = MatchData.RewardsList[index].cnt;
				awards[index].is_new_footballer = (int)AwardPanel.NEW_FOOTBALLER_TYPE.NONE;
			}
			// Raid rewards show every entry, none with a new footballer marker.
			string getItemStr = TextDataManager.MATCH_RESULT_T_RAIDAWARD_02;
			DialogManager.mInstance.CallAwardDialog(
				TextDataManager.Change(TextDataManager.MATCH_RESULT_T_DROPAWARD_01),
				TextDataManager.Change(getItemStr),
				awards,
				delegate(Dialog dialog, int result)
				{
					MatchData.ClearRaidDropItems();
					GoToDropWindow();
				}
			);
		}
		else if (MatchSceneData.GetInstance().mGuildCupGetItems != null && MatchSceneData.GetInstance().mGuildCupGetItems.Count > 0)
		{
			List<GetItem> getItems = MatchSceneData.GetInstance().mGuildCupGetItems;
			int itemCount = getItems.Count;
			AwardPanel.ITEM_PARAM[] awards = new AwardPanel.ITEM_PARAM[itemCount];
			for (int i = 0; i < itemCount; ++i)
			{
				awards[i] = new AwardPanel.ITEM_PARAM();
				awards[i].target_type = getItems[i].target_type;
				awards[i].target_value = getItems[i].target_value;
				awards[i].cnt = getItems[i].cnt;
			}
			DialogManager.mInstance.CallAwardDialog(
			    TextDataManager.Change(TextDataManager.MATCH_RESULT_T_DROPAWARD_01),
			    TextDataManager.Change("MSG_RESULT_D_GETAWARD1"),
			    awards,
			    delegate(Dialog dialog, int result) 
			    {
					MatchSceneData.GetInstance().ResetGuildCupGetItems();
					GoToDropWindow();
				}
			);
		}
		else if (m_type == Type.GUILD)
		{
			// Guild matches with no items left move on to the union score window instead of
			// ReturnAnyMode.
			e_ResultWindowManager.SetUnionScoreResultWindow();
		}
		else
		{
			ReturnAnyMode();
		}
	}
	
	/// <summary>
	/// Returns to the mode's scene after rewards and hides the result panel. Career mode before the
	/// second tutorial match ends goes through the level-up report first.
	/// </summary>
	public void ReturnAnyMode()
	{
		switch (GameStateManager.mGameMode)
		{
		case GameStateManager.GameMode.Career:
			if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END") == false) {
				levelUpProc();
			} else {
				GoToCareerScene();
			}
			break;
		case GameStateManager.GameMode.Cup:
			GoToCupScene();
			break;
		case GameStateManager.GameMode.Guild:
			GoToGuildCup();
			break;
		case GameStateManager.GameMode.FriendlyMatch:
			GoToFriendlyMatchScene();
			break;
		default:
			GoToTopScene();
			break;
		}
		eResult.SetActive(false);
	}
	
	/// <summary>
	/// Start button handler. It is ignored while a tutorial step other than FIRST_MSG or MASK_ONLY
	/// is active or when the global lock is taken; only an idle sequence moves to CHECK_COST, which
	/// Update then processes.
	/// </summary>
	public void GoToFormationScene()
	{
		if (m_tutorialStep != TutorialStep.FIRST_MSG && m_tutorialStep != TutorialStep.MASK_ONLY)
		{
			return;
		}
		if (!ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global))
		{
			return;
		}
		if (m_readyState <= ReadyState.IDLE)
		{
			m_readyState = ReadyState.CHECK_COST;
			Sound.PlayDecideSE();
		}
	}
	
	/// <summary>
	/// Tears down match objects before leaving: destroys the opposing team when the TheGame has
	/// one, destroys the TheGame, resets MatchData, and reloads the default player team only when
	/// an opposing team was destroyed.
	/// </summary>
	public void SceneChangeReset()
	{
		bool isTeamReset = false;
		TheGame game = FindObjectOfType(typeof(TheGame)) as TheGame;
		if (game != null && game.opposingTeam != null)
		{
			TeamManager.mInstance.DestroyOpposingTeam();
			isTeamReset = true;
		}
		if (game != null && game.gameObject != null)
		{
			Destroy(game.gameObject);
		}
		MatchData.ResetData();
		if (isTeamReset)
		{
			TeamManager.mInstance.LoadDefaultPlayerTeam();
		}
	}
	
	/// <summary>
	/// Restarts with the same TheGame: reapplies defaults, marks a rematch, rewinds to the first
	/// cut scene and goes to formation. MatchData is reset after the scene change is requested.
	/// </summary>
	public static void GoToRematch()
	{
		TheGame game = FindObjectOfType(typeof(TheGame)) as TheGame;
		InitTheGame(game); // デフォルトパラメター
		GameStateManager.mIsReMatch = true;
		game.CutSceneIndex = 0;
		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION, true);
		MatchData.ResetData();
	}
	
	public void GoToTopScene()
	{
		SceneChangeReset();
		MenuCommon.Instance.DefaultOnButtonClickReturn();
	}
	
	/// <summary>
	/// Raids go back through GoToCareerRaidScene. Otherwise the destination depends on
	/// CareerDataManager: the league ranking after an official game, the league result during a
	/// league raid, or CareerDataManager's own career scene choice.
	/// </summary>
	public void GoToCareerScene()
	{
		if (m_type == Type.CAREER_RAID)
		{
			GoToCareerRaidScene();
			return;
		}
		SceneChangeReset();
		if (CareerDataManager.Instance.IsPrevCareerLeagueOfficalGame())
		{
			CareerDataManager.Instance.mIsResultRanking = true;
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_RANKING, true);
		}
		else if (CareerDataManager.Instance.IsLeagueRaid())
		{
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_RESULT, true);
		}
		else
		{
			CareerDataManager.Instance.GotoCareerScene();
		}
	}
	
	public void GoToCareerRaidScene()
	{
		SceneChangeReset();
		CareerDataManager.Instance.GotoCareerScene();
	}
	
	public void GoToCupScene()
	{
		SceneChangeReset();
		
		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CUP, true);
	}
	
	/// <summary>
	/// Turns guild uniforms off for the player's team and restarts the uniform update before
	/// leaving; mFinishMatch is set only when leaving the result layout.
	/// </summary>
	public void GoToGuildEventScene()
	{
		SceneChangeReset();
		GameStateManager.Instance.ClearGuildUniform();
		TeamManager.mInstance.mPlayerTeam.mIsUseGuildUniform = false;
		StartCoroutine(TeamManager.mInstance.UpdateTeamUniform());
		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION_CUP_USER_MENU, true);
		if (m_menuType == MenuType.Result)
		{
			UnionCupDataManager.mFinishMatch = true;
		}
	}
	
	public void GoToFriendlyMatchScene()
	{
		SceneChangeReset();
		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FRIENDLY_MATCH, true);
	}
	
	/// <summary>
	/// Like GoToGuildEventScene, but picks the destination from the messenger's schedule state: day
	/// 0 goes to the union scene, an interval to the guild cup top menu, and anything else to the
	/// user menu, which is also used when there is no messenger.
	/// </summary>
	public void GoToGuildCup()
	{
		SceneChangeReset();
		GameStateManager.Instance.ClearGuildUniform();
		TeamManager.mInstance.mPlayerTeam.mIsUseGuildUniform = false;
		StartCoroutine(TeamManager.mInstance.UpdateTeamUniform());
		
		if (m_menuType == MenuType.Result) {
			UnionCupDataManager.mFinishMatch = true;
		}
		
		SceneChanger.SceneName next = SceneChanger.SceneName.UNION_CUP_USER_MENU;
		UnionCupDataManager manager = UnionCupDataManager.GetInstance();
		UnionCup.Messanger messanger;
		if ((messanger = manager.mMessanger) != null)
		{
			// A null schedule id is checked as id 0.
			int guildCupScheduleId = messanger.mCurrentGuildCupScheduleId ?? 0;
			if (messanger.GetGuildCupDay(guildCupScheduleId) == 0)
			{
				next = SceneChanger.SceneName.UNION;
			}
			else if (messanger.GetGuildCupInterval(guildCupScheduleId))
			{
				next = SceneChanger.SceneName.UNION_CUP_TOP_MENU;
			}
		}
		SceneChanger.Instance.SceneChange(next, true);
	}
	
	/// <summary>
	/// Sets defaults on a TheGame before each match or rematch: the match type from game mode and
	/// cup type, the public stadium unless the debug menu overrides it, and cleared mIsYaocho and
	/// is2ndHalf. Callers overwrite the stadium afterwards for career, cup and guild matches.
	/// </summary>
	public static void InitTheGame(TheGame game)
	{
		if (game == null)
		{
			return;
		}
		switch (GameStateManager.mGameMode)
		{
		// Top mode leaves matchType as it was.
		case GameStateManager.GameMode.Top:
			break;
		case GameStateManager.GameMode.Career:
			game.matchType = TheGame.MatchType.CareerMatch;
			switch (GameStateManager.mIsCareerMatchType)
			{
			case GameStateManager.CareerMatchType.Official:
				break;
			case GameStateManager.CareerMatchType.Friend:
				break;
			case GameStateManager.CareerMatchType.Raid:
				game.matchType = TheGame.MatchType.CareerRaidMatch;
				break;
			}
			break;
		case GameStateManager.GameMode.Cup:
			switch (GameStateManager.mCurrentCupData.cup_type)
			{
			case CupType.CUP:
				game.matchType = TheGame.MatchType.RepresentationGame;
				break;
			case CupType.CHALLENGE:
				game.matchType = TheGame.MatchType.RepresentationGame;
				break;
			case CupType.REGULATION:
				game.matchType = TheGame.MatchType.RegulationRepresentationGame;
				break;
			default:
				game.matchType = TheGame.MatchType.RepresentationGame;
				break;
			}
			break;
		case GameStateManager.GameMode.Guild:
			game.matchType = TheGame.MatchType.GuildMatch;
			break;
		case GameStateManager.GameMode.FriendlyMatch:
			game.matchType = TheGame.MatchType.FriendlyMatch;
			break;
		}
		game.stadiumID = (int)StadiumType.STADIUM_PUBLIC;
		if (DebugMenu.IsDebugEnable(DebugMenu.ParamName.DebugStadiumID))
		{
			game.stadiumID = DebugMenu.carrer_stadium_id;
		}
		
		game.mIsYaocho = false;
		game.is2ndHalf = false;
	}
	
	/// <summary>
	/// Builds the career opponent. NPC opponents in the tutorial phase get a plain NPC team with
	/// the player's nationality; outside it, the NPC's footballers first get corrections computed
	/// from the club's stored status before a normal opposing team is instantiated. Human opponents
	/// are instantiated directly.
	/// </summary>
	private void createCareerOpponentTeam()
	{
		CareerDataManager manager = CareerDataManager.Instance;
		MatchData.OpponentEmblemId = manager.mEmblemNo;
		MatchData.OpponentDivisionId = 0;
		OpponentData opponent = manager.mOpponentData;
		if (manager.mOpponentType == OpponentType.NPC)
		{
			NpcClubData npcData = NpcClubDataManager.Get(opponent.user.user_id);
			if (opponent != null)
			{
				if (isTutorialCareerMode()) {
					int nationalityId = GameStateManager.mUserData.mValue.nationality_id.Value;
					
					TeamManager.InstantiateNPCTeam(npcData, opponent.user_team.formation_id, nationalityId);
				} else {
					OfficialGameNpcClubId npcOpponent = manager.GetNpcClubStatus();
					if (npcOpponent != null)
					{
						NpcParamCorrection.NpcParamCorrectionData correctionParam = new NpcParamCorrection.NpcParamCorrectionData();
						correctionParam.ClubPower = npcOpponent.club_power;
						// The ten field footballer ids in team order; a field player's index here
						// selects the matching row of FieldPlayerParam.
						int[] footballers = new int[]
						{
							(int)manager.mOpponentData.user_team.user_footballer_id1.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id2.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id3.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id4.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id5.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id6.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id7.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id8.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id9.Value,
							(int)manager.mOpponentData.user_team.user_footballer_id10.Value
						};
						int teamPower = 0;
						// Team power is the sum of GetTotal over every opponent footballer before
						// corrections; for example totals of 300 and 250 give 550.
						for (int i = 0; i < manager.mOpponentData.user_footballers.Length; ++i)
						{
							teamPower += manager.mOpponentData.user_footballers[i].GetTotal();
						}
						correctionParam.TeamPower = teamPower;
						correctionParam.FootballerID = footballers;
						correctionParam.FootballerIDKeeper = (int)manager.mOpponentData.user_team.user_footballer_id_keeper.Value;
						correctionParam.Skill1Level = npcOpponent.skill1_level;		// [skill_1_skll_type]スキルのレベル値
						correctionParam.Skill2Level = npcOpponent.skill2_level;		// [skill_2_skll_type]スキルのレベル値
						correctionParam.Skill3Level = npcOpponent.skill3_level;		// [skill_3_skll_type]スキルのレベル値
						correctionParam.SetplaySkillLevel = npcOpponent.setplay_skill_level;	// [ラフプレー, 集中力, 冷静, スライディング, セットプレースキル]スキルのレベル値
						NpcParamCorrection npcParamCorrection = new NpcParamCorrection();
						// SetNpcParamCorrection fills FieldPlayerParam and GoalkeeperParam from
						// these inputs and the formation.
						npcParamCorrection.SetNpcParamCorrection(ref correctionParam, manager.mOpponentData.user_team.formation_id);
						NpcParamCorrection.FieldPlayerCorrectionParam[] fieldParam = correctionParam.FieldPlayerParam;
						NpcParamCorrection.GoalkeeperCorrectionParam keeperParam = correctionParam.GoalkeeperParam;
						for (int i = 0; i < manager.mOpponentData.user_footballers.Length; ++i)
						{
							// Skill levels are applied to every footballer, keeper included,
							// before the stat corrections.
							manager.mOpponentData.user_footballers[i].SetNpcSkillLevel(correctionParam);
							// The keeper gets all six keeper corrections. Field players get the
							// values from fieldParam[j], indexed by their place in
							// footballers.
							if (manager.mOpponentData.user_footballers[i].commonData.position_id == Player.category.GK)
							{
								int[] param = keeperParam.Param;
								manager.mOpponentData.user_footballers[i].dynamicData.toughness += param[0];	// タフネス
								manager.mOpponentData.user_footballers[i].dynamicData.saving += param[1];	// セーブ力
								manager.mOpponentData.user_footballers[i].dynamicData.jump += param[2];	// ジャンプ
								manager.mOpponentData.user_footballers[i].dynamicData.positioning += param[3];	// ポジショニング
								manager.mOpponentData.user_footballers[i].dynamicData.reaction += param[4];	// リフレックス（反応）
								manager.mOpponentData.user_footballers[i].dynamicData.coarching += param[5];	// コーチング(つなぎ）
							}
							else
							{
								// A field player whose id is not in footballers gets no stat
								// correction.
								for (int j = 0; j < footballers.Length; ++j)
								{
									if (footballers[j] == manager.mOpponentData.user_footballers[i].footballer_id)
									{
										int[] param = fieldParam[j].Param;
										manager.mOpponentData.user_footballers[i].dynamicData.finish += param[0];	// フィニッシュ
										manager.mOpponentData.user_footballers[i].dynamicData.heading += param[1];	// 競り合い
										manager.mOpponentData.user_footballers[i].dynamicData.control += param[2];	// コントロール
										manager.mOpponentData.user_footballers[i].dynamicData.assist += param[3];	// アシスト
										manager.mOpponentData.user_footballers[i].dynamicData.vision += param[4];	// キーパス
										manager.mOpponentData.user_footballers[i].dynamicData.defense += param[5];	// ディフェンス
										manager.mOpponentData.user_footballers[i].dynamicData.tackle += param[6];	// 守備力
										manager.mOpponentData.user_footballers[i].dynamicData.kick_power += param[7];	// ドライブシュート
										manager.mOpponentData.user_footballers[i].dynamicData.kick_accuracy += param[8];	// キックの正確性
										manager.mOpponentData.user_footballers[i].dynamicData.speed += param[9];	// スピード
										manager.mOpponentData.user_footballers[i].dynamicData.toughness += param[10];	// タフネス
										manager.mOpponentData.user_footballers[i].dynamicData.stamina += param[11];	// 体力
										break;
									}
								}
							}
						}
					}
					// Runs after the corrections have been written into mOpponentData, and even
					// when no NPC status was found.
					Team opponentTeam = TeamManager.InstantiateOpposingTeam(manager.mOpponentData, manager.mOpponentType);
					if (opponentTeam != null)
					{
						opponentTeam.mNpcTeamSource = manager.mNpcOpponent;
					}					
				}

			}
		}
		else
		{
			TeamManager.InstantiateOpposingTeam(manager.mOpponentData, manager.mOpponentType);
		}
	}
	
	/// <summary>
	/// Sets the opponent emblem and division, then instantiates an NPC team with the player's
	/// nationality when the cup has NPC club data, otherwise a cup team from the opponent data.
	/// </summary>
	private void createCupOpponentTeam()
	{
		MatchData.OpponentEmblemId = GameStateManager.mCurrentCupData.mOpponentData.user.emblem_item_id.Value;
		MatchData.OpponentDivisionId = GameStateManager.mCurrentCupData.mOpponentData.user.division_id;
		NpcClubData npc = GameStateManager.mCurrentCupData.mOpponentNpcClubData;
		if (npc != null)
		{
			int nationalityId = GameStateManager.mUserData.mValue.nationality_id.Value;
			TeamManager.InstantiateNPCTeam(npc, npc.formation_id, nationalityId);
		}
		else
		{
			TeamManager.InstantiateOpposingTeam(GameStateManager.mCurrentCupData.mOpponentData, OpponentType.CUP_TEAM);
		}
	}

	/// <summary>
	/// Guild opponent: builds OpponentData from the guild cup opponent record and marks guild
	/// uniforms only when both the field and keeper uniform lists arrived with the helper reply.
	/// </summary>
	private void createGuildOpponentTeam()
	{
		MatchData.OpponentEmblemId = UnionCupDataManager.mOpponent.other_user.emblem_item_id;
		MatchData.OpponentDivisionId = UnionCupDataManager.mOpponent.other_user.division_id;
		OpponentData opponentData = new OpponentData(UnionCupDataManager.mOpponent.other_user.GetConvertUserData(), UnionCupDataManager.mOpponent.user_team, UnionCupDataManager.mOpponent.user_footballers);
		Team opponentGuildTeam;
		opponentGuildTeam = TeamManager.InstantiateOpposingTeam(opponentData, OpponentType.CUP_TEAM);
		if ((UnionCupDataManager.mOpponentFieldGuildUniformItems != null)
			&& (UnionCupDataManager.mOpponentKeeperGuildUniformItems != null)
		) {
			opponentGuildTeam.mIsUseGuildUniform = true;
		}
	}
	
	/// <summary>
	/// Friendly opponent: emblem, division and team all come from m_FriendlyMatchOpponentData.
	/// </summary>
	private void createFriendlyMatchOpponentTeam()
	{
		MatchData.OpponentEmblemId = MatchSceneData.GetInstance().m_FriendlyMatchOpponentData.user.emblem_item_id.Value;
		MatchData.OpponentDivisionId = MatchSceneData.GetInstance().m_FriendlyMatchOpponentData.user.division_id;
		TeamManager.InstantiateOpposingTeam(MatchSceneData.GetInstance().m_FriendlyMatchOpponentData, OpponentType.CUP_TEAM);
	}
	
	/// <summary>
	/// Requests helpers before a cup match. Tutorial cups load the user's helper setting, other
	/// cups except challenge cups load the schedule's helper list, and challenge cups or a null cup
	/// type go straight to GO_TO_NEXT with no helpers.
	/// </summary>
	private void getCupFriend()
	{
		GameStateManager.mCurrentCupData.cup_helpers = null;
		CupResult cup = GameStateManager.mCurrentCupData.mResult;
		if ( cup.cup_type != null && cup.cup_type.Value == (int)CupType.TUTORIAL ) {
			new MessageGetUserCupHelperSetting(callbackMessageGetUserCupHelperSetting).Send();
			m_readyState = ReadyState.WAIT_NETWORK_MESSAGE;
		}
		else 
		{
			if (cup.cup_type != null && cup.cup_type.Value != (int)CupType.CHALLENGE)
			{
				string officialDate = GameStateManager.mCurrentCupData.official_date;
				new MessageGetCupHelpers(callbackMessageGetCupHelpers, cup.cup_type.Value, cup.target_schedule_value, cup.target_phase_id, null, officialDate).Send();
				m_readyState = ReadyState.WAIT_NETWORK_MESSAGE;
			}
			else
			{
				m_readyState = ReadyState.GO_TO_NEXT;
			}
		}
	}
	
	/// <summary>
	/// Stores helpers and proceeds on success. A missing schedule shows a notice and returns to the
	/// cup scene, with the state still waiting meanwhile; other errors return to idle.
	/// </summary>
	private bool callbackMessageGetCupHelpers(Core.NetworkMessage message)
	{
		MessageGetCupHelpers casted = (MessageGetCupHelpers)message;
		if (casted.IsSuccess)
		{
			GameStateManager.mCurrentCupData.cup_helpers = casted.mHelpers;
			m_readyState = ReadyState.GO_TO_NEXT;
			return true;
		}
		if (casted.Status == StatusCode.CUP_SCHEDULE_NOT_FOUND)
		{
			DialogManager.mInstance.CallAppliDialogBase(
				TextDataManager.Change(TextDataManager.CUPMENU_D_06),
				BaseDialog.ButtonType.OkClose,
				delegate(Dialog dialog, int result)
				{
					GoToCupScene();
				}
			);
			return true;
		}
		m_readyState = ReadyState.IDLE;
		return false;
	}
	
	/// <summary>
	/// Keeps only the returned helpers whose user id is among the five configured helper ids, in
	/// the order of those ids: ids 7 and 3 with helpers 3, 7 and 9 give 7 then 3. With no match
	/// cup_helpers stays null.
	/// </summary>
	private bool callbackMessageGetUserCupHelperSetting(Core.NetworkMessage message)
	{
		MessageGetUserCupHelperSetting casted = (MessageGetUserCupHelperSetting)message;
		if (casted.IsSuccess)
		{
			GameStateManager.mCurrentCupData.cup_helpers = null;
			int[] cupHelperUserIds = new int[]
			{
				casted.mCupHelperUserId1,
				casted.mCupHelperUserId2,
				casted.mCupHelperUserId3,
				casted.mCupHelperUserId4,
				casted.mCupHelperUserId5
			};
			for (int i = 0; i < cupHelperUserIds.Length; ++i)
			{
				if (casted.mHelpers != null)
				{
					for (int j = 0; j < casted.mHelpers.Count; ++j)
					{
						if (cupHelperUserIds[i] == casted.mHelpers[j].other_user.user_id)
						{
							if (GameStateManager.mCurrentCupData.cup_helpers == null)
							{
								GameStateManager.mCurrentCupData.cup_helpers = new List<CupHelper>();
							}
							GameStateManager.mCurrentCupData.cup_helpers.Add(casted.mHelpers[j]);
						}
					}
				}
			}
			m_readyState = ReadyState.GO_TO_NEXT;
			return true;
		}
		m_readyState = ReadyState.IDLE;
		return false;
	}

	/**
	 *  ギルドカップのヘルパー情報を要求
	 **/
	private void getGuildCupFriend()
	{
		// Day 0 means no guild cup day is running: an error dialog sends the player back to the
		// stored scene and the sequence returns to idle.
		int guildCupDay = UnionCupDataManager.GetInstance().GetGuildCupDay();
		if (guildCupDay == 0)
		{
			DialogManager.mInstance.CallAppliDialogBase(
				TextDataManager.Change(TextDataManager.ERROR_97),
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
					SceneChanger.Instance.SceneChange(UnionCupDataManager.mUnionCupTopMenuFromScene, true);
				}
			);
			m_readyState = ReadyState.IDLE;
		}
		else
		{
			// Previous helpers are dropped before the request, which carries the cup day and the
			// transaction key.
			GameStateManager.mCurrentCupData.cup_helpers = null;
			new MessageGetGuildCupHelpers(callbackMessageGetGuildCupHelpers, UnionCupDataManager.mGuildCupDay, null, UnionCupDataManager.mTransactionKey).Send();
			m_readyState = ReadyState.WAIT_NETWORK_MESSAGE;
		}
	}
	
	/// <summary>
	/// Converts each guild helper into a CupHelper, stores both teams' uniform items, updates guild
	/// uniforms, and enables the player's guild uniform only when both field and keeper lists are
	/// present; the uniform coroutine runs either way.
	/// </summary>
	private bool callbackMessageGetGuildCupHelpers(Core.NetworkMessage message)
	{
		MessageGetGuildCupHelpers casted = (MessageGetGuildCupHelpers)message;
		if (casted.IsSuccess)
		{
			GameStateManager.mCurrentCupData.cup_helpers = new List<CupHelper>();
			foreach (GuildHelper guild in casted.mHelpers)
			{
				CupHelper cupHelper = new CupHelper();
				cupHelper.other_user = guild.other_user;
				cupHelper.user_footballer = guild.user_footballer;
				GameStateManager.mCurrentCupData.cup_helpers.Add(cupHelper);
			}
			UnionCupDataManager.mOpponentFieldGuildUniformItems = casted.mOpponentFieldGuildUniformItems;
			UnionCupDataManager.mOpponentKeeperGuildUniformItems = casted.mOpponentKeeperGuildUniformItems;
			UnionCupDataManager.mFieldGuildUniformItems = casted.mFieldGuildUniformItems;
			UnionCupDataManager.mKeeperGuildUniformItems = casted.mKeeperGuildUniformItems;
			GameStateManager.Instance.UpdateGuildUniform(UnionCupDataManager.mFieldGuildUniformItems);
			GameStateManager.Instance.UpdateGuildUniform(UnionCupDataManager.mKeeperGuildUniformItems);
			if (UnionCupDataManager.mFieldGuildUniformItems != null
				&& UnionCupDataManager.mKeeperGuildUniformItems != null)
			{
				TeamManager.mInstance.mPlayerTeam.mIsUseGuildUniform = true;
			}
			StartCoroutine(TeamManager.mInstance.UpdateTeamUniform());
			m_readyState = ReadyState.GO_TO_NEXT;
			return true;
		}
		m_readyState = ReadyState.IDLE;
		return false;
	}

	public Type GetMatchType()
	{
		return m_type;
	}

	/// <summary>
	/// Tutorial career return path: builds a level-up report from the user data saved before the
	/// match against the new data. After the report closes it sets the career match save flag in
	/// the stated tutorial window and returns to career. Without saved previous data nothing
	/// happens.
	/// </summary>
	private void levelUpProc() {
		UserData					userDataPrev;

		userDataPrev = GameStateManager.mTutorialUserDataPrev;
		if (userDataPrev == null) {						// 本番でやってはいけない奴
			return;
		}

		Dictionary<long, OwnedFootballerData> ownedFootballerDataPrev	= GameStateManager.mOwnedFootballerData.mValue;
		Dictionary<long, OwnedFootballerData> ownedFootballerDataAfter	= MatchSceneData.GetInstance().mUser_footballers;

		bool	reported = false;
		LevelUpReportList report = new LevelUpReportList();
		reported |= report.AutoAddClubLevelUp(userDataPrev, MatchSceneData.GetInstance().mNewUserData);
		reported |= report.AutoAddFootballerLevelUp(ownedFootballerDataPrev, ownedFootballerDataAfter);
		report.SetTitle(TextDataManager.Change(TextDataManager.MATCH_RESULT_D_LAYOUT_02));		// 暫定文字
		report.StartReport(delegate() {
			if ((SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_2") == true) 
				&& (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END") == false)) { // チュートリアルのジュニア一部ラストの試合で、まだドロップを見てない(=まだドロップが出てない)
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_CAREER_MATCH_2");
				// The save data is sent from here only when tutorial saving is not defined as
				// server-side.
				if ( ! TutorialData.Define.SERVER_SAVE ) {
					SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(null);
				}
			}
			GoToCareerScene();
			m_tutorialMsgIndex = 0;
		});

		// 試合後の選手データで上書き
		foreach(long uuid in MatchSceneData.GetInstance().mUser_footballers.Keys) {
			// The owned footballer data is overwritten right after the report starts, not inside
			// its callback.
			GameStateManager.OverwriteOwnedFootballerData(MatchSceneData.GetInstance().mUser_footballers[uuid]);
		}
	}

	/**
	 * チュートリアルクリア報酬4選手ドロップしない場合はコーチドリンク発行
	 */
	private void drawCoachItemDialog() {
		// Builds a single GetItem locally with the present box send type and a count of 1, shows
		// it, then returns to career when the dialog closes.
		List<GetItem>		getItemList	= new List<GetItem>();

		GetItem				getItem = new GetItem();

		getItem.get_result		= (int)GetItem.SendType.PRESENT_BOX_FOR_POSSESSION_ITEM_OVER;
		getItem.target_type		= GameConstantDataManager.GetConstantData(GameConstantDataManager.Param.TARGET_TYPE_ITEM).intValue;
		getItem.target_value	= 2008;					// コーチングドリンク
		getItem.cnt				= 1;

		getItemList.Add(getItem);

		StartCoroutine(DialogManager.mInstance.CallGetItemDialog(getItemList, delegate(Dialog dialogAward, int resultAward) {
			GoToCareerScene();
		}));

	}

	/// <summary>
	/// Shows the items from a save reply, or the fallback item dialog when the reply has none;
	/// either way the player returns to career when the dialog closes.
	/// </summary>
	private void callDropItems(Core.NetworkMessage message)
	{
		MessageSaveUser casted = (MessageSaveUser)message;
		
		if(casted.mGetItems != null) {
			StartCoroutine(DialogManager.mInstance.CallGetItemDialog(casted.mGetItems, delegate(Dialog dialogAward, int resultAward) {
				GoToCareerScene();
			}));
		} else {
			drawCoachItemDialog();
		}

		m_tutorialMsgIndex = 0;
	}


	/// <summary>
	/// Chains secretary messages: each close increments m_tutorialMsgIndex and opens the next
	/// message while the index is inside the list, so with one entry it shows once when started
	/// from index 0.
	/// </summary>
	private void callTutorialSecretaryDialog2070() {
		string[] msgList = { "MSG_TUTORIAL_S_SECRETARY00270" };

		DialogManager.mInstance.CallSecretaryDialog(
			TextDataManager.Change(TextDataManager.TOP_S_ADVICE),
			GameStateManager.GetAssistantMessage(msgList[m_tutorialMsgIndex]),
			delegate(Dialog dialog, int result)
			{
				m_tutorialMsgIndex ++;
				if ((m_tutorialMsgIndex >= 0 ) && (m_tutorialMsgIndex < msgList.Length)) {
					callTutorialSecretaryDialog2070();
				}
			},
			false
		);
	}
	/// <summary>
	/// Same overlay as the MASK_ONLY case of maskSetting, but for any button and hint object.
	/// </summary>
	public void SetTutorialButtonObject(GameObject tutorialObj, GameObject baseButtonObj) {
		baseButtonObj.GetComponent<Button>().enabled = true;
		GameObject eneabledObj = TutorialManager.GetInstance().SetButton(baseButtonObj, true);
		eneabledObj.GetComponent<Button>().enabled = true;
		GameObject obj2 = TutorialManager.mInstance.CloneObject(tutorialObj, true);
		obj2.SetActive(true);
	}

	/// <summary>
	/// Public counterpart of matchSceneTutorialMaskClose.
	/// </summary>
	public void DisableTutorialObjct() {
		if (TutorialManager.GetInstance ().IsSetMask ()) {
			TutorialManager.GetInstance ().EndMask ();
		}
		if (TutorialManager.GetInstance ().IsSetButton ()) {
			TutorialManager.GetInstance ().EndButton ();
		}
	}
	
	/// <summary>
	/// True for official career leagues with ids up to TUTORIAL_LEAGUE_ID_MAX, inclusive.
	/// </summary>
	public bool IsTutorialLeague() {
		bool		ret		= false;

		if ((m_type == Type.CAREER_OFFICIAL) && (CareerDataManager.Instance.GetLeagueId() <= TUTORIAL_LEAGUE_ID_MAX )) {
			ret = true;
		}

		return ret;
	}
	
	/// <summary>
	/// True when an official career match is the given step of the junior tutorial league; step 2
	/// matches num 2 only while the league id is JUNIOR_1_LEAGUE_ID. A num above the league's step
	/// count is false at once.
	/// </summary>
	public bool IsTutorialJunior1LeagueNumber(int num) {
		bool		ret		= false;
		
		if (m_type == Type.CAREER_OFFICIAL) {
			if (num > CareerDataManager.Instance.mLeagueStepMax) { // 進捗数が試合数を超えている
				return ret;
			}
			if ((CareerDataManager.Instance.GetLeagueId() == JUNIOR_1_LEAGUE_ID) && (CareerDataManager.Instance.mLeagueStepNum == num)) { // チュートリアルのジュニア一部&所属リーグの試合数が一致する
				ret = true;
			}
		}

		return ret;
	}
	public bool IsTutorialSenior1LeagueNumber(int num) {
		return IsTutorialLeagueAndMatchNumber(SENIOR_1_LEAGUE_ID, num);
	}
	public bool IsTutorialExcellence1LeagueNumber(int num) {
		return IsTutorialLeagueAndMatchNumber(EXCELLENCE_1_LEAGUE_ID, num);
	}
	public bool IsTutorialArgentina1LeagueNumber(int num) {
		return IsTutorialLeagueAndMatchNumber(ARGENTINA_1_LEAGUE_ID, num);
	}
	/// <summary>
	/// General form of the junior check for any league id.
	/// </summary>
	public bool IsTutorialLeagueAndMatchNumber(int ieague_id, int num) {
		bool		ret		= false;
		
		if (m_type == Type.CAREER_OFFICIAL) {
			if (num > CareerDataManager.Instance.mLeagueStepMax) { // 進捗数が試合数を超えている
				return ret;
			}
			if ((CareerDataManager.Instance.GetLeagueId() == ieague_id) && (CareerDataManager.Instance.mLeagueStepNum == num)) { // 指定リーグ&所属リーグの試合数が一致する
				ret = true;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Title bar texts: e_TitleText gets the explanatory line or the result heading, e_Text the
	/// main title from SettingTitleText.
	/// </summary>
	[Serializable]
	public class TitleBar
	{
		public Text							e_Text;
		public Text							e_TitleText;
	}
	
	[Serializable]
	public class TextObject
	{
		public GameObject					e_Object;
		public Text							e_Text;

		/// <summary>
		/// Both helpers do nothing when their reference is null.
		/// </summary>
		public void SetActive(bool active) {
			if (e_Object != null) {
				e_Object.SetActive(active);
			}
		}
		public void SetText(string text) {
			if (e_Text != null) {
				e_Text.text = text;
			}
		}
	}

	[Serializable]
	public class RawImageObject
	{
		public GameObject					e_Object;
		public RawImage						e_RawImage;
	}

	[Serializable]
	public class ImageObject
	{
		public GameObject					e_Object;
		public Image						e_Image;
	}

	/// <summary>
	/// One side of the shared header; m_Ranking and m_GuildRanking are alternatives chosen by match
	/// type.
	/// </summary>
	[Serializable]
	public class PlayerObject
	{
		public TextObject					m_Ranking;
		public TextObject					m_GuildRanking;
		public RawImageObject				m_Emblem;			// エンブレム
		public RawImageObject				m_GuildEmblem;
		public GameObject					m_GuildEmblemObject;
		public ImageObject					m_Flag;				// 国旗
		public TextObject					m_Name;				// クラブ名
		public TextObject					m_UnionName;		// ギルド名
		public TextObject					m_Score;			// 戦績ラベル
		public TextObject					m_Point;			// 戦績の値
		public TextObject					m_PlayerTitle;
	}

	/// <summary>
	/// Shared header for both sides plus the deadline and world cup grade parts.
	/// </summary>
	[Serializable]
	public class CommonObject
	{
		public PlayerObject					m_Player;
		public PlayerObject					m_Opponent;
		public ImageObject					m_Time;
		public TextObject					m_TimeText;
		public RawImageObject				m_Grade;
	}
	

	/// <summary>
	/// One pre-match info panel; MatchObject holds a normal and a centred copy for each side.
	/// </summary>
	[Serializable]
	public class InfoObject
	{
		public TextObject					m_LV;
		public TextObject					m_DIV;
		public TextObject					m_HomeTown;
		public TextObject					m_Position;
		public TextObject					m_TeamPower;
	}
	
	/// <summary>
	/// Pre-match panel: costs, guild level bonus and opponent change control, plus four info panels
	/// of which settingMatchText shows one per side.
	/// </summary>
	[Serializable]
	public class MatchObject
	{
		public TextObject					m_Cost;
		public TextObject					m_PennantCost;
		public TextObject					m_LvBonus;
		public LockImage					e_ChangeOpponent;
		public TextObject					m_ChangeOpponentCost;
		
		public InfoObject					m_Player = new InfoObject();
		public InfoObject					m_PlayerCenter = new InfoObject();
		public InfoObject					m_Opponent = new InfoObject();
		public InfoObject					m_OpponentCenter = new InfoObject();
		
		/// <summary>
		/// Shows the change cost against current guild points and locks the button when the cost is
		/// higher; cost 20 with 15 points locks it, and with 20 points it stays open.
		/// </summary>
		public void SettingChangeOpponent()
		{
			int changeCost = GameConstantDataManager.Get(GameConstantDataManager.Param.GUILD_CUP_CHANGE_COST).intValue;
			int guildPoint = GameStateManager.mUserData.mValue.guild_point;
			m_ChangeOpponentCost.e_Text.text = StringUtility.Format(TextDataManager.Change(TextDataManager.GUILDCUP_T_ENEMYCHANGE2), changeCost.ToString(), guildPoint.ToString());
			bool isChangeOpponentLock = changeCost > guildPoint;
			e_ChangeOpponent.mLocked = isChangeOpponentLock;
		}
	}
}
