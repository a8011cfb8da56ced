/*
 * Runs the cup menu scene as a state machine held in m_nowState. Awake registers the scene with
 * SceneChanger, looks up the tutorial status ids by name into shared static fields, and puts a
 * texture from a local asset bundle onto two record panels. Start sets INIT, and Update then calls
 * the update method for the current state each frame, so INIT leads to CupInit. OnEnable chooses
 * between a full CupInit and rebuilding the cup menu from GameStateManager.mCurrentCupData.
 * SetActive(false) resets the back callback, closes info webviews and drops the cup master, except
 * in club information mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CupScene : SceneBaseInMenuCommon
{
    public CupOldRankSelectChallenge e_oldRankSelectChallenge;
    public CupRankingBase e_oldRanking;
    public CupRankingBase e_nowRanking;
    public CupMatchList e_matchList;
    public StatsWindowManager e_statsWindowManager;

    public LockButton e_LockBtnMenuNext;

    public GameObject e_tutorialPhaseTapCorsor;
    public GameObject e_tutorialInfoButtonTapCorsor;
    public GameObject e_tutorialGetReadyTapCorsor;
    public GameObject e_tutorialCupCanvas;
    public GameObject e_tutorialCupCanvasCamera;
    public Text e_tutorialCupSecretaryText;
    public GameObject e_tutorialCupSecWindowButtonDown;

    public Image e_tutorialCupPictures00Frame;

    /// <summary>
    /// Holds 25 rows of 18 flags each, the same count as the e_cupObjAll array declared below.
    /// </summary>
    protected static readonly bool[,] OBJ_FLG_TBL = new bool[,]
    {
        { true, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { true, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        true, false, false, true },
        { true, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        true, false, false, true },
        { true, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { true, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { false, true, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { false, false, true, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, false },
        { false, false, false, true, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { false, false, false, false, true, false, false,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, true, false,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, false, true,
        false, false, false, false, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, false, false,
        true, false, false, false, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, false, false,
        false, true, false, false, false, false, false,
        false, false, false, true },
        { true, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, false },
        { false, false, false, false, false, false, false,
        false, false, true, false, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, false, false,
        false, false, false, true, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, false, false,
        false, false, false, true, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, false, false,
        false, false, false, true, false, false, false,
        false, false, false, true },
        { false, false, false, false, false, false, false,
        false, false, false, false, false, false, true,
        false, false, false, true },
        { false, false, false, false, false, false, false,
        false, true, false, false, false, false, false,
        false, false, false, false },
        { false, false, false, false, false, false, false,
        false, false, false, true, false, false, false,
        false, false, false, false },
        { false, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, true, false },
        { false, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, false },
        { false, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, false },
        { false, false, false, false, false, false, false,
        false, false, false, false, false, false, false,
        false, false, false, false }
    };

    static int PHASE_MAX = 4;
    static readonly int PANEL_WIDTH = 522;
    static readonly float MOVABLE_FRAME = 6.0f;
    static readonly int OLD_CUP_PANEL_ID = -1;
    static readonly string BIG_ANIM_NAME = "ScaleBig";
    static readonly string SMALL_ANIM_NAME = "ScaleSmall";
    static readonly string SLIDE_IN_ANIM_NAME = "In";
    static readonly string LAST_RANK_OUT_ANIM_NAME = "LastRankOut1";
    static readonly string LAST_RANK_IN_ANIM_NAME_2 = "Wait";
    static readonly string LAST_RANK_OUT_ANIM_NAME_2 = "WaitOut";

    static readonly string PANEL_PREFAB = "Scene/Cup/Prefab/CupTopPanel";
    /// <summary>
    /// The {0} placeholder takes a number through string.Format, so Awake's call with 1 yields
    /// "panel_cup1".
    /// </summary>
    static readonly string CUP_ASSET_TOP_PANEL_NAME = "panel_cup{0}";
    static readonly string CUP_ASSET_PHASE_NATIONAL_PANEL_NAME = "panel_cup_phase_national";
    static readonly string CUP_ASSET_PHASE_CONTINENT_PANEL_NAME = "panel_cup_phase_continent";
    static readonly string CUP_ASSET_PHASE_WORLD_PANEL_NAME = "panel_cup_phase_world";
    static readonly string CUP_ASSET_PHASE_REGULATION_PANEL_NAME = "panel_cup_phase_regulation";
    static readonly string CUP_ASSET_PHASE_BEGINNER_PANEL_NAME = "panel_cup_phase_beginner";
    static readonly string CUP_ASSET_PHASE_TUTORIAL_PANEL_NAME = "panel_cup_phase_tutorial";
    static readonly string CUP_ASSET_RESULT_NAME = "language_cup";
    static readonly string CUP_ASSET_GRADE_ICON_NAME = "cup_grade_icon";
    static readonly string CUP_ASSET_GRADE_BAND_NAME = "cup_grade_band";
    static readonly string CUP_ASSET_GO_TO_NEXT_NAME = "TelopNextStage";
    static readonly string CUP_ASSET_CONGRATULATION_NAME = "TelopCongratulations";
    static readonly string CUP_IMAGE_PHASE_NATIONAL_BASE_NAME = "PanelCupNationalPhase0";
    static readonly string CUP_IMAGE_PHASE_CONTINENT_BASE_NAME = "PanelCupContinentPhase0";
    static readonly string CUP_IMAGE_PHASE_WORLD_BASE_NAME = "PanelCupWorldPhase0";
    static readonly string CUP_IMAGE_PHASE_REGULATION_BASE_NAME = "PanelCupRegulationPhase0";
    static readonly string CUP_IMAGE_PHASE_BEGINNER_BASE_NAME = "PanelCupBeginnerPhase0";
    static readonly string CUP_IMAGE_PHASE_TUTORIAL_BASE_NAME = "PanelCupTutorialPhase0";

    public InfoWebObj[] eInfoWebObj = new InfoWebObj[4];
    /// <summary>
    /// Awake reads entry 3's scrollObjChild and OnEnable reads entry 9's mainPanelId, so both
    /// entries must be assigned in the scene before those methods run.
    /// </summary>
    public CupScene.CupObj[] e_cupObjAll = new CupScene.CupObj[18];
    public LabelToggle[]  e_LabelToggle = new LabelToggle[4];
    public LastResultAnimObj e_lastResultAnimObj = new LastResultAnimObj();

    /// <summary>
    /// TUTORIAL_CUP_NUM_PICTURE is declared further down, but static initializers finish before any
    /// instance field initializer runs, so this array still gets length 3.
    /// </summary>
    public Image[] e_tutorialCupPictures = new Image[TUTORIAL_CUP_NUM_PICTURE];

    /// <summary>
    /// Starts at MAX and keeps that value until other code assigns a state.
    /// </summary>
    protected LAST_RANK_STATE m_lastRankState = LAST_RANK_STATE.MAX;
    protected int m_msgCharaNum = 2;
    protected CLEAR_TUTORIAL_STATE m_clearTutorialState = CLEAR_TUTORIAL_STATE.MAX;

    /// <summary>
    /// Entry 0 is empty, so the letters S through G sit at indexes 1 to 8.
    /// </summary>
    protected static readonly string[] GRADE_WORD =
        new string[]{
            string.Empty,
            "S",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
        };

    protected CHAMPIONSHIP_STATE m_championshipState = CHAMPIONSHIP_STATE.MAX;
    protected RENTAL_STATE m_rentalState = RENTAL_STATE.MAX;

    /// <summary>
    /// These ids are shared by every instance and stay 0 until Awake resolves them by name, so code
    /// that reads them before Awake sees 0.
    /// </summary>
    public static int TUTORIAL_STATUS_CUP_1_1 = 0;
    public static int TUTORIAL_STATUS_CUP_1_2 = 0;
    public static int TUTORIAL_STATUS_CUP_1_3 = 0;
    public static int TUTORIAL_STATUS_CUP_1_4 = 0;
    public static int TUTORIAL_STATUS_CUP_1_5 = 0;
    public static int TUTORIAL_STATUS_CUP_2_1 = 0;
    public static int TUTORIAL_STATUS_CUP_2_2 = 0;
    public static int TUTORIAL_STATUS_CUP_2_3 = 0;
    public static int TUTORIAL_STATUS_CUP_2_4 = 0;
    public static int TUTORIAL_STATUS_CUP_2_5 = 0;
    public static int TUTORIAL_STATUS_BEGINNER_CUP = 0;
    public static int TUTORIAL_STATUS_BEGINNER_END = 0;
    public static int TUTORIAL_STATUS_CLEAR_TUTORIAL = 0;

    /// <summary>
    /// Awake sets these two to the first cup tutorial id and the beginner cup id.
    /// </summary>
    private static int TUTORIAL_STATUS_CUP_STATE = 0;
    private static int TUTORIAL_STATUS_BEGINNER_CUP_STATE = 0;

    public static readonly int FINAL_PHASE_IN_COUNTRY = 4;
    public static readonly int FINAL_PHASE_CONTINENT = 2;
    public static readonly int FINAL_PHASE_WORLD = 2;
    public static readonly int FINAL_PHASE_REGULATION = 4;
    public static readonly int FINAL_PHASE_TUTORIAL = 2;
    public static readonly int FINAL_PHASE_BEGINNER = 2;

    /// <summary>
    /// Start moves m_nowState from STATE_MAX to INIT. m_prevState is read in the WAIT_FADE_OUT
    /// branch of Update.
    /// </summary>
    protected STATE m_nowState = STATE.STATE_MAX;
    protected STATE m_prevState = STATE.STATE_MAX;
    protected STATE m_nextState = STATE.STATE_MAX;

    /// <summary>
    /// In WAIT_SLIDE_OUT, Update polls m_IsFinish on this controller and calls StartSlideIn once
    /// the slide-out ends.
    /// </summary>
    protected AnimationControler m_slideOutCtrl = new AnimationControler();
    protected static readonly string[] BADGE_STR =
        new string[]{
            "MSG_CUPMENU_T_01",
            "MSG_CUPMENU_T_02",
            "MSG_CUPMENU_T_03",
            "MSG_CUPMENU_T_04",
            "MSG_CUPMENU_T_06",
            "MSG_PHASEMENU_T_01",
            "MSG_PHASEMENU_T_02",
            "MSG_PHASEMENU_T_04"
        };
    public static readonly int RANK_OUT_BOARDER = 99999;
    public static readonly int TUTORIAL_CUP_PHASE_MAX_GAMES = 5;
    public static readonly int TUTORIAL_BOARDER_LINE = 6;
    public static readonly int TUTORIAL_CUP_SCHEDULE_ID = 1;

    static readonly string[] CLEAR_TUTORIAL_DEMO_MSG = new string[]{
        "MSG_TUTORIAL_S_SECRETARY78300",
        "MSG_TUTORIAL_S_SECRETARY78310",
        "MSG_TUTORIAL_S_SECRETARY78320",
        "MSG_TUTORIAL_S_SECRETARY78330",
        "MSG_TUTORIAL_S_SECRETARY78340"
    };

    protected PossibilityCupInfo m_posCupInfo;
    protected PossibilityCupInfo m_chgRegistCupInfo;
    protected CurrentCup m_selectCurrentCup;

    /// <summary>
    /// -1 is the starting value, and Start sets it to -1 again on each scene start.
    /// </summary>
    protected int m_registPanelId = -1;
    protected int m_selectPanelNum = 0;
    protected int m_phasePanelNum = 0;
    protected int m_rankCupPanelNum = 0;
    protected int m_rankCupPanelId = 0;
    protected int m_cupSelectPanelId = 0;
    protected int m_infoPanelId;

    protected CupClosingTime m_menuClosingTime;

    protected List<int> m_cupSelectPanelIdList;
    protected List<CupType> m_cupSelectPanelTypeList;

    protected CUP_STATE m_cupProgressState;

    protected bool m_isRankCup = false;
    protected bool m_isNormalCupEntryPeriod = false;
    protected bool m_isSelectEndPhasePanel = false;

    protected List<CupResult> m_oldCupResultNormal;
    protected List<CupResult> m_oldCupResultChallenge;
    protected int? m_oldRankTargetPhaseId = null;

    protected CupResult m_nowCupResult;

    protected List<FinishedCupResult> m_lastCupResult;
    protected int m_lastCupListId;
    protected int m_lastRankAwardCount;
    protected int m_lastCampaignListCount;
    protected int m_lastCampaignAwardCount;

    protected bool m_isLastCampaignOnly;
    protected bool m_isBeginnerCupPhase2Lose;
    protected bool m_isLastRankInGrade;
    protected bool m_isPlayLastRankInGrade;

    protected INFO_BTN m_currentBtnId;

    protected int m_tutorialCupMessageCount;
    protected string m_tutorialCupMessage;
    public static readonly int TUTORIAL_CUP_NUM_PICTURE = 3;

    protected int m_tutorial_msg_cnt = 0;
    protected bool m_first_info_flg = false;

    protected ChampionshipController m_championship_ctrl;

    /// <summary>
    /// While this is true, the WAIT_RESPONSE branch of Update polls GameTotalDataManager. It is
    /// cleared on the first frame that setup succeeds, so the follow-up step runs only once.
    /// </summary>
    protected bool m_isSetupMasterCup;
    protected bool m_isOpenWebview;
    protected int m_send_get_cup_rank_users_type;
    protected int m_send_get_cup_rank_users_schedule_id;
    protected int? m_send_get_cup_rank_users_phase_id;
    protected SNSPostTrigger mPostTrigger;

    /// <summary>
    /// Both auto-scroll ids start at -1.
    /// </summary>
    protected int m_auto_scroll_panel_id_new = -1;
    protected int m_auto_scroll_panel_id_old = -1;

    public void Awake()
    {
        // The scene registers itself with SceneChanger under CUP before anything else in Awake.
        SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CUP, this);
        ActivateScene(false, false);
        // Each status id comes from TutorialsDataManager by name at run time, not from a literal.
        TUTORIAL_STATUS_CUP_1_1 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_START");
        TUTORIAL_STATUS_CUP_1_2 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_1_END");
        TUTORIAL_STATUS_CUP_1_3 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_2_END");
        TUTORIAL_STATUS_CUP_1_4 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_3_END");
        TUTORIAL_STATUS_CUP_1_5 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_4_END");
        TUTORIAL_STATUS_CUP_2_1 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_1_END");
        TUTORIAL_STATUS_CUP_2_2 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_1_END");
        TUTORIAL_STATUS_CUP_2_3 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_2_END");
        TUTORIAL_STATUS_CUP_2_4 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_3_END");
        TUTORIAL_STATUS_CUP_2_5 = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_4_END");
        TUTORIAL_STATUS_BEGINNER_CUP = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_2_END");
        TUTORIAL_STATUS_BEGINNER_END = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END");
        TUTORIAL_STATUS_CLEAR_TUTORIAL = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_CUP_DESCRIPTION");
        // The progress trackers start at the first tutorial cup step and at the beginner cup step.
        TUTORIAL_STATUS_CUP_STATE = TUTORIAL_STATUS_CUP_1_1;
        TUTORIAL_STATUS_BEGINNER_CUP_STATE = TUTORIAL_STATUS_BEGINNER_CUP;

        // If the bundle fails to load and comes back null, the record panels keep their current
        // textures.
        AssetBundle bundleTop = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(string.Format(CUP_ASSET_TOP_PANEL_NAME, 1));
        if (bundleTop != null)
        {
            string templateName = "PanelCupRecord";

            // Two panels are updated, named OldRankTopPanel1 and OldRankTopPanel2 by adding 1 to
            // i.
            for (int i = 0; i < 2; i++)
            {

                GameObject obj = e_cupObjAll[3].scrollObjChild.transform.Find("OldRankTopPanel" + (i + 1)).gameObject;

                if (obj != null)
                {
                    // The same asset is loaded on each pass, so both panels get one texture. The
                    // as-cast gives null if the asset is not a Texture2D.
                    obj.GetComponent<RawImage>().texture = bundleTop.LoadAsset(templateName, typeof(Texture2D)) as Texture2D;
                }
            }
        }

        // Passing true also finds an SNSPostTrigger on inactive children. The trigger starts
        // inactive.
        mPostTrigger = GetComponentInChildren<SNSPostTrigger>(true);
        if (mPostTrigger != null)
        {
            mPostTrigger.IsActive = false;
        }
    }

    /// <summary>
    /// Resets the selected cup info and the registered panel id, then sets INIT so the next Update
    /// runs CupInit.
    /// </summary>
    public void Start()
    {
        m_posCupInfo = null;
        m_registPanelId = -1;
        m_nowState = STATE.INIT;
    }

    private void OnApplicationQuit()
    {
        Destroy(this);
    }

    /// <summary>
    /// One flag per entry of eInfoWebObj. OnEnable clears all of them, so the info webview objects
    /// count as uninitialized after every re-enable.
    /// </summary>
    bool[] m_isInfoWebObjInit = new bool[4];
    public void OnEnable()
    {
        for (int i = 0; i < m_isInfoWebObjInit.Length; i++)
        {
            m_isInfoWebObjInit[i] = false;
        }
        MenuCommon menuCommon = MenuCommon.Instance;
        if (menuCommon != null)
        {
            // Club information mode only sets the menu type, the BGM and the back callback, and
            // skips LoadCupMaster. In CUP_SELECT the default return handler is used, otherwise
            // ClickBackButton.
            if (GameStateManager.mIsClubInformation)
            {
                menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
                Sound.Play(Sound.BGM.ID_006, true);

                if (m_nowState == STATE.CUP_SELECT)
                {
                    menuCommon.SetOnButtonClickReturnCallback(menuCommon.DefaultOnButtonClickReturn);
                }
                else
                {
                    menuCommon.SetOnButtonClickReturnCallback(ClickBackButton);
                }
            }
            else
            {
                // The cup master is loaded on every non-club enable, before any of the branches
                // below.
                LoadCupMaster();
                // The request flag is one-shot. It is cleared before CupInit, so the next enable
                // does not rebuild again unless the flag is set anew.
                if (GameStateManager.mCurrentCupData.mIsRequestInit)
                {
                    GameStateManager.mCurrentCupData.mIsRequestInit = false;
                    menuCommon.SetOnButtonClickReturnCallback(menuCommon.DefaultOnButtonClickReturn);
                    CupInit();
                }
                else if (m_nowState == STATE.STAMEN_SETTING ||
                        m_nowState == STATE.CUP_MENU)
                {
                    // leftTime is an out value of IsWithinTheTime. The && chain reads it only
                    // after the call has assigned it.
                    TimeSpan leftTime;
                    // This check applies only in CUP_MENU with a known closing time. If the window
                    // has closed with leftTime at or below zero (for example 0 seconds left), the
                    // scene rebuilds through CupInit and returns, skipping the restore below.
                    if (
                        m_nowState == STATE.CUP_MENU &&
                        m_menuClosingTime != null &&
                        !GameStateManager.IsWithinTheTime(
                            m_menuClosingTime.m_time_zone,
                            m_menuClosingTime.m_startTime,
                            m_menuClosingTime.m_endTime,
                            out leftTime
                        ) &&
                        leftTime.TotalSeconds <= 0.0
                    ) // ぴったり制限時間だった場合
                    {
                        CupInit();
                        return;
                    }

                    // The default comes from entry 9, so a mainPanelId of 2 gives 3. The tutorial,
                    // beginner and most normal branches replace it through their out parameters.
                    int currentPanelNum = e_cupObjAll[9].mainPanelId + 1;

                    if (m_cupProgressState == CUP_STATE.TUTORIAL)
                    {
                        // A finished tutorial cup cannot be restored, so the whole scene is
                        // rebuilt instead.
                        if (GameStateManager.mCurrentCupData.mIsTutorialEnd)
                        {
                            CupInit();
                            return;
                        }

                        // The tutorial result is set before the phase panel is built from it.
                        SetTutorialCupResult();
                        SetPhasePanelTutorialCup(out currentPanelNum);
                    }
                    else if (m_cupProgressState == CUP_STATE.BEGINNER)
                    {
                        m_nowCupResult = GameStateManager.mCurrentCupData.mResult;
                        SetPhasePanelBeginnersCup(out currentPanelNum);
                    }
                    else
                    {
                        m_nowCupResult = GameStateManager.mCurrentCupData.mResult;
                        // Cup type 3 builds no phase panel, so currentPanelNum keeps the value
                        // taken from entry 9.
                        switch (m_nowCupResult.cup_type.Value)
                        {
                            case 3:
                                break;
                            default:
                                SetPhasePanelCup(out currentPanelNum);
                                break;
                        }
                    }

                    // The menu panel is built only after the phase panel step above.
                    SetMenuPanel();

                    menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
                    menuCommon.SetOnButtonClickReturnCallback(ClickBackButton);

                    Sound.Play(Sound.BGM.ID_006, true);

                    // The state is switched first. The loading circle is then hidden if it is
                    // showing, and a 0.25-second fade-in starts.
                    SetStateAndObj(STATE.CUP_MENU);

                    if (GameStateManager.GetInstance().IsActiveLoadingCircle())
                    {
                        GameStateManager.GetInstance().SetLoadingCircle(false, true);
                    }

                    Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
                }
                else if (m_nowState != CupScene.STATE.INIT)
                {
                    CupInit();
                }
            }
        }
    }

    /// <summary>
    /// isBefore records the earlier activeSelf, so cleanup runs only on a real change from active
    /// to inactive. Calling SetActive(false) again does nothing more.
    /// </summary>
    public override void SetActive(bool active)
    {
        bool isBefore = gameObject.activeSelf;
        gameObject.SetActive(active);

        if (isBefore != active)
        {
            if (!active)
            {
                // In club information mode the method returns early, leaving the back callback,
                // the info webviews and the cup master as they are.
                if (GameStateManager.mIsClubInformation)
                {
                    return;
                }

                // The back callback is reset only when MenuCommon.IsInstance reports an instance.
                if (MenuCommon.IsInstance)
                {
                    MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);
                }

                CloseInfoWebviewAll();
                DestroyCupMaster();
            }
        }
    }

    /// <summary>
    /// States whose case only breaks do no work per frame. BackButtonProc runs at the end of every
    /// frame, except while WAIT_RESPONSE returns early during cup master setup.
    /// </summary>
    public void Update()
    {
        switch( m_nowState )
        {
            // CupInit runs again every frame for as long as m_nowState stays INIT.
            case STATE.INIT: CupInit(); break;
            case STATE.LAST_RANK_RESULT: UpdateLastRankResult(); break;
            case STATE.BEGINNER_CLEAR_TUTORIAL: UpdaterBeginnerClearTutorial(); break;
            case STATE.CHAMPIONSHIP: UpdateChampionship(); break;
            case STATE.CUP_SELECT: UpdateCupSelect(); break;
            case STATE.CUP_INFO: UpdateCupInfo(); break;
            case STATE.CUP_HELP: break;
            case STATE.PRE_REGIST: break;
            case STATE.PHASE_SELECT: UpdatePhaseSelect(); break;
            case STATE.OLD_RANK_TOP: UpdateRankTop(); break;
            case STATE.OLD_RANK_SELECT_CUP: UpdateRankCupSelect(); break;
            case STATE.OLD_RANK_SELECT_CHALLENGE: UpdateRankSelectChallenge(); break;
            case STATE.OLD_RANK_PHASE: UpdateRankPhaseSelect(); break;
            case STATE.OLD_RANK_RANKING: UpdateRankRanking(); break;
            case STATE.OLD_RANK_MATCH: UpdateRankMatch(); break;
            case STATE.CUP_MENU: break;
            case STATE.RENTAL_FROM_FRIEND: UpdateRental(); break;
            case STATE.RENTAL_TO_FRIEND: UpdateRental(); break;
            case STATE.NOW_RANKING: UpdateNowRanking(); break;
            case STATE.NOW_RANK_MATCH: UpdateRankMatch(); break;
            case STATE.STAMEN_SETTING: break;
            case STATE.MATCH_STATS: break;
            case STATE.WAIT_SLIDE_OUT:
                if (m_slideOutCtrl.m_IsFinish) StartSlideIn(); 
                break;
            case STATE.WAIT_FADE_OUT:
                // The state test runs after StartFadeIn. Since m_nowState was WAIT_FADE_OUT before
                // that call, the test can pass only if StartFadeIn has changed the state to
                // CUP_MENU.
                if (!Fader.Instance.IsFade())
                {
                    StartFadeIn();
                    if (m_prevState == STATE.NOW_RANKING && m_nowState == STATE.CUP_MENU)
                    {
                        FirstInfomationCupMenu(true);
                    }
                }
                break;
            case STATE.WAIT_RESPONSE:
                if (m_isSetupMasterCup)
                {
                    // IsSetupSuccess is polled once per frame until it returns true.
                    if (GameTotalDataManager.mInstance.IsSetupSuccess())
                    {
                        m_isSetupMasterCup = false;
                        // If mIsDlAstMaster is set, a dialog is shown instead of continuing with
                        // NextAfterGetCupInfo.
                        if (GameTotalDataManager.mInstance.mIsDlAstMaster)
                        {
                            DialogManager.mInstance.CallAppliDialogBase(
                                    TextDataManager.Change("MSG_COMMON_D_VER_UP_02"),
                                    BaseDialog.ButtonType.Ok,
                                    (d, r) => {
                                        // Only an Ok result sends the player to the title. Other
                                        // results leave the scene as it is.
                                        if (r == (int)BaseDialog.Result.Ok)
                                        {
                                            GameStateManager.GotoTitle(false, false);
                                        }
                                    },
                                    true,
                                    null,
                                    false
                                    );
                        }
                        else
                        {
                            NextAfterGetCupInfo();
                        }
                    }
                    // Returning here skips BackButtonProc for every frame of the setup wait.
                    return;
                }
                break;
        }
        BackButtonManager.Instance.BackButtonProc(this.gameObject);
    }
}
