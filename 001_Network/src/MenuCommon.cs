/*
 * Runs a header and footer menu that outlives scene loads as a lazily created singleton. The
 * header shows user points, money and level, with a set of parts chosen per MENU_TYPE. The footer
 * opens scrollable sub menus of panels, and panel taps send a network request whose callback
 * either changes scene at once or, when a version list comes back, starts a master setup that
 * masterSetupUpdateProc polls before changing scene. Each frame Update drives a four-state show
 * and hide machine and, while enabled, a separate sub-menu machine. Tutorial flags in save data
 * decide which buttons are locked, closed or marked with a tap cursor, and the centered panel of
 * each row is saved and restored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

/// <summary>
/// 表示メニュー共通クラス.
/// </summary>
public partial class MenuCommon : MonoBehaviour
{
    /// <summary>
    /// Calls to this method are removed at compile time unless the MENU_COMMON_DEBUG_LOG symbol is
    /// defined, and their arguments are then not evaluated either; the body is empty in any case.
    /// </summary>
    [System.Diagnostics.Conditional("MENU_COMMON_DEBUG_LOG")]
    private void MenuCommonDebugLog(System.Object message)
    {
    }

    /// <summary>メニュー表示状態</summary>
    private enum MENU_STATE
    {
        /// <summary>
        /// ENABLE is the only state in which enableProc runs the master-setup poll, header and
        /// footer updates and centering, and the only state in which isClickEnable accepts taps.
        /// </summary>
        ENABLE = 0,
        /// <summary>
        /// Entered from SetActiveMenu(false); menuOutProc waits for the header animation and, for
        /// footer or banner types, that animation too before moving on to DISABLE.
        /// </summary>
        MENU_OUT,
        /// <summary>
        /// Idle hidden state: disableProc does nothing, and only SetActiveMenu(true) leaves it.
        /// </summary>
        DISABLE,
        /// <summary>
        /// Entered from SetActiveMenu(true); menuInProc moves back to ENABLE once the in animations
        /// report finished.
        /// </summary>
        MENU_IN
    }
    /// <summary>
    /// Starts in ENABLE, so the menu reacts to taps straight after Awake without playing an in
    /// animation first.
    /// </summary>
    private MENU_STATE          m_state = MENU_STATE.ENABLE;
    /// <summary>
    /// Used as the row index into MENU_ELEMENT_TBL, IS_FOOTER_CTRL and IS_EMBLEM_CTRL, so the
    /// MENU_TYPE enum order has to match the row order of all three tables.
    /// </summary>
    private MENU_TYPE           m_menuType{ get; set; }
    /// <summary>
    /// True from SetActiveMenu until menuInProc or menuOutProc sees every awaited animation finish;
    /// IsSetActiveEnd returns its negation so callers can poll for the end of a transition.
    /// </summary>
    private bool                m_isSetActiveRequest = false;

    /// <summary>Canvasリンク</summary>
    private GameObject m_canvas = null;
    /// <summary>ヘッダーリンク</summary>
    private GameObject m_header = null;
    /// <summary>ヘッダーアニメーション</summary>
    private Animator m_headerAnim = null;
    /// <summary>ヘッダーアニメーション制御</summary>
    private AnimationControler m_headerAnimCtrl = null;

    /// <summary>定期更新タイマー</summary>
    private float m_subUpdateTime;
    /// <summary>ユーザー固定データ更新要求</summary>
    public bool m_isUpdateParam;

    /// <summary>ヘッダー表示要素</summary>
    public GameObject e_TeamEmblemImage;
    /// <summary>
    /// Enabled only while ChangeMenuType has switched to TOP; every other type disables it together
    /// with hiding the emblem image.
    /// </summary>
    public Button e_TeamEmblemButton;
    /// <summary>
    /// Indexed by HeaderTutorialParts in SetHeaderTutorialParts, so the inspector order of this
    /// array has to follow that enum.
    /// </summary>
    public GameObject[] e_HeaderTutorial;
    public Text e_LvText;
    public Text e_ClubNameText;
    /// <summary>
    /// The game and training texts are rewritten once per second by UpdateUserData, while level,
    /// club name, money and point texts are rewritten only when m_isUpdateParam is set.
    /// </summary>
    public Text e_GameText;
    public Text e_TrainingText;
    public Text e_MoneyText;
    public Text e_PointText;

    /// <summary>フッターボタンテキスト</summary>
    private Text m_TopBtnText;
    private Text m_GameBtnText;
    private Text m_TraningBtnText;
    private Text m_TeamBtnText;
    private Text m_ScoutBtnText;
    private Text m_CommunityBtnText;
    private Text m_OthersBtnText;

    public TeamStatus eFrontFormation;
    /// <summary>
    /// Small windows opened by UpdateCost when the matching header touch area is hit; opening any
    /// one of the three closes the other two.
    /// </summary>
    public SmallWindowCost e_SmallWindowGame;
    public SmallWindowCost e_SmallWindowTraning;
    public SmallWindowClubLv e_SmallWindowClubLv;
    /// <summary>
    /// Converts the first touch's screen position into world space for the Physics2D hit test in
    /// UpdateCost, so it has to be the camera that renders the header touch areas.
    /// </summary>
    public Camera e_Camera;
    /// <summary>
    /// Filled with level_supporter_cnt divided by the supporter_cnt that ClubLevelDataManager gives
    /// for the current level.
    /// </summary>
    public Image e_LvGageFront;
    /// <summary>
    /// The front images show the point ratio while it stays at or below 1; above 1 the matching
    /// Over image is shown and the front image is hidden.
    /// </summary>
    public Image e_GameGageFront;
    public Image e_GameGageOver;
    public Image e_TrainingGageFront;
    public Image e_TrainingGageOver;
    /// <summary>
    /// Addressed by index through setHeaderButtonLock: 0 is the back button that mBackButton also
    /// caches, 1 and 3 follow tutorial table entries, 2 is activated and deactivated together with
    /// 1, and 4 is the slot whose lock also tints e_TeamEmblemImage.
    /// </summary>
    public GameObject[] e_HeaderButton;
    /// <summary>
    /// Hidden once TUTORIAL_STATUS_COMPULSORY_END is set (in Awake and after a skip), and
    /// SetActiveTutorialSkipButton no longer touches it from then on.
    /// </summary>
    public GameObject e_SkipButton;
    /// <summary>
    /// Template that SetBackButtonTapCursor clones through TutorialManager; the clone is what gets
    /// shown, while SetBackButtonTapCursorNoMask toggles this object itself.
    /// </summary>
    public GameObject e_BackButtonTapCursor;

    /// <summary>
    /// When set, the next back press that finds no sub menu open also calls
    /// TutorialManager.EndButton, then clears this flag so it happens only once.
    /// </summary>
    private bool m_isBackButtonTapCursorOff;
    /// <summary>
    /// Invoked when the coin shop opened by OnButtonClickBfbCoin closes or is declined.
    /// </summary>
    private CallbackFunc m_itemShopCloseCallback;
    /// <summary>
    /// Set by a network callback that started GameTotalDataManager.SetupAll; while it stays true,
    /// enableProc does nothing each frame except poll masterSetupUpdateProc.
    /// </summary>
    private bool m_isSetupMaster;
    /// <summary>
    /// Tells masterSetupUpdateProc to open club information instead of changing scene when the
    /// pending setup succeeds; it is cleared once that happens.
    /// </summary>
    private bool m_isAfterMasterSetupClubInformation;
    /// <summary>
    /// Back button cached from the first Awake; OnButtonClickReturn ignores presses while this
    /// Button component is disabled.
    /// </summary>
    private Button mBackButton;

    /// <summary>フッターリンク</summary>
    private GameObject m_footer = null;
    /// <summary>フッターアニメーション</summary>
    private Animator m_footerAnim = null;
    /// <summary>フッターアニメーション制御</summary>
    private AnimationControler m_footerAnimCtrl = null;

    /// <summary>フッター状態</summary>
    private FOOTER_MENUS m_currentFooterMenu;
    /// <summary>
    /// Footer on which the current pointer press began, or NUM when no press is in progress; the
    /// pointer handlers only react while it holds a real footer.
    /// </summary>
    private FOOTER_MENUS m_pressedStartFooterMenu;
    /// <summary>
    /// Footer under the pointer during a press; OnPointerExitFooterMenu resets it to NUM, and a
    /// release while it is NUM restores the highlight instead of clicking.
    /// </summary>
    private FOOTER_MENUS m_pressedCurrentFooterMenu;
    /// <summary>
    /// Footer that becomes current when the running open, close or switch animation ends;
    /// subMenuIn, subMenuOut and subMenuInStart set it.
    /// </summary>
    private FOOTER_MENUS m_nextFooterMenu;
    /// <summary>
    /// Footer that belongs to the scene being shown; OnButtonClickReturn closes an open sub menu
    /// back to this footer.
    /// </summary>
    private FOOTER_MENUS m_currentScene;
    /// <summary>
    /// Set when the top footer is pressed outside the top scene, or by ExitMenu for a back press
    /// from TEAM towards TOP; ExitMenu acts on it and clears it before the next scene.
    /// </summary>
    private bool m_isBackToTopScene;
    /// <summary>
    /// Read every frame by dispFooterTapCursor; the cursor is only shown while this is true and
    /// m_footerTapCursor names a footer.
    /// </summary>
    private bool m_footerTapCursorFlag;
    /// <summary>
    /// State of the footer sub menu machine stepped by FooterUpdateProc; isClickEnable rejects taps
    /// in every state except DISABLE and ENABLE.
    /// </summary>
    private FOOTER_SUB_MENU_STATE m_footerSubMenuState;
    /// <summary>
    /// True from the moment a sub menu starts opening until its close animation has finished in
    /// FooterSubMenuOutProc.
    /// </summary>
    private bool m_isFooterMenuOpen;
    /// <summary>
    /// Last footer whose sub menu was opened or closed; ExitMenu reopens it after a return to the
    /// top scene that requested it.
    /// </summary>
    private FOOTER_MENUS m_oldFooterMenu;
    /// <summary>
    /// Set by ExitMenu when it reopened a sub menu, so that the next ChangeMenuType shows the
    /// return part instead of chat once and then clears it.
    /// </summary>
    private bool m_setHeaderParts;
    /// <summary>
    /// Asks ExitMenu to reopen m_oldFooterMenu after returning to the top scene;
    /// DefaultOnButtonClickReturn sets it and ExitMenu sets it for a back press from TEAM.
    /// </summary>
    private bool m_isBackToScene;
    /// <summary>
    /// Passed to BackButtonManager.AddList in subMenuIn; ExitMenu sets it only around its own
    /// reopen call and resets it right after.
    /// </summary>
    private bool m_isBackButtonMemory;
    /// <summary>
    /// Set by every accepted footer press and cleared in ExitMenu; when a back press leads from
    /// TEAM to TOP with no footer press in between, ExitMenu also reopens the old sub menu.
    /// </summary>
    private bool m_isFooterButton;
    /// <summary>
    /// Set when OnButtonClickReturn runs the back callback because no sub menu was open; ExitMenu
    /// reads and clears it.
    /// </summary>
    private bool m_isFooterBackButton;
    /// <summary>
    /// Slot, counted among active panels, of the panel tapped last; computed in isClickEnable and
    /// used by ExitMenu to scroll the row back there on a return to the top scene.
    /// </summary>
    private int m_targetFooterSubMenuMainPanelIdMemory;
    /// <summary>
    /// True from the end of a manual drag until centeringFooterMenu snaps the row onto the centered
    /// slot.
    /// </summary>
    private bool m_centeringFooterMenuFlg;
    /// <summary>
    /// Absolute scroll x at the moment the drag ended; centeringFooterMenu derives its per-frame
    /// step from the distance between this and the target.
    /// </summary>
    private float m_centeringFooterMenuX;
    /// <summary>
    /// Scratch position that ExitMenu computes and writes to the current row when it restores the
    /// remembered slot.
    /// </summary>
    private Vector3 m_footerSubMenuScrollPos;
    /// <summary>
    /// Object named ButtonLocker under the canvas, activated by SceneChange when SceneChanger
    /// accepts a change and deactivated again by StartMenu and ExitMenu.
    /// </summary>
    private GameObject m_buttonLocker;
    /// <summary>
    /// Chat new-arrival icon, toggled every frame by UpdateBadgeIconMessage while the chat window
    /// is closed.
    /// </summary>
    public GameObject e_ChatIcon;
    /// <summary>
    /// Local position of the GAME row as laid out in the prefab; every row's slot n is placed at
    /// this x minus n times PANEL_WIDTH.
    /// </summary>
    private Vector3 m_footerSubMenuScrollDefaultPos;
    /// <summary>
    /// Shown while any sub menu is open or opening, and hidden as soon as one starts closing or
    /// ExitMenu tidies up.
    /// </summary>
    public GameObject e_FooterSubMenuBackGround;
    /// <summary>
    /// Header touch areas that UpdateCost identifies by GameObject name, and that
    /// SetHeaderButtonDisable, SetHeaderGaugeEnable and SetMatchCostButtonEnable switch on or off.
    /// </summary>
    public GameObject e_LvTouchArea;
    public GameObject e_GameTouchArea;
    public GameObject e_TraningTouchArea;

    /// <summary>ヘッダー各パーツリンク(GameObject)</summary>
    private GameObject[] m_headerParts = new GameObject[(int)HEADER_PARTS.NUM];
    /// <summary>
    /// Each Label is the child name under Header that Awake looks up, and each value indexes
    /// m_headerParts; NUM gives the array length and stops the lookup loops.
    /// </summary>
    private enum HEADER_PARTS
    {
        [Label("Back")]             
        FRONT_BACK = 0,        
        [Label("BackMiniGame")]     
        BACK_MINIGAME,
        [Label("Emblem")]           
        EMBLEM,             
        [Label("Return")]           
        RETURN_BUTTON,
        [Label("Chat")]             
        CHAT,
        [Label("Club_Lv")]          
        CLUB_LV,
        [Label("ClubNameText")]     
        CLUB_NAME,
        [Label("Status")]           
        STATUS,                     
        [Label("Front_Top")]        
        FRONT_TOP,     
        [Label("Front_Advertise")]  
        FRONT_ADVERTISE,
        [Label("Front_Formation")]  
        FRONT_FORMATION,       
        [Label("CompulsoryNotices")]
        COMPULSORY_NOTICES,
        NUM                         
    };

    /// <summary>読み込み済みのエンブレムID</summary>
    private int m_headerLoadedEmblem = -1;

    /// <summary>メニュータイプ毎に表示するヘッダー情報の情報テーブル</summary>
    private readonly HEADER_PARTS[][] MENU_ELEMENT_TBL = new HEADER_PARTS[][]
    {
        new HEADER_PARTS[]{ },
        new HEADER_PARTS[]{ HEADER_PARTS.FRONT_BACK, HEADER_PARTS.EMBLEM, HEADER_PARTS.CHAT, HEADER_PARTS.CLUB_LV, HEADER_PARTS.CLUB_NAME, HEADER_PARTS.STATUS, HEADER_PARTS.FRONT_TOP, HEADER_PARTS.COMPULSORY_NOTICES },
        new HEADER_PARTS[]{ HEADER_PARTS.FRONT_BACK, HEADER_PARTS.EMBLEM, HEADER_PARTS.CHAT, HEADER_PARTS.STATUS, HEADER_PARTS.FRONT_ADVERTISE },
        new HEADER_PARTS[]{ HEADER_PARTS.FRONT_BACK, HEADER_PARTS.RETURN_BUTTON, HEADER_PARTS.CHAT, HEADER_PARTS.CLUB_LV, HEADER_PARTS.CLUB_NAME, HEADER_PARTS.STATUS, HEADER_PARTS.FRONT_FORMATION, HEADER_PARTS.COMPULSORY_NOTICES },
        new HEADER_PARTS[]{ HEADER_PARTS.BACK_MINIGAME, HEADER_PARTS.STATUS },
        new HEADER_PARTS[]{ HEADER_PARTS.FRONT_BACK, HEADER_PARTS.RETURN_BUTTON, HEADER_PARTS.CHAT, HEADER_PARTS.CLUB_LV, HEADER_PARTS.CLUB_NAME, HEADER_PARTS.STATUS, HEADER_PARTS.FRONT_TOP, HEADER_PARTS.COMPULSORY_NOTICES },
        new HEADER_PARTS[]{ HEADER_PARTS.FRONT_BACK, HEADER_PARTS.RETURN_BUTTON, HEADER_PARTS.CHAT, HEADER_PARTS.CLUB_LV, HEADER_PARTS.CLUB_NAME, HEADER_PARTS.STATUS, HEADER_PARTS.FRONT_TOP, HEADER_PARTS.COMPULSORY_NOTICES },
        new HEADER_PARTS[]{ HEADER_PARTS.FRONT_BACK, HEADER_PARTS.EMBLEM, HEADER_PARTS.CHAT, HEADER_PARTS.CLUB_LV, HEADER_PARTS.CLUB_NAME, HEADER_PARTS.STATUS, HEADER_PARTS.FRONT_TOP, HEADER_PARTS.COMPULSORY_NOTICES },
    };

    /// <summary>メニュータイプ別Footer表示状態</summary>
    private readonly bool[] IS_FOOTER_CTRL = new bool[(int)MENU_TYPE.NUM]
    {
        false,   //HIDE
        true,        //TOP
        false,       //ADVERTISE
        false,       //FORMATION
        false,        //MINIGAME
        true,        //OTHER
        false,       //OTHER_NOFOOTER
        false,        //NORETURN_NOFOOTER
    };

    /// <summary>エンブレムメニュー制御</summary>
    private readonly bool[] IS_EMBLEM_CTRL = new bool[(int)MENU_TYPE.NUM]
    {
        false,      //HIDE
        true ,      //TOP
        true ,      //ADVERTISE
        false,      //FORMATION
        false,      //MINIGAME
        false,      //OTHER
        false,      //OTHER_NOFOOTER
        false,      //NORETURN_NOFOOTER
    };

    /// <summary>
    /// Drives the ADVERTISE header telop: PreInit in Awake, Init when switching to that type,
    /// CreateMessage and StartAdvertiseTelop after the in animation, UpdateAdvertiseTelop every
    /// enabled frame and EndAdvertiseTelop after the out animation.
    /// </summary>
    [SerializeField] AdvertiseTelopManager m_advertiseTelopManager = new AdvertiseTelopManager();
    /// <summary>
    /// Notices telop for the header rows that include COMPULSORY_NOTICES; InitUserData starts it,
    /// ChangeMenuType restarts or exits it, ExitMenu pauses it and leaving TOP exits it.
    /// </summary>
    [SerializeField] CompulsoryNoticesTelopManager m_compulsoryNoticesTelopManager = new CompulsoryNoticesTelopManager();

    /// <summary>フッター、ヘッダーアニメ定数</summary>
    private readonly string HEADER_FOOTER_ANIM_TRIGGER_IN = "in";
    /// <summary>
    /// Trigger names shared by the header, footer and every sub menu Animator; each Animator's
    /// AnimationControler sets m_IsFinish, and the code clears that flag before every trigger it
    /// sends.
    /// </summary>
    private readonly string HEADER_FOOTER_ANIM_TRIGGER_OUT = "out";

    /// <summary>
    /// マスター確認後の遷移先
    /// </summary>
    private SceneChanger.SceneName m_afterMasterSetupScene = SceneChanger.SceneName.INVALID;

    /// <summary>
    /// Top以外の画面から、Topに戻った時、Topの機能を有効にするため、MenuCommonのデータを変更するかどうか
    /// </summary>
    private SceneChanger.SceneName m_nextScene = SceneChanger.SceneName.INVALID;

    /// <summary>
    /// フッターボタン
    /// </summary>
    private GameObject[] m_FooterButton = new GameObject[(int)FOOTER_MENUS.NUM];
    /// <summary>
    /// Per-footer cursor objects found under each button as TutorialTapHereN, where N is one more
    /// than the footer index; dispFooterTapCursor activates at most one of them.
    /// </summary>
    private GameObject[] m_FooterTapCursor = new GameObject[(int)FOOTER_MENUS.NUM];
    /// <summary>
    /// Per-footer objects found under each button as FooterN with the same one-based numbering,
    /// handed out by GetFooterMenuArrow.
    /// </summary>
    private GameObject[] m_FooterArrow = new GameObject[(int)FOOTER_MENUS.NUM];
    /// <summary>
    /// Footer that setFooterTapCursor picked to carry the tutorial cursor; NUM means no footer has
    /// one.
    /// </summary>
    private FOOTER_MENUS m_footerTapCursor = FOOTER_MENUS.NUM;

    /// <summary>
    /// フッターメニュー情報
    /// </summary>
    private GameObject[] m_footerMenu = new GameObject[(int)FOOTER_MENUS.NUM];
    /// <summary>
    /// Animators of the footer buttons, played or triggered into Normal, Pressed or Highlighted by
    /// the pointer handlers and FooterMenuButtonAnimationSetting.
    /// </summary>
    private Animator[] m_footerMenuAnim = new Animator[(int)FOOTER_MENUS.NUM];

    /// <summary>
    /// Footer order: each Label is a child name in the footer prefab, each value indexes every
    /// per-footer array, and NUM also serves as the no-footer value in several fields.
    /// </summary>
    public enum FOOTER_MENUS
    {
        [Label("Top")] TOP = 0,
        [Label("Game")] GAME,
        [Label("Training")] TRAINING,
        [Label("Team")] TEAM,
        [Label("Scout")] SCOUT,
        [Label("Community")] COMMUNITY,
        [Label("Others")] OTHERS,
        NUM,
    }

    /// <summary>
    /// Destination slot of a pending auto scroll, set by isClickEnable; -1 when no auto scroll is
    /// pending.
    /// </summary>
    private int m_targetFooterSubMenuMainPanelId = -1;
    /// <summary>
    /// Slot the row was centered on when the auto scroll started; together with the target it fixes
    /// the step size for the whole scroll.
    /// </summary>
    private int m_oldFooterSubMenuMainPanelId = -1;

    /// <summary>次の遷移先</summary>
    public enum NextCareerMode
    {
        /// <summary>
        /// Mapped to a scene by the switch at the end of SetCareerDataFromApi: CAREER to CAREER,
        /// CAREER_RAID to CAREER_RAID and CAREER_MATCH to MATCH.
        /// </summary>
        CAREER = 0,
        CAREER_RAID,
        CAREER_MATCH,
    }

    /// <summary>チュートリアルメッセージ4120のビルド配列</summary>
    private readonly string[] TUTORIAL_MESSAGE_4120_TBL = new string[]
    {
        "MSG_TUTORIAL_S_SECRETARY20030",
        "MSG_TUTORIAL_S_SECRETARY20040",
    };

    /// <summary>バッジ・ロック・キーアイコン更新用情報</summary>
    private MenuCommon.BadgeInfo m_BadgeInfo = new MenuCommon.BadgeInfo();

    /// <summary>
    /// フッター押下時のサブメニューの情報
    /// </summary>
    [SerializeField] private FooterSubMenu[] e_FooterSubMenu = new FooterSubMenu[(int)FOOTER_MENUS.NUM];

    /// <summary>
    /// Badge slot counts for the entire, individual and daily training panels;
    /// updateBadgeDispToTraining hides every slot from the first unused one up to these limits.
    /// </summary>
    private static readonly int ENTIRE_TRAINING_BADGE_NUM_MAX = 2;
    private static readonly int INDIVIDUAL_TRAINING_BADGE_NUM_MAX = 2;
    private static readonly int DAILY_TRAINING_BADGE_NUM_MAX = 2;
    /// <summary>
    /// Width of one panel slot in scroll units: slot n sits at default x minus n*522, and hiding a
    /// panel in Awake shifts the panels to its right by this much.
    /// </summary>
    private static readonly int PANEL_WIDTH = 522;
    /// <summary>
    /// Length of every FooterSubMenu.panel array and the upper panel bound that UpdateLockDisp and
    /// UpdateBadgeDisp check before indexing.
    /// </summary>
    private static int SUB_MENU_MAX = 16;
    /// <summary>
    /// Child name of panel i inside a row, formatted with two digits, so panel 3 is looked up as
    /// FooterMenu03.
    /// </summary>
    private static readonly string FOOTER_SUBMENU_PANEL_NAME = "FooterMenu{0:00}";
    /// <summary>
    /// Length of each panel's badge array and the bound UpdateBadgeDisp checks before touching a
    /// badge slot.
    /// </summary>
    private static int SUB_MENU_BADGE_MAX = 4;

    /// <summary>ロック有効ダイアログメッセージ</summary>
    private static string SUB_LOCK_MESSAGE_1 = "MSG_TUTORIAL_D_ROCK01";
    /// <summary>
    /// The nested badge types return these two lock dialog text keys from their UseLockMessage
    /// methods.
    /// </summary>
    private static string SUB_LOCK_MESSAGE_3 = "MSG_TUTORIAL_D_ROCK03";

    /// <summary>
    /// バナーの共通クラスを取得する。
    /// </summary>
    [SerializeField] private AdvertiseBannerManager m_advertiseBannerManager = new AdvertiseBannerManager();

    #region Singleton
    /// <summary>
    /// Assigned in Awake by the first instance; any later instance destroys itself in its own
    /// Awake.
    /// </summary>
    private static MenuCommon m_instance = null;
    /// <summary>
    /// Resources path of the menu prefab that Instance loads and instantiates on first access.
    /// </summary>
    private static readonly string PREFAB_NAME = "Common/MenuCommon/MenuCommon";
    /// <summary>フッターボタンのオブジェクト名</summary>
    private static readonly string[] s_buttonName = new string[] { "Top", "Game", "Training", "Team", "Scout", "Community", "Others" };
    /// <summary>
    /// Creates the menu on first access: Instantiate runs the clone's Awake, which assigns
    /// m_instance, so the getter can return it straight afterwards.
    /// </summary>
    public static MenuCommon Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject loadedMenuCommon = Resources.Load(PREFAB_NAME) as GameObject;
                // The returned clone isn't kept here; its Awake has already stored it in
                // m_instance.
                Instantiate(loadedMenuCommon);
            }
            return m_instance;
        }
    }
    public static bool IsInstance
    {
        get
        {
            return (m_instance != null);
        }
    }
    /// <summary>
    /// Destroys the singleton's GameObject and forgets it, so the next Instance access loads a
    /// fresh menu from the prefab with all state reset.
    /// </summary>
    public static void InstanceClear()
    {
        if (m_instance != null)
        {
            Destroy(m_instance.gameObject);
            m_instance = null;
        }
    }
    #endregion

    /// <summary>
    /// MonoBehaviourイベント:初期化
    /// </summary>
    private void Awake()
    {
        // Only the first MenuCommon survives; a second one destroys its own GameObject before
        // touching any shared state.
        if (m_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        // Kept across scene loads, which is why the remembered footer, slots and navigation flags
        // carry over from one scene to the next.
        DontDestroyOnLoad(gameObject);
        m_instance = this;

        m_state                 = MENU_STATE.ENABLE;
        m_menuType              = MENU_TYPE.TOP;
        m_isSetActiveRequest    = false;

        // Canvas, Header, its Animator and AnimationControler, and every header part have to exist
        // in the prefab, since the rest of the setup builds on them.
        m_canvas = transform.Find("Canvas").gameObject;
        if (m_canvas == null)
        {
            return;
        }

        m_header = m_canvas.transform.Find("Header").gameObject;
        if (m_header == null)
        {
            return;
        }
        m_header.SetActive(true);

        m_headerAnim = m_header.GetComponent<Animator>();
        if (m_headerAnim == null)
        {
            return;
        }
        m_headerAnimCtrl = m_header.GetComponent<AnimationControler>();
        if (m_headerAnimCtrl == null)
        {
            return;
        }

        // Every header part is looked up by its label and switched off first, then only the parts
        // listed for the starting TOP type are switched back on.
        foreach (HEADER_PARTS parts in Enum.GetValues(typeof(HEADER_PARTS)))
        {
            if (parts == HEADER_PARTS.NUM)
            {
                break;
            }

            string name = ((HEADER_PARTS)parts).GetLabel();
            m_headerParts[(int)parts] = m_header.transform.Find(name).gameObject;
            if (m_headerParts[(int)parts] == null)
            {
                return;
            }
            m_headerParts[(int)parts].SetActive(false);
        }

        // MENU_ELEMENT_TBL holds one row per MENU_TYPE in enum order; for TOP it turns on
        // FRONT_BACK, EMBLEM, CHAT, CLUB_LV, CLUB_NAME, STATUS, FRONT_TOP and COMPULSORY_NOTICES.
        foreach (var elm in MENU_ELEMENT_TBL[(int)m_menuType])
        {
            m_headerParts[(int)elm].SetActive(true);
        }

        //シーン遷移してもバックボタン情報を保持するために初回ボタン情報をフィールドに格納しておく
        if(mBackButton == null)
        {
            // Index 0 of e_HeaderButton is the same back button that SetBackButtonEnable and
            // SetBackButtonTapCursor address as slot 0.
            mBackButton = e_HeaderButton[0].GetComponent<Button>();
        }

        // One-time preparation of the advertise telop; the per-switch Init happens later in
        // initHeaderMenu.
        m_advertiseTelopManager.PreInit();


        // Builds the footer and fills the footer button, cursor, arrow and animator arrays, which
        // FooterMenuButtonAnimationSetting and setFooterBtnDisable need later.
        LoadAndBindFooterMenu();

        // TOP starts as the current footer and scene footer, and NUM in both press fields means no
        // pointer press is in progress.
        m_currentFooterMenu = FOOTER_MENUS.TOP;
        m_pressedStartFooterMenu = FOOTER_MENUS.NUM;
        m_pressedCurrentFooterMenu = FOOTER_MENUS.NUM;
        m_currentScene = m_currentFooterMenu;
        m_isBackToTopScene = false;
        m_isBackToScene = false;
        m_isBackButtonMemory = false;
        m_isFooterButton = false;
        m_isFooterBackButton = false;
        m_nextFooterMenu = FOOTER_MENUS.TOP;
        m_footerSubMenuState = FOOTER_SUB_MENU_STATE.DISABLE;
        m_isFooterMenuOpen = false;
        m_oldFooterMenu = FOOTER_MENUS.TOP;
        m_setHeaderParts = false;

        m_buttonLocker = m_canvas.transform.Find("ButtonLocker").gameObject;
        if (m_buttonLocker == null)
        {
            return;
        }
        m_buttonLocker.SetActive(false);

        GameObject footerSubMenu = m_canvas.transform.Find("FooterSubMenu").gameObject;
        if (footerSubMenu == null)
        {
            return;
        }
        else
        {
            footerSubMenu.SetActive(true);
        }

        // The GAME row's prefab position is taken as the default for every row, so all rows are
        // expected to start at the same x.
        m_footerSubMenuScrollDefaultPos = e_FooterSubMenu[(int)FOOTER_MENUS.GAME].scrollMenu.transform.localPosition;
        e_FooterSubMenuBackGround.SetActive(false);

        // When this first GameStateManager flag is set, GAME panel 2 and OTHERS panel 0 are hidden
        // and their rows compacted; the IsDisableOthers block below does the same for OTHERS panel
        // 2.
        if(GameStateManager.mIsReviewMode)
        {
            GameObject targetItem = e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[2].e_Panel;
            targetItem.SetActive(false);
            RectTransform targetRectTranfrom = targetItem.GetComponent<RectTransform>();
            float maxScrollWidth = 0;
            // Each panel to the right of the hidden one moves one slot left, for example from x
            // 1044 to 522, and the x of the last panel moved in array order is kept to size the
            // row.
            foreach(var itemPanel in e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel)
            {
                if (itemPanel == null)
                {
                    continue;
                }
                if(itemPanel.e_Panel == null)
                {
                    continue;
                }
                if(itemPanel.e_Panel == targetItem)
                {
                    continue;
                }
                RectTransform rectTranfrom = itemPanel.e_Panel.GetComponent<RectTransform>();
                
                if(targetRectTranfrom.anchoredPosition3D.x < rectTranfrom.anchoredPosition3D.x)
                {
                    rectTranfrom.anchoredPosition3D = new Vector3(rectTranfrom.anchoredPosition3D.x - PANEL_WIDTH, rectTranfrom.anchoredPosition3D.y, rectTranfrom.anchoredPosition3D.z);
                    maxScrollWidth = rectTranfrom.anchoredPosition3D.x;
                }
            }
            RectTransform scrollMenuRectTransform = e_FooterSubMenu[(int)FOOTER_MENUS.GAME].scrollMenu.GetComponent<RectTransform>();
            // Content width becomes that x plus half the screen width; if no panel had to move it
            // is half the screen width alone.
            scrollMenuRectTransform.sizeDelta = new Vector2(maxScrollWidth + CommonParam.GAME_SCREEN_WIDTH / 2f, scrollMenuRectTransform.sizeDelta.y);
            
            targetItem = e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel[0].e_Panel;
            targetItem.SetActive(false);
            targetRectTranfrom = targetItem.GetComponent<RectTransform>();
            maxScrollWidth = 0;
            foreach (var itemPanel in e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel)
            {
                if (itemPanel == null)
                {
                    continue;
                }
                if (itemPanel.e_Panel == null)
                {
                    continue;
                }
                if (itemPanel.e_Panel == targetItem)
                {
                    continue;
                }
                RectTransform rectTranfrom = itemPanel.e_Panel.GetComponent<RectTransform>();

                if (targetRectTranfrom.anchoredPosition3D.x < rectTranfrom.anchoredPosition3D.x)
                {
                    rectTranfrom.anchoredPosition3D = new Vector3(rectTranfrom.anchoredPosition3D.x - PANEL_WIDTH, rectTranfrom.anchoredPosition3D.y, rectTranfrom.anchoredPosition3D.z);
                    maxScrollWidth = rectTranfrom.anchoredPosition3D.x;
                }
            }
            scrollMenuRectTransform = e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].scrollMenu.GetComponent<RectTransform>();
            scrollMenuRectTransform.sizeDelta = new Vector2(maxScrollWidth + CommonParam.GAME_SCREEN_WIDTH / 2f, scrollMenuRectTransform.sizeDelta.y);
        }
        // Same compaction as above, applied to OTHERS panel 2, and it runs after the block above
        // if both flags are set.
        if(GameStateManager.IsDisableOthers)
        {
            GameObject targetItem = e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel[2].e_Panel;
            targetItem.SetActive(false);
            RectTransform targetRectTranfrom = targetItem.GetComponent<RectTransform>();
            float maxScrollWidth = 0;
            foreach (var itemPanel in e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel)
            {
                if (itemPanel == null)
                {
                    continue;
                }
                if (itemPanel.e_Panel == null)
                {
                    continue;
                }
                if (itemPanel.e_Panel == targetItem)
                {
                    continue;
                }
                RectTransform rectTranfrom = itemPanel.e_Panel.GetComponent<RectTransform>();

                if (targetRectTranfrom.anchoredPosition3D.x < rectTranfrom.anchoredPosition3D.x)
                {
                    rectTranfrom.anchoredPosition3D = new Vector3(rectTranfrom.anchoredPosition3D.x - PANEL_WIDTH, rectTranfrom.anchoredPosition3D.y, rectTranfrom.anchoredPosition3D.z);
                    maxScrollWidth = rectTranfrom.anchoredPosition3D.x;
                }
            }
            RectTransform scrollMenuRectTransform = e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].scrollMenu.GetComponent<RectTransform>();
            scrollMenuRectTransform.sizeDelta = new Vector2(maxScrollWidth + CommonParam.GAME_SCREEN_WIDTH / 2f, scrollMenuRectTransform.sizeDelta.y);
        }

        // Restores every row to its saved slot, so it has to run after
        // m_footerSubMenuScrollDefaultPos was read above.
        centeringFooterMenuInit();

		// Fills the mode and description texts of every panel from their text keys once at
		// startup.
		initFooterSubMenuText();

        // ユーザーデータを取得し、表示を更新する
        InitUserData();

        // Once the compulsory tutorial has ended the skip button is hidden here, and
        // SetActiveTutorialSkipButton never shows it again.
        bool isEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END"); 
        if(isEnd)
        {
            e_SkipButton.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the back-navigation flags and the centering state, then places each of the GAME
    /// through COMMUNITY rows on the slot stored in save data.
    /// </summary>
    private void centeringFooterMenuInit()
    {
        m_oldFooterMenu = FOOTER_MENUS.TOP;
        m_setHeaderParts = false;
        m_isBackToScene = false;
        m_isFooterButton = false;
        m_isFooterBackButton = false;
        m_targetFooterSubMenuMainPanelIdMemory = 0;
        m_centeringFooterMenuFlg = false;
        m_centeringFooterMenuX = 0.0f;
        m_footerSubMenuScrollPos = m_footerSubMenuScrollDefaultPos;

        Vector3 targetEventPos = new Vector3(0.0f, 0.0f, 0.0f);
        // i runs from GAME to COMMUNITY (1 to 5) and reads m_FooterMenu[i-1], so save data holds
        // five slots with TOP and OTHERS left out; saveFooterMenu writes back with the same
        // mapping.
        for (int i = (int)FOOTER_MENUS.GAME; i < (int)FOOTER_MENUS.OTHERS; i++)
        {
            e_FooterSubMenu[i].mainPanelId = SaveDataManager.Data.m_FooterMenu[i - 1];
            // Slot 2 with a default x of 0 puts the row at x -1044; y and z are set to 0 instead
            // of being kept from the prefab.
            targetEventPos.x = m_footerSubMenuScrollDefaultPos.x - (e_FooterSubMenu[i].mainPanelId * PANEL_WIDTH);
            e_FooterSubMenu[i].scrollMenu.transform.localPosition = targetEventPos;
        }
    }

    /// <summary>
    /// Re-enabling the object marks the fixed user data dirty, so the next enabled frame redraws
    /// level, club name, points, money and emblem.
    /// </summary>
    private void OnEnable()
    {
        m_isUpdateParam = true;
    }

    /// <summary>
    /// MonoBehaviourイベント:起動
    /// </summary>
    private void Start()
    {
        // Installs the default back action, which selects the top footer and asks ExitMenu to
        // reopen the last sub menu.
        SetOnButtonClickReturnCallback(DefaultOnButtonClickReturn);
    }

    /// <summary>
    /// MonoBehaviourイベント:更新
    /// </summary>
    private void Update()
    {
        // Exactly one state procedure runs per frame; header, footer, cost window and centering
        // work only happens inside the ENABLE one.
        switch (m_state)
        {
        case MENU_STATE.ENABLE:
            enableProc();
            break;
        case MENU_STATE.MENU_OUT:
            menuOutProc();
            break;
        case MENU_STATE.DISABLE:
            disableProc();
            break;
        case MENU_STATE.MENU_IN:
            menuInProc();
            break;
        }

        // The banner manager is ticked in every state while the type is ADVERTISE, so its in and
        // out animations advance during MENU_IN and MENU_OUT.
        if (m_menuType == MENU_TYPE.ADVERTISE)
        {
            m_advertiseBannerManager.Update();
        }

        // The chat icon is refreshed every frame whatever the menu state is.
        UpdateBadgeIconMessage();
    }

    /// <summary>
    /// 表示切り替え.
    /// </summary>
    public void SetActive(bool is_active)
    {
        // Unlike SetActiveMenu this switches the GameObject at once, with no animation and no
        // state change; activating an inactive object also runs OnEnable, which marks user data
        // dirty.
        gameObject.SetActive(is_active);
        if (is_active)
        {
            // Same refresh as SetActiveMenu(true): footer highlights, back button enabled,
            // tutorial-driven header locks, badges and lock icons, then footer locks and tap
            // cursor.
            FooterMenuButtonAnimationSetting();
            SetBackButtonEnable(true);
            SetHeaderButtonDisable();
            UpdateBadgeInfo();
            setFooterBtnDisable();
        }
    }

    /// <summary>
    ///     表示切り替え.
    /// </summary>
    /// <param name="is_active">
    ///     true：表示状態へ遷移、false：非表示状態へ遷移.
    /// </param>
    public void SetActiveMenu(bool is_active)
    {
        // A request only acts from the opposite resting state, so repeating a call, or calling
        // during a transition, is ignored and doesn't restart animations.
        if (is_active)
        {
            if (m_state != MENU_STATE.DISABLE)
            {
                return;
            }
        }
        else
        {
            if (m_state != MENU_STATE.ENABLE)
            {
                return;
            }
        }

        // Finish flags are cleared before the triggers, so menuInProc or menuOutProc can't mistake
        // a finish left over from an earlier animation for this one.
        m_headerAnimCtrl.m_IsFinish = false;
        m_footerAnimCtrl.m_IsFinish = false;
        m_isSetActiveRequest = true;
        if (is_active)
        {
            FooterMenuButtonAnimationSetting();
            SetBackButtonEnable(true);
            SetHeaderButtonDisable();
            UpdateBadgeInfo();
            setFooterBtnDisable();
            m_state = MENU_STATE.MENU_IN;
            m_headerAnim.SetTrigger(HEADER_FOOTER_ANIM_TRIGGER_IN);
            // IS_FOOTER_CTRL is true only for TOP and OTHER; ADVERTISE animates its banner instead
            // of a footer, and every other type animates the header alone.
            if (IS_FOOTER_CTRL[(int)m_menuType])
            {
                m_footerAnim.SetTrigger(HEADER_FOOTER_ANIM_TRIGGER_IN);
            }
            else if (m_menuType == MENU_TYPE.ADVERTISE)
            {
                m_advertiseBannerManager.SetActive(true);
                m_advertiseBannerManager.In();
            }
        }
        else
        {
            m_state = MENU_STATE.MENU_OUT;
            m_headerAnim.SetTrigger(HEADER_FOOTER_ANIM_TRIGGER_OUT);
            if (IS_FOOTER_CTRL[(int)m_menuType])
            {
                m_footerAnim.SetTrigger(HEADER_FOOTER_ANIM_TRIGGER_OUT);
            }
            else if(m_menuType == MENU_TYPE.ADVERTISE)
            {
                // The banner stays active through its out animation; menuOutProc deactivates it
                // only after IsFinish reports the end.
                m_advertiseBannerManager.SetActive(true);
                m_advertiseBannerManager.Out();
            }
        }
    }

    /// <summary>
    ///     表示切り替え完了通知.
    /// </summary>
    /// <returns>
    ///     true：切り替え完了、false：切り替え中.
    /// </returns>
    public bool IsSetActiveEnd()
    {
        // Stays false from a SetActiveMenu call until the matching proc has seen every awaited
        // animation finish.
        return !m_isSetActiveRequest;
    }

    /// <summary>
    ///     現在のメニュータイプ通知.
    /// </summary>
    /// <returns>
    ///     現在のメニュータイプ
    /// </returns>
    public MENU_TYPE GetMenuType()
    {
        return m_menuType;
    }

    /// <summary>
    ///     メニュータイプ変更.
    /// </summary>
    /// <param name="type">
    ///     メニュータイプ.
    /// </param>
    public void ChangeMenuType(MENU_TYPE type)
    {
        // Switching to the current type does nothing, so header parts, telops and footer binding
        // are left as they are.
        if (m_menuType == type)
        {
            return;
        }

        // Leaving HIDE forces a full redraw of the fixed user data on the next enabled frame.
        if (m_menuType == MENU_TYPE.HIDE)
        {
            m_isUpdateParam = true;
        }

        // COMPULSORY_NOTICES is skipped here so the part isn't switched off and on again when both
        // the old and the new row show it; the else branch below hides it when needed.
        for (int i=0; i<(int)HEADER_PARTS.NUM; i++)
        {
            if (i!=(int)HEADER_PARTS.COMPULSORY_NOTICES)
            {
                m_headerParts[i].SetActive(false);
            }
        }

        var compulsoryView = false;

        // Switches on the new type's row of MENU_ELEMENT_TBL and notes whether that row contains
        // the notices part.
        foreach (var elm in MENU_ELEMENT_TBL[(int)type])
        {
            m_headerParts[(int)elm].SetActive(true);
            if (elm==HEADER_PARTS.COMPULSORY_NOTICES)
            {
                compulsoryView = true;
            }
        }

        // ReStart resumes the notices telop when the row shows it; otherwise the telop is exited
        // and its part hidden.
        if (compulsoryView)
        {
            m_compulsoryNoticesTelopManager.ReStart();
        }
        else
        {
            m_compulsoryNoticesTelopManager.Exit();
            m_headerParts[(int)HEADER_PARTS.COMPULSORY_NOTICES].SetActive(false);
        }

        // For most types this only sets the tutorial skip button; ADVERTISE also initialises its
        // telop.
        initHeaderMenu(type);

        // For TOP and OTHER the footer is bound without hiding the sub menus, and the top scene's
        // body buttons are rebound when a top scene exists.
        if (IS_FOOTER_CTRL[(int)type])
        {
            LoadAndBindFooterMenu(true);
            if (TopScene.Instance != null)
            {
                TopScene.Instance.LoadAndBindBodyButton();
            }
        }
        // The footer object is shown for TOP and OTHER and hidden for every other type.
        if (m_footer != null)
        {
            m_footer.SetActive(IS_FOOTER_CTRL[(int)type]);
        }

        if (IS_FOOTER_CTRL[(int)type])
        {
            UpdateBadgeInfo();
            setFooterBtnDisable();
        }


        // Emblem image and button are live only on TOP; SetHeaderButtonDisable below reads the
        // image's active state to decide whether to touch slot 4.
        if (type == MENU_TYPE.TOP)
        {
            e_TeamEmblemImage.SetActive(true);
            e_TeamEmblemButton.enabled = true;
        }
        else
        {
            e_TeamEmblemImage.SetActive(false);
            e_TeamEmblemButton.enabled = false;
        }

        SetBackButtonEnable(true);
        SetHeaderButtonDisable();

        // The type is stored only after the header, footer and button state have been set up for
        // it.
        m_menuType = type;

        // After ExitMenu reopened a sub menu, the return part replaces chat once here, then the
        // flag is cleared.
        if (m_setHeaderParts == true)
        {
            m_headerParts[(int)HEADER_PARTS.RETURN_BUTTON].SetActive(true);
            m_headerParts[(int)HEADER_PARTS.CHAT].SetActive(false);
            m_setHeaderParts = false;
        }
    }

    /// <summary>
    /// サブメニュー開いてるかどうか
    /// </summary>
    public bool IsFooterMenuOpen()
    {
        return m_isFooterMenuOpen;
    }

    /// <summary>
    ///     Enable状態時の制御.
    /// </summary>
    private void enableProc()
    {
        // While a master setup is pending this frame does nothing else, so header, footer, sub
        // menu and centering updates pause until the setup has been handled.
        if (masterSetupUpdateProc())
        {
            return;
        }

        headerUpdateProc();
        FooterUpdateProc();
        // Eases the row onto the centered slot after a drag ends; it runs after FooterUpdateProc
        // has recomputed that slot.
        centeringFooterMenu();
    }

    /// <summary>
    ///     MENU_OUT状態時の制御.
    /// </summary>
    private void menuOutProc()
    {
        // Starts as finished, so types with neither footer nor banner wait for the header
        // animation alone.
        bool footerAnimEnd = true;
        if (IS_FOOTER_CTRL[(int)m_menuType])
        {
            footerAnimEnd = m_footerAnimCtrl.m_IsFinish;
        }
        else if (m_menuType == MENU_TYPE.ADVERTISE)
        {
            footerAnimEnd = m_advertiseBannerManager.IsFinish();
        }
        
        if (m_headerAnimCtrl.m_IsFinish && footerAnimEnd)
        {
            // Cleanup runs only once both animations have ended: TOP exits the notices telop and
            // ADVERTISE ends its telop.
            menuOutProcHeader();
            m_state = MENU_STATE.DISABLE;
            m_isSetActiveRequest = false;

            if (m_menuType == MENU_TYPE.ADVERTISE)
            {
                m_advertiseBannerManager.SetActive(false);
            }
        }
    }

    /// <summary>
    ///     DISABLE状態時の制御.
    /// </summary>
    private void disableProc()
    {
    }

    /// <summary>
    ///     MENU_IN状態時の制御.
    /// </summary>
    private void menuInProc()
    {
        bool footerAnimEnd = true;
        if (IS_FOOTER_CTRL[(int)m_menuType])
        {
            footerAnimEnd = m_footerAnimCtrl.m_IsFinish;
        }
        else if (m_menuType == MENU_TYPE.ADVERTISE)
        {
            footerAnimEnd = m_advertiseBannerManager.IsFinish();
        }

        if (m_headerAnimCtrl.m_IsFinish && footerAnimEnd)
        {
            // State is back to ENABLE before menuInProcHeader starts the advertise telop.
            m_state = MENU_STATE.ENABLE;
            m_isSetActiveRequest = false;
            menuInProcHeader();
        }
    }

    /// <summary>
    /// メニューの開始
    /// </summary>
    public void StartMenu()
    {
        // Scene-start setup: shows the header, removes the locker left by the scene change, resets
        // footer highlights, restores the default back action and hides the banner.
        m_header.SetActive(true);
        m_buttonLocker.SetActive(false);

        FooterMenuButtonAnimationSetting();


        // Any back action installed by the previous scene is replaced by the default one here.
        SetOnButtonClickReturnCallback(DefaultOnButtonClickReturn);

        m_advertiseBannerManager.SetActive(false);
    }

    /// <summary>
    /// The banner is only initialised when the top scene is active; the notices text and badges and
    /// locks are refreshed for every scene.
    /// </summary>
    public void StartMenuAfterInit()
    {
        if (SceneChanger.Instance.IsActive(SceneChanger.SceneName.TOP))
            m_advertiseBannerManager.Init();
        
        m_compulsoryNoticesTelopManager.SetNoticesTelopMessage(GameStateManager.CompulsoryNotice, e_ClubNameText);

        UpdateBadgeInfo();
    }

    /// <summary>
    /// メニュー終了
    /// </summary>
    public void ExitMenu()
    {
        // Scene-exit tidy-up: stops the banner, pauses notices, hides all sub menus, handles a
        // pending return to the top scene and resets the sub menu state for the next scene.
        m_advertiseBannerManager.Exit();
        m_compulsoryNoticesTelopManager.Pause(true);

        // 戻るボタンが残る場合があったので、リストから除外する
        if (e_FooterSubMenu[(int)m_currentFooterMenu].rootObject != null && m_isFooterMenuOpen)
        {
            // Only an open sub menu's root is registered with BackButtonManager, so removal is
            // limited to that case.
            BackButtonManager.Instance.DeleteList(e_FooterSubMenu[(int)m_currentFooterMenu].rootObject);
        }

        // Every sub menu root except TOP's is hidden; TOP has no sub menu and is skipped.
        foreach (FOOTER_MENUS menu in Enum.GetValues(typeof(FOOTER_MENUS)))
        {
            if (menu == FOOTER_MENUS.NUM)
            {
                break;
            }

            if (menu == FOOTER_MENUS.TOP)
            {
                continue;
            }

            e_FooterSubMenu[(int)menu].rootObject.SetActive(false);
        }
        // A back press from the TEAM footer that leads to TOP counts as a return to the top scene;
        // when no footer was pressed since, the old sub menu is also reopened afterwards.
        if (m_nextFooterMenu == FOOTER_MENUS.TOP && m_currentFooterMenu == FOOTER_MENUS.TEAM)
        {
            if (m_isFooterBackButton == true)
            {
                m_isBackToTopScene = true;
                if (m_isFooterButton == false)
                {
                    m_isBackToScene = true;
                }
            }
        }

        // On a return to top the current row scrolls back to the slot of the last tapped panel;
        // slot 2 gives default x minus 1044.
        if (m_isBackToTopScene == true)
        {
            m_footerSubMenuScrollPos.x = m_footerSubMenuScrollDefaultPos.x - (m_targetFooterSubMenuMainPanelIdMemory * PANEL_WIDTH);
            if (e_FooterSubMenu[(int)m_currentFooterMenu].rootObject != null)
            {
                e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu.transform.localPosition = m_footerSubMenuScrollPos;
            }
            else
            {
                 // With no sub menu root there is nothing to reopen, so the remembered footer
                 // falls back to TOP and the reopen request is dropped.
                 m_oldFooterMenu = FOOTER_MENUS.TOP;
                 m_isBackToScene = false;
            }
           
            m_targetFooterSubMenuMainPanelIdMemory = 0;
            // While the top tutorial is in its tap-cursor-only step, the current footer is kept
            // instead of being reset to TOP.
            if (TopScene.Instance.GetTopSceneTutorialInstance().GetOnlyTapCursol() == false)
            {
                m_currentFooterMenu = FOOTER_MENUS.TOP;
            }
            // Back on top, the chat part replaces the return part.
            m_headerParts[(int)HEADER_PARTS.RETURN_BUTTON].SetActive(false);
            m_headerParts[(int)HEADER_PARTS.CHAT].SetActive(true);
        }

        // All sub menu state returns to closed: the scene footer follows the current one, no press
        // is in progress and TOP is the next footer.
        m_currentScene = m_currentFooterMenu;
        m_pressedStartFooterMenu = FOOTER_MENUS.NUM;
        m_pressedCurrentFooterMenu = FOOTER_MENUS.NUM;
        m_nextFooterMenu = FOOTER_MENUS.TOP;
        m_footerSubMenuState = FOOTER_SUB_MENU_STATE.DISABLE;
        m_isFooterMenuOpen = false;
        e_FooterSubMenuBackGround.SetActive(false);
        
        m_buttonLocker.SetActive(false);

        FooterMenuButtonAnimationSetting();

        // Reopens the remembered sub menu, with m_isBackButtonMemory true only for this one
        // AddList call inside subMenuIn; ChangeMenuType then keeps the return part once.
        if (m_isBackToTopScene == true && m_isBackToScene == true)
        {
            m_setHeaderParts = true;
            if (e_FooterSubMenu[(int)m_oldFooterMenu].rootObject != null)
            {
                m_isBackButtonMemory = true;
                subMenuInStart(m_oldFooterMenu);
                m_isBackButtonMemory = false;
            }
        }
        else
        {
            m_setHeaderParts = false;
        }

        // Navigation flags are one-shot and start cleared for the next scene.
        m_isBackToTopScene = false;
        m_isBackToScene = false;

        m_isFooterButton = false;
        m_isFooterBackButton = false;
    }

    public void SetNoticesTelopMessage(string str)
    {
        m_compulsoryNoticesTelopManager.SetNoticesTelopMessage(str, e_ClubNameText);
    }

    /// <summary>
    ///　Header メニューの初期化
    /// </summary>
    private void initHeaderMenu(MENU_TYPE type)
    {
        // Each type only sets the tutorial skip button, which is shown only before the compulsory
        // tutorial ends; HIDE and MINIGAME hide it, and ADVERTISE also initialises its telop.
        switch (type)
        {
        case MENU_TYPE.HIDE:
            SetActiveTutorialSkipButton(false);
            break;
        case MENU_TYPE.TOP:
            SetActiveTutorialSkipButton(true);
            break;
        case MENU_TYPE.ADVERTISE:
            m_advertiseTelopManager.Init();
            SetActiveTutorialSkipButton(true);
            break;
        case MENU_TYPE.FORMATION:
            SetActiveTutorialSkipButton(true);
            break;
        case MENU_TYPE.MINIGAME:
            SetActiveTutorialSkipButton(false);
            break;
        case MENU_TYPE.OTHER:
            SetActiveTutorialSkipButton(true);
            break;
        case MENU_TYPE.OTHER_NOFOOTER:
            SetActiveTutorialSkipButton(true);
            break;
        case MENU_TYPE.NORETURN_NOFOOTER:
            SetActiveTutorialSkipButton(true);
            break;
        }
    }

    /// <summary>
    ///     MENU_OUT状態時のヘッダー制御.
    /// </summary>
    private void menuOutProcHeader()
    {
        // Runs once after the out animation; only TOP and ADVERTISE have telops to stop, and the
        // other types need no cleanup.
        switch (m_menuType)
        {
        case MENU_TYPE.HIDE:
            break;
        case MENU_TYPE.TOP:
            m_compulsoryNoticesTelopManager.Exit();
            break;
        case MENU_TYPE.ADVERTISE:
            m_advertiseTelopManager.EndAdvertiseTelop();
            break;
        case MENU_TYPE.FORMATION:
            break;
        }
    }

    /// <summary>
    ///     MENU_IN状態時のヘッダー制御.
    /// </summary>
    private void menuInProcHeader()
    {
        // Runs once after the in animation; only ADVERTISE has work here, building its messages
        // and starting the telop from message 0.
        switch (m_menuType)
        {
        case MENU_TYPE.HIDE:
            break;
        case MENU_TYPE.TOP:
            break;
        case MENU_TYPE.ADVERTISE:
            m_advertiseTelopManager.CreateMessage();
            m_advertiseTelopManager.StartAdvertiseTelop(0);
            break;
        case MENU_TYPE.FORMATION:
            break;
        }
    }

    /// <summary>
    ///     ヘッダー更新処理.
    /// </summary>
    private void headerUpdateProc()
    {
        // Per-frame header work in ENABLE: the advertise telop for ADVERTISE, the notices telop,
        // the throttled point gauges, cost window touches and the dirty-flag redraw.
        switch (m_menuType)
        {
        case MENU_TYPE.HIDE:
            break;
        case MENU_TYPE.TOP:
            break;
        case MENU_TYPE.ADVERTISE:
            m_advertiseTelopManager.UpdateAdvertiseTelop();
            break;
        case MENU_TYPE.FORMATION:
            break;
        }

        m_compulsoryNoticesTelopManager.Update();

        SubUpdate();
        UpdateCost();
        UpdateUserParam();
    }

    /// <summary>
    ///     毎回処理しなくていい要素を一定間隔で処理する.
    /// </summary>
    private readonly float UPDATE_TIME = 1.0f;
    /// <summary>
    /// Counts down in unscaled time, so changing Time.timeScale doesn't slow it; the timer starts
    /// at 0, so the first enabled frame updates at once and then once per second.
    /// </summary>
    private void SubUpdate()
    {
        m_subUpdateTime -= Time.unscaledDeltaTime;
        if (m_subUpdateTime > 0.0f)
        {
            return;
        }
        m_subUpdateTime = UPDATE_TIME;

        UpdateUserData();
    }

    /// <summary>
    ///     マスター更新があった場合のクライアント処理.
    /// </summary>
    private bool masterSetupUpdateProc()
    {
        // Returns true on every frame the setup flag is set, the completing frame included, so
        // enableProc skips all other work until the following frame.
        if (m_isSetupMaster)
        {
            if (GameTotalDataManager.mInstance.IsSetupSuccess())
            {
                // Cleared first, so the outcome below is handled exactly once.
                m_isSetupMaster = false;

                // With mIsDlAstMaster set, a version dialog is shown and pressing its OK button,
                // result 0, sends the game back to the title.
                if (GameTotalDataManager.mInstance.mIsDlAstMaster)
                {
                    // アセットバンドル取得失敗でタイトルへ戻る場合
  
                    DialogManager.mInstance.CallAppliDialogBase(
                        TextDataManager.Change("MSG_COMMON_D_VER_UP_02"),
                        BaseDialog.ButtonType.Ok,
                        delegate(Dialog dialog, int result)
                        {
                            if (result == 0)
                            {
                                // ダイアログのOKが選択された時
                                GameStateManager.GotoTitle(false, false);
                            }
                        }
                    );
                }
                else
                {
                    // The destination recorded by the network callback; CUP turns the loading
                    // circle on first, matching what CallbackMessageCup does on its direct path.
                    if (m_afterMasterSetupScene != SceneChanger.SceneName.INVALID)
                    {
                        if(m_afterMasterSetupScene == SceneChanger.SceneName.CUP)
                        {
                            GameStateManager.GetInstance().SetLoadingCircle(true);
                        }
                        SceneChange(m_afterMasterSetupScene);
                    }
                    else if (m_isAfterMasterSetupClubInformation)
                    {
                        // Club information was requested instead of a scene; the view is created,
                        // opened and filled with the user's own club.
                        ClubInformation.CreateInstance();
                        if (ClubInformation.IsInstance)
                        {
                            ClubInformation.Instance.SetActive(true);
                            ClubInformation.Instance.SetMyClubInfo();
                        }
                        m_isAfterMasterSetupClubInformation = false;
                    }
                }

            }
            return true;
        }
        return false;
    }

    /// <summary>
    ///     ユーザーデータの初期化
    /// </summary>
    private void InitUserData()
    {
        // Does nothing until user data exists; otherwise it redraws fixed data, starts the notices
        // telop with the stored notice and fills both point gauges.
        GameStateParam<UserData> userData = GameStateManager.mUserData;
        UserData info = userData.mValue;

        if (info == null)
        {
            return;
        }

        m_isUpdateParam = true;

        UpdateUserParam();

        m_compulsoryNoticesTelopManager.Init();
        // The notice text is set without a name text, and e_ClubNameText is handed over when the
        // telop starts.
        m_compulsoryNoticesTelopManager.SetNoticesTelopMessage(GameStateManager.CompulsoryNotice, null);
        m_compulsoryNoticesTelopManager.Start(e_ClubNameText);

        UpdateUserData();
    }

    /// <summary>
    ///     ユーザー固定データの更新
    /// </summary>
    private void UpdateUserParam()
    {
        // Dirty-flag redraw: it runs once for each setting of m_isUpdateParam, and clears the flag
        // even when user data is still missing.
        if (!m_isUpdateParam)
        {
            return;
        }

        m_isUpdateParam = false;

        GameStateParam<UserData> userData = GameStateManager.mUserData;
        UserData info = userData.mValue;
        if (info == null)
        {
            return;
        }

        e_LvText.text = string.Format(TextDataManager.Change("MSG_HEADER_T_001"), GameStateManager.mUserData.mValue.level);
        e_ClubNameText.text  = string.Format(TextDataManager.Change("MSG_HEADER_T_002"), GameStateManager.mUserData.mValue.club_name);

        // Game point is clamped to MAX_GAME_POINT and shown without any marker for the clamp.
        int gamePoint = GameStateManager.mUserData.mValue.game_point;
        int limitedGamePoint = GameConstantDataManager.Get("MAX_GAME_POINT").intValue;
        if (gamePoint > limitedGamePoint)
        {
            gamePoint = limitedGamePoint;
        }

        e_MoneyText.text = string.Format(TextDataManager.Change("MSG_HEADER_T_009"), gamePoint);

        // Paid and free money are summed; above MAX_MONEY the cap is shown with a plus, so with a
        // cap of 99999 a total of 120000 shows 99999+.
        int free_money = GameStateManager.mUserData.mValue.toll_money + GameStateManager.mUserData.mValue.free_money;
        int limitedFreeMoney = GameConstantDataManager.Get("MAX_MONEY").intValue;
        string freeMoney = string.Empty;
        if (free_money > limitedFreeMoney)
        {
            free_money = limitedFreeMoney;
            freeMoney = free_money.ToString() + "+";
        }
        else
        {
            freeMoney = free_money.ToString();
        }

        e_PointText.text = string.Format(TextDataManager.Change("MSG_HEADER_T_010"), freeMoney);

        if (GameStateManager.mUserData.mValue != null)
        {
            // The gauge fill is the share of supporters gathered towards the current level's
            // requirement, so 30 of 120 fills a quarter.
            int level_total_supporter_cnt = 0;
            float level_supporter_ratio = 0.0f;
            level_total_supporter_cnt = ClubLevelDataManager.Get(GameStateManager.mUserData.mValue.level).supporter_cnt;
            level_supporter_ratio = (float)GameStateManager.mUserData.mValue.level_supporter_cnt / (float)level_total_supporter_cnt;
            e_LvGageFront.fillAmount = level_supporter_ratio;
        }

        if (e_TeamEmblemImage != null)
        {
            bool isInitial = false;

            // Before the sign-up tutorial flag is set, the emblem is reloaded on every redraw and
            // its id isn't cached, so the first redraw after sign-up loads it again.
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SIGN_UP"))
            {
                isInitial = true;
            }

            // After sign-up the emblem image is reloaded only when the id differs from the one
            // loaded last; m_headerLoadedEmblem starts at -1 so the first redraw loads it.
            if (isInitial || (m_headerLoadedEmblem != info.emblem_item_id.Value))
            {

                if (!GameCommonManager.SetEmblemItemImage(e_TeamEmblemImage, info.emblem_item_id.Value))
                {
                }

                if (!isInitial)
                {
                    m_headerLoadedEmblem = info.emblem_item_id.Value;
                }
            }
        }

    }

    /// <summary>
    /// ユーザー情報の初期データを取得し、保持
    /// </summary>
    private void UpdateUserData()
    {
        // Formats current plus overflow over max for both the game and training gauges.
        GameStateParam<UserData> userData = GameStateManager.mUserData;
        UserData info = userData.mValue;
        if (info == null)
        {
            return;
        }
        
        e_GameText.text = string.Format(TextDataManager.Change("MSG_HEADER_T_007"), info.match_point + info.match_point_over_flow, info.match_point_max);
        float value = 0;
        // A max of 0 leaves the ratio at 0 instead of dividing by zero.
        if (info.match_point_max != 0)
        {
            value = (float)(info.match_point + info.match_point_over_flow) / (float)info.match_point_max;
        }
        // Above 1 the over image replaces the front gauge: 5 points plus 3 overflow against a max
        // of 6 gives 1.33; at 1 or below the front gauge fills to the ratio.
        if (value > 1)
        {
            e_GameGageOver.transform.gameObject.SetActive(true);
            e_GameGageFront.transform.gameObject.SetActive(false);
        }
        else
        {
            e_GameGageOver.transform.gameObject.SetActive(false);
            e_GameGageFront.transform.gameObject.SetActive(true);
            e_GameGageFront.fillAmount = value;
        }
        e_TrainingText.text = string.Format(TextDataManager.Change("MSG_HEADER_T_008"), info.training_point + info.training_point_over_flow, info.training_point_max);
        value = 0;
        if (info.training_point_max != 0)
        {
            value = (float)(info.training_point + info.training_point_over_flow) / (float)info.training_point_max;
        }

        if (value > 1)
        {
            e_TrainingGageOver.transform.gameObject.SetActive(true);
            e_TrainingGageFront.transform.gameObject.SetActive(false);
        }
        else
        {
            e_TrainingGageOver.transform.gameObject.SetActive(false);
            e_TrainingGageFront.transform.gameObject.SetActive(true);
            e_TrainingGageFront.fillAmount = value;
        }
    }

    /// <summary>
    /// コスト表示更新
    /// </summary>
    private void UpdateCost()
    {
        // Hit-tests the first touch against 2D colliders of the header touch areas and opens the
        // matching small window while closing the other two.
        bool isTouch = false;
        bool isTouchDown = false;
        Vector3 touch = Vector3.zero;
        if (1 <= Input.touchCount)
        {
            isTouch = true;
            Touch Touches = Input.GetTouch(0);
            touch = e_Camera.ScreenToWorldPoint(Touches.position);
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isTouchDown = true;
            }
        }

        if (isTouch)
        {
            // 秘書タップ時は何もしない
            if (DialogManager.mInstance.IsThisFrameInExistedSecretary) return;
            // OverlapPoint returns one collider at the touch's world point, and the GameObject
            // name of that collider selects the window.
            Collider2D hit = Physics2D.OverlapPoint(touch);
            if (hit)
            {
                GameObject obj = hit.transform.gameObject;
                bool isEnable = true;
                // Before TUTORIAL_STATUS_SAVE_USER_TEAM_1 the game window opens only on a touch's
                // first frame and the training and level windows not at all; after it all three
                // open on any touched frame.
                bool check = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_1");
                if (!check && !isTouchDown)
                {
                    isEnable = false;
                }

                if (obj.name == "Game_TouchArea" && isEnable)
                {
                    e_SmallWindowGame.OpenView(1);
                    e_SmallWindowTraning.CloseView();
                    e_SmallWindowClubLv.CloseView();
                }
                else if (obj.name == "Traning_TouchArea" && check)
                {
                    e_SmallWindowTraning.OpenView(0);
                    e_SmallWindowGame.CloseView();
                    e_SmallWindowClubLv.CloseView();
                }
                else if (obj.name == "LV_TouchArea" && check)
                {
                    e_SmallWindowClubLv.OpenView();
                    e_SmallWindowGame.CloseView();
                    e_SmallWindowTraning.CloseView();
                }
            }
        }
    }

    /// <summary>
    ///     コストウィンドウを閉じる.
    /// </summary>
    public void CloseCostWindow()
    {
        e_SmallWindowGame.CloseView();
        e_SmallWindowTraning.CloseView();
        e_SmallWindowClubLv.CloseView();
    }

    #region 戻るボタン
    /// <summary>
    /// 戻るボタンクリック時に呼ばれる関数
    /// </summary>
    public void OnButtonClickReturn()
    {
        // Ignored outside ENABLE, during sub-menu animations and auto scroll, and while the cached
        // back button is disabled; no sound plays in those cases.
        if (!isClickEnable()) return;

        if (mBackButton != null)
        {
            if (!mBackButton.enabled) return;
        }

        Sound.PlayDecideSE();

        // With a sub menu open, the back press only closes it back to the scene's own footer and
        // the back action isn't run.
        if (m_isFooterMenuOpen)
        {
            subMenuOut(m_currentScene);
        }
        else
        {
            // A tutorial cursor placed by SetBackButtonTapCursor with after_flag ends on this
            // press.
            if (m_isBackButtonTapCursorOff)
            {
                if (TutorialManager.mInstance != null)
                {
                    TutorialManager.mInstance.EndButton();
                }
                m_isBackButtonTapCursorOff = false;
            }
            // This is the default top return unless a scene installed its own action through
            // SetOnButtonClickReturnCallback.
            if (m_callback != null)
            {
                m_callback();
            }

            // Records the press so ExitMenu can recognise a back press from TEAM to TOP.
            m_isFooterBackButton = true;
        }
    }

    /// <summary>
    /// Default back action: requests that ExitMenu reopen the last sub menu, then presses the top
    /// footer.
    /// </summary>
    public void DefaultOnButtonClickReturn()
    {
        // Has to be set before the footer press, which outside the top scene leads to a scene
        // change and so to ExitMenu reading this flag.
        m_isBackToScene = true;
        OnButtonClickFooterMenu(0);
    }

    /// <summary>
    /// Back action run by OnButtonClickReturn; Start and StartMenu reset it to
    /// DefaultOnButtonClickReturn.
    /// </summary>
    private CallbackFunc m_callback;

    /// <summary>
    /// 戻るボタンクリック時に呼ばれるコールバック関数を追加
    /// <param name="callback">コールバック関数</param>
    /// </summary>
    public void SetOnButtonClickReturnCallback(CallbackFunc callback)
    {
        // Replaces any earlier action rather than adding to it; only one back action is kept.
        m_callback = callback;
    }
    #endregion

    #region エンブレム(クラブ情報)
    /// <summary>
    ///     エンブレムクリック処理.
    /// </summary>
    public void OnButtonClickEmblem()
    {
        // Sends a club information master check; CallbackMessageMasterCheckClubInfo opens the view
        // directly or after a master setup, and the advertise timer is turned off.
        Sound.PlayDecideSE();
        new Network.MessageGetMaster(CallbackMessageMasterCheckClubInfo, OtherMasterDefine.m_MasterCheckList[(int)OtherMasterDefine.MASTER_NAME.CLUB_INFORMATION]).Send();
        GameStateManager.m_advertiseModeTimerEnable = false;
    }
    #endregion

    #region フッターメニュー

    /// <summary>
    /// フッターサブメニューの制御
    /// </summary>
    private void FooterUpdateProc()
    {
        // One procedure per sub menu state; the footer tap cursor is redrawn every frame
        // afterwards whatever the state.
        switch (m_footerSubMenuState)
        {
        case FOOTER_SUB_MENU_STATE.DISABLE:
            FooterSubMenuDisableProc();
            break;
        case FOOTER_SUB_MENU_STATE.MENU_IN:
            FooterSubMenuInProc();
            break;
        case FOOTER_SUB_MENU_STATE.ENABLE:
            FooterSubMenuEnableProc();
            break;
        case FOOTER_SUB_MENU_STATE.MENU_OUT:
            FooterSubMenuOutProc();
            break;
        case FOOTER_SUB_MENU_STATE.MENU_OUT_IN:
            FooterSubMenuOutInProc();
            break;
        case FOOTER_SUB_MENU_STATE.AUTO_SCROLL:
            FooterSubMenuAutoScrollProc();
            break;
        }
        dispFooterTapCursor(m_footerTapCursorFlag);
    }

    /// <summary>
    /// サブメニュー開いてない
    /// </summary>
    private void FooterSubMenuDisableProc()
    {
    }
    
    /// <summary>
    /// サブメニューを開いている途中
    /// </summary>
    private void FooterSubMenuInProc()
    {
        // Waits for the opening sub menu's animation, then makes it current and refreshes footer
        // highlights, footer locks and the tap cursor.
        if (e_FooterSubMenu[(int)m_nextFooterMenu].animCtrl.m_IsFinish)
        {
            m_footerSubMenuState = FOOTER_SUB_MENU_STATE.ENABLE;
            m_currentFooterMenu = m_nextFooterMenu;
            FooterMenuButtonAnimationSetting();
            setFooterBtnDisable();

            // Shows the training tutorial message when its conditions hold right as the sub menu
            // finishes opening.
            tutorialPanelAnimeEnd();
        }
    }

    /// <summary>
    /// サブメニュー開いている状態
    /// </summary>
    private void FooterSubMenuEnableProc()
    {
        // Keeps the centered slot in step with the user's scrolling and hands the open root and
        // OnButtonClickReturn to BackButtonManager every frame.
        updatePanelAnim();
        BackButtonManager.Instance.BackButtonProc(e_FooterSubMenu[(int)m_currentFooterMenu].rootObject, OnButtonClickReturn);
    }

    /// <summary>
    /// サブメニュー閉じてる途中
    /// </summary>
    private void FooterSubMenuOutProc()
    {
        // When the close animation ends the root is hidden and the footer that subMenuOut chose
        // becomes current.
        if (e_FooterSubMenu[(int)m_currentFooterMenu].animCtrl.m_IsFinish)
        {
            e_FooterSubMenu[(int)m_currentFooterMenu].rootObject.SetActive(false);
            m_footerSubMenuState = FOOTER_SUB_MENU_STATE.DISABLE;
            m_currentFooterMenu = m_nextFooterMenu;
            m_isFooterMenuOpen = false;
            FooterMenuButtonAnimationSetting();
        }
    }

    /// <summary>
    /// サブメニューの切り替え（開いている状態）
    /// </summary>
    private void FooterSubMenuOutInProc()
    {
        // Switching between sub menus: once the old one has closed it is hidden and the next one
        // opens, returning to MENU_IN.
        if (e_FooterSubMenu[(int)m_currentFooterMenu].animCtrl.m_IsFinish)
        {
            e_FooterSubMenu[(int)m_currentFooterMenu].rootObject.SetActive(false);
            subMenuIn(m_nextFooterMenu);
        }
    }

    /// <summary>
    /// 指定パネルに自動スクロール
    /// </summary>
    private void FooterSubMenuAutoScrollProc()
    {
        // Slots of -1 mean no auto scroll is pending, so the state goes back to ENABLE.
        if (m_targetFooterSubMenuMainPanelId < 0 || m_oldFooterSubMenuMainPanelId < 0)
        {
            m_footerSubMenuState = FOOTER_SUB_MENU_STATE.ENABLE;
            return;
        }

        // OTHERS has no panel scrolling, so its auto scroll ends immediately.
        if (m_currentFooterMenu == FOOTER_MENUS.OTHERS)
        {
            m_footerSubMenuState = FOOTER_SUB_MENU_STATE.ENABLE;
            return;
        }

        if (m_currentFooterMenu == FOOTER_MENUS.TOP)
        {
            return;
        }
        updatePanelAnim();

        // Moves the row a sixth of the start-to-target distance each frame, then snaps. From slot
        // 0 to slot 2: target 1044, step 174; six frames reach -1044, and the next frame snaps and
        // clears both slots.
        float width = -PANEL_WIDTH;
        //0を基点として、画面内の一個のパネルを小さいパネルとして扱う
        float pannelMinusNum = 6;

        GameObject scrollMenu = e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu;
        RectTransform menuRectTransform = scrollMenu.GetComponent<RectTransform>();
        float targetPannelPoint = Math.Abs(m_targetFooterSubMenuMainPanelId * width);
        float oldPannelPoint = Math.Abs(m_oldFooterSubMenuMainPanelId * width);
        float nowPannelPoint = Math.Abs(menuRectTransform.anchoredPosition3D.x);
        float diffPannelPoint = Math.Abs(targetPannelPoint - nowPannelPoint);
        float moveSpeed = Math.Abs(targetPannelPoint - oldPannelPoint) / pannelMinusNum;

        //目的地に着いていないとき
        if (diffPannelPoint >= moveSpeed)
        {
            //スクロールをする
            if (m_oldFooterSubMenuMainPanelId < m_targetFooterSubMenuMainPanelId)
            {
                menuRectTransform.anchoredPosition3D -= new Vector3(moveSpeed, 0, 0);
            }
            else
            {
                menuRectTransform.anchoredPosition3D += new Vector3(moveSpeed, 0, 0);
            }
        }
        //目的地に着いたとき
        else
        {
            //最終位置を修正する
            menuRectTransform.anchoredPosition3D = new Vector3(-targetPannelPoint, 0, 0);
            m_targetFooterSubMenuMainPanelId = -1;
            m_oldFooterSubMenuMainPanelId = -1;
            m_footerSubMenuState = FOOTER_SUB_MENU_STATE.ENABLE;
        }
    }

    /// <summary>
    /// フッターメニューのアニメーション表示設定
    /// </summary>
    private void FooterMenuButtonAnimationSetting()
    {
        // Before the footer is loaded there are no animators to play.
        if (m_footer == null)
        {
            return;
        }

        foreach (FOOTER_MENUS menu in Enum.GetValues(typeof(FOOTER_MENUS)))
        {
            if (menu == FOOTER_MENUS.NUM)
            {
                break;
            }

            // The current footer is played straight to Highlighted and every other footer to
            // Normal.
            if (menu == m_currentFooterMenu)
            {
                m_footerMenuAnim[(int)menu].Play("Highlighted");
            }
            else
            {
                m_footerMenuAnim[(int)menu].Play("Normal");
            }
        }
    }

    /// <summary>
    /// 押すことが出来るかどうかを返す関数
    /// </summary>
    private bool isClickEnable(int? index = null)
    {
        // Decides whether a tap may act; for a panel index it also records the tapped slot and may
        // start an auto scroll towards that panel.
        if (m_state != MENU_STATE.ENABLE)
        {
            return false;
        }

        //サブメニュー開いている途中だったら反応しない
        if (m_footerSubMenuState == FOOTER_SUB_MENU_STATE.MENU_IN ||
            m_footerSubMenuState == FOOTER_SUB_MENU_STATE.MENU_OUT ||
            m_footerSubMenuState == FOOTER_SUB_MENU_STATE.MENU_OUT_IN ||
            m_footerSubMenuState == FOOTER_SUB_MENU_STATE.AUTO_SCROLL)
        {
            return false;
        }

        //各フッターの挙動
        if (index != null && m_currentFooterMenu != FOOTER_MENUS.OTHERS)
        {
            // index is a panel id, turned into its slot among active panels; mainPanelId is a
            // slot, turned back into a panel id to compare. If they differ AUTO_SCROLL starts, yet
            // true is still returned so the tap proceeds in the same call.
            m_targetFooterSubMenuMainPanelIdMemory = getPanelNoToIndex(m_currentFooterMenu, index.Value);
            int menu = getIndexToPanelNo(m_currentFooterMenu, e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId);
            if (menu != index)
            {
                m_oldFooterSubMenuMainPanelId = e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId;
                m_targetFooterSubMenuMainPanelId = getPanelNoToIndex(m_currentFooterMenu, index.Value);
                m_footerSubMenuState = FOOTER_SUB_MENU_STATE.AUTO_SCROLL;
            }
        }
        else if (m_currentFooterMenu == FOOTER_MENUS.OTHERS)
        {
            // OTHERS has no slot tracking, so slot 0 is recorded for ExitMenu.
            m_targetFooterSubMenuMainPanelIdMemory = 0;
        }

        return true;
    }

    /// <summary>
    /// フッター押した時に呼ばれるコールバック関数
    /// </summary>
    public void OnButtonClickFooterMenu(int index)
    {
        // Footer presses pass no index, so only the state checks apply and no auto scroll starts.
        if (!isClickEnable())
        {
            return;
        }

        m_isFooterButton = true;
        BellevoFlurryManager.FlurryLogEventFooterMenuButton(index);

        // フッターのタップカーソル表示時は
        // フッタータップ時にタップカーソルを非表示に
        if ((int)m_footerTapCursor == index)
        {
            // Pressing the footer that carries the tap cursor hides the cursor and can advance the
            // top scene's tutorial.
            ResetFooterTapCursor();

            // ここから暫定
            // チュートリアルフロー表示から来て、CUP最初のタップカーソルだったら
            // Top.TutorialCheckを呼び出し、CUP選択させるダイアログを表示させる

            TopScene tScene = TopScene.Instance;
            TopSceneTutorial topTutorialInstance = null;
            if (tScene)
            {
                topTutorialInstance = tScene.GetTopSceneTutorialInstance();

                bool isOnlyTapCursol = false;
                if (topTutorialInstance != null)
                {
                    isOnlyTapCursol = topTutorialInstance.GetOnlyTapCursol();
                }
                if (isOnlyTapCursol)
                {
                    topTutorialInstance.SetOnlyTapCursol(false);
                    bool isAssistantOpen = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
                    bool isSkip = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
                    // The top tutorial check only runs once the assistant is open and before the
                    // compulsory tutorial ends.
                    if (isAssistantOpen && !isSkip )
                    {
                        topTutorialInstance.TutorialCheck();
                    }

                    bool isEntireTrainingDescription = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION");
                    // The first press after the entire training description refreshes header,
                    // footer and top menu locks once; the GameStateManager flag set here keeps it
                    // from repeating.
                    if (isEntireTrainingDescription && !GameStateManager.Instance.GetTutorialEntireTrainingEndAndGoneToTop())
                    {
                        GameStateManager.Instance.SetTutorialEntireTrainingEndAndGoneToTop(true);
                        MenuCommon.Instance.SetBackButtonEnable(true);
                        MenuCommon.Instance.UpdateLockInfo();
                        MenuCommon.Instance.SetHeaderButtonDisable();
                        MenuCommon.Instance.setFooterBtnDisable();
                        TopScene.Instance.SetTopMenuButtonDisable();
                        TopScene.Instance.e_SecretaryManager.InitMessage();
                        TopScene.Instance.CheckTopMenuSecretary();
                    }
                }
            }
            // ここまで暫定
        }

        // In the top scene footers open sub menus in place; in any other scene the top footer
        // changes scene instead.
        if (SceneChanger.Instance.IsActive(SceneChanger.SceneName.TOP))
        {
            onButtonClickFooterMenuForTopScene((FOOTER_MENUS)index);
        }
        else
        {
            onButtonClickFooterMenuForOtherTopScene((FOOTER_MENUS)index);
        }
    }

    /// <summary>
    /// トップ画面開いている状態で、フッター押した時の局所処理
    /// </summary>
    private void onButtonClickFooterMenuForTopScene(FOOTER_MENUS menu)
    {
        // TOP with nothing open does nothing; TOP with a sub menu open closes it and TOP becomes
        // current when the close ends.
        if (menu == FOOTER_MENUS.TOP)
        {
            if (!m_isFooterMenuOpen)
            {
                return;
            }
            subMenuOut(menu);
        }
        else
        {
            subMenuInStart(menu);
        }
    }
    /// <summary>
    /// トップ画面開いていない状態で、フッター押した時の局所処理
    /// </summary>
    private void onButtonClickFooterMenuForOtherTopScene(FOOTER_MENUS menu)
    {
        // Outside the top scene TOP changes scene and marks the return for ExitMenu; other footers
        // still open their sub menu over the current scene.
        if (menu == FOOTER_MENUS.TOP)
        {
            m_isBackToTopScene = true;
            SceneChange(SceneChanger.SceneName.TOP);
        }
        else
        {
            subMenuInStart(menu);
        }
    }

    /// <summary>
    /// シーン遷移無しで、トップ画面の下画面を切り替える機能
    /// </summary>
    private void subMenuInStart(FOOTER_MENUS menu)
    {
        // Pressing the footer whose sub menu is already open does nothing.
        if (m_isFooterMenuOpen && m_currentFooterMenu == menu)
        {
            return;
        }

        if (m_isFooterMenuOpen == false)
        {
            subMenuIn(menu);
        }
        else
        {
            // Another sub menu is open: it animates out and its back-button registration is
            // removed, and FooterSubMenuOutInProc opens menu once the close ends.
            m_nextFooterMenu = menu;
            m_isFooterMenuOpen = true;
            e_FooterSubMenu[(int)m_currentFooterMenu].animCtrl.m_IsFinish = false;
            e_FooterSubMenu[(int)m_currentFooterMenu].anim.SetTrigger(HEADER_FOOTER_ANIM_TRIGGER_OUT);
            m_footerSubMenuState = FOOTER_SUB_MENU_STATE.MENU_OUT_IN;
            if (e_FooterSubMenu[(int)m_currentFooterMenu].rootObject != null)
            {
                BackButtonManager.Instance.DeleteList(e_FooterSubMenu[(int)m_currentFooterMenu].rootObject);
            }
        }
    }

    /// <summary>
    /// トップ画面のサブメニュー開く
    /// </summary>
    private void subMenuIn(FOOTER_MENUS menu)
    {
        // m_oldFooterMenu remembers this footer so ExitMenu can reopen it after a scene change.
        m_nextFooterMenu = menu;
        m_oldFooterMenu = menu;
        m_isFooterMenuOpen = true;
        e_FooterSubMenu[(int)m_nextFooterMenu].rootObject.SetActive(true);
        e_FooterSubMenu[(int)m_nextFooterMenu].animCtrl.m_IsFinish = false;
        e_FooterSubMenu[(int)m_nextFooterMenu].anim.SetTrigger(HEADER_FOOTER_ANIM_TRIGGER_IN);
        m_footerSubMenuState = FOOTER_SUB_MENU_STATE.MENU_IN;
        e_FooterSubMenuBackGround.SetActive(true);
        // Registers the root with BackButtonManager; subMenuOut, the switch path and ExitMenu
        // remove it again.
        BackButtonManager.Instance.AddList(e_FooterSubMenu[(int)m_nextFooterMenu].rootObject, m_isBackButtonMemory);
        // On TOP and ADVERTISE the return part replaces chat while a sub menu is open.
        if (IS_EMBLEM_CTRL[(int)m_menuType] == true) {
            m_headerParts[(int)HEADER_PARTS.RETURN_BUTTON].SetActive(true);
            m_headerParts[(int)HEADER_PARTS.CHAT].SetActive(false);
        }
        if (m_nextFooterMenu != FOOTER_MENUS.OTHERS)
        {
            // Every panel jumps to its end state: the saved slot's panel big and all others small;
            // OTHERS has no panel animation.
            setActivePanelAnim(m_nextFooterMenu, e_FooterSubMenu[(int)m_nextFooterMenu].mainPanelId, -1, true, true);
        }
        
    }

    /// <summary>
    /// トップ画面のサブメニュー閉じる
    /// </summary>
    private void subMenuOut(FOOTER_MENUS menu)
    {
        // menu becomes current when the close finishes; the open flag stays true until then, while
        // the MENU_OUT state blocks further taps.
        e_FooterSubMenuBackGround.SetActive(false);
        m_nextFooterMenu = menu;
        m_oldFooterMenu = menu;
        e_FooterSubMenu[(int)m_currentFooterMenu].animCtrl.m_IsFinish = false;
        e_FooterSubMenu[(int)m_currentFooterMenu].anim.SetTrigger(HEADER_FOOTER_ANIM_TRIGGER_OUT);
        m_footerSubMenuState = FOOTER_SUB_MENU_STATE.MENU_OUT;
        // The registration is only removed while a sub menu is actually open.
        if (e_FooterSubMenu[(int)m_currentFooterMenu].rootObject != null && m_isFooterMenuOpen == true)
        {
            BackButtonManager.Instance.DeleteList(e_FooterSubMenu[(int)m_currentFooterMenu].rootObject);
        }
        bool isTop = true;
        if (SceneChanger.Instance.IsActive(SceneChanger.SceneName.TOP) == false)
        {
            isTop = false;
        }

        // Chat returns only in the top scene; elsewhere the return part stays visible.
        if (isTop == true && IS_EMBLEM_CTRL[(int)m_menuType] == true) {
            m_headerParts[(int)HEADER_PARTS.RETURN_BUTTON].SetActive(false);
            m_headerParts[(int)HEADER_PARTS.CHAT].SetActive(true);
        }
    }

    /// <summary>
    /// フッターメニューの、サブメニューパネルの最大数を返す
    /// </summary>
    private int getFooterSubMenuPanelNum(FOOTER_MENUS menu)
    {
        // Panel count per footer taken from its SUBMENU enum; TOP and any other value give 0.
        int panelNum = 0;
        switch (menu)
        {
        case FOOTER_MENUS.GAME:
            panelNum = (int)SUBMENU_GAME_PANELS.NUM;
            break;
        case FOOTER_MENUS.TRAINING:
            panelNum = (int)SUBMENU_TRAINING_PANELS.NUM;
            break;
        case FOOTER_MENUS.TEAM:
            panelNum = (int)SUBMENU_TEAM_PANELS.NUM;
            break;
        case FOOTER_MENUS.SCOUT:
            panelNum = (int)SUBMENU_SCOUT_PANELS.NUM;
            break;
        case FOOTER_MENUS.COMMUNITY:
            panelNum = (int)SUBMENU_COMMUNITY_PANELS.NUM;
            break;
        case FOOTER_MENUS.OTHERS:
            panelNum = (int)SUBMENU_OTHERS_PANELS.NUM;
            break;
        default:
            break;
        }
        return panelNum;
    }

    /// <summary>
    /// 現在のIDから、現在パネルのならびの位置の取得
    /// </summary>
    private int getPanelNoToIndex(FOOTER_MENUS menu, int current_id)
    {
        // Converts a panel id into its slot among active panels. With panels 0 to 3 and panel 2
        // hidden, id 3 gives slot 2. Returns 0 when the id is hidden, not found, or the menu has
        // no row.
        int index = 0;

        GameObject scrollMenu = null;
        if (menu >= FOOTER_MENUS.GAME && menu < FOOTER_MENUS.NUM)
        {
            scrollMenu = e_FooterSubMenu[(int)menu].scrollMenu;
        }

        if (scrollMenu == null)
        {
            return index;
        }

        // Inactive panels are skipped and take no slot.
        int activeNum = 0;
        for (int i = 0; i < getFooterSubMenuPanelNum(menu); i++)
        {
            string parts = string.Format(FOOTER_SUBMENU_PANEL_NAME, i);
            if (scrollMenu.transform.Find(parts).gameObject.activeInHierarchy == false)
            {
                continue;
            }

            if (i == current_id)
            {
                index = activeNum;
                break;
            }
            activeNum++;
        }

        return index;
    }

    /// <summary>
    /// 現在のパネルのならびの位置から、現在パネルのIDの取得
    /// </summary>
    private int getIndexToPanelNo(FOOTER_MENUS menu, int current_id)
    {
        // Inverse of getPanelNoToIndex: in the same layout slot 2 gives id 3; a slot past the last
        // active panel gives 0.
        int index = 0;

        GameObject scrollMenu = null;
        if (menu >= FOOTER_MENUS.GAME && menu < FOOTER_MENUS.NUM)
        {
            scrollMenu = e_FooterSubMenu[(int)menu].scrollMenu;
        }

        if (scrollMenu == null)
        {
            return index;
        }

        int activeNum = 0;
        for (int i = 0; i < getFooterSubMenuPanelNum(menu); i++)
        {
            string parts = string.Format(FOOTER_SUBMENU_PANEL_NAME, i);
            if (scrollMenu.transform.Find(parts).gameObject.activeInHierarchy == false)
            {
                continue;
            }

            if (activeNum == current_id)
            {
                index = i;
                break;
            }
            activeNum++;
        }

        return index;
    }

    /// <summary>
    /// フッターメニューパネルのアニメーションセット
    /// </summary>
    private void setActivePanelAnim(FOOTER_MENUS menu, int current_id, int old_id, bool is_big, bool is_anim_end = false)
    {
        // Animates panels of one row through CupScene.StartAnimPanel; current_id and old_id are
        // slots turned into panel ids, and an old_id of -1 means there is no old panel.
        GameObject scrollMenu = null;
        if (menu >= FOOTER_MENUS.GAME && menu < FOOTER_MENUS.NUM)
        {
            scrollMenu = e_FooterSubMenu[(int)menu].scrollMenu;
        }

        if (scrollMenu == null)
        {
            return;
        }

        int current_panel_index = getIndexToPanelNo(menu, current_id);
        int old_panel_index = old_id;
        if (old_id != -1)
        {
            old_panel_index = getIndexToPanelNo(menu, old_id);
        }

        for (int i = 0; i < getFooterSubMenuPanelNum(menu); i++)
        {
            // While scrolling only the old and new centered panels change; with is_anim_end every
            // panel is set, the centered one to big and the rest to small.
            if (is_anim_end == false && i != old_panel_index && i != current_panel_index)
            {
                continue;
            }

            string parts = string.Format(FOOTER_SUBMENU_PANEL_NAME, i);
            GameObject scroll = scrollMenu.transform.Find(parts).gameObject;
            if (scroll == null)
            {
                continue;
            }
            // The centered panel takes is_big and the others its opposite; every shown call passes
            // true.
            bool isBig = (i == current_panel_index) ? is_big : !is_big;
            CupScene.StartAnimPanel(scroll, isBig, is_anim_end);
        }
    }

    /// <summary>
    /// フッターメニューのアニメーション更新
    /// </summary>
    private void updatePanelAnim()
    {
        // OTHERS and TOP have no slot tracking.
        if(m_currentFooterMenu == FOOTER_MENUS.OTHERS)
        {
            return;
        }
        
        if (m_currentFooterMenu == FOOTER_MENUS.TOP)
        {
            return;
        }

        int tmpPanel = e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId;

        GameObject scrollMenu = e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu;
        RectTransform menuRectTransform = scrollMenu.GetComponent<RectTransform>();
        e_FooterSubMenu[(int)m_currentFooterMenu].scrollPosX = menuRectTransform.anchoredPosition3D.x;
        float width = PANEL_WIDTH;
        // Slot from the row's x, rounded to the nearest panel: x -800 gives (800+261)/522 = 2 and
        // x -700 gives 1. Clamped to 0 and to the total panel count minus one, hidden panels
        // counted.
        e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId = (int)((-e_FooterSubMenu[(int)m_currentFooterMenu].scrollPosX + width / 2) / width);
        if (e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId < 0)
        {
            e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId = 0;
        }

        int allPanelNum = getFooterSubMenuPanelNum(m_currentFooterMenu);
        if (e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId > allPanelNum - 1)
        {
            e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId = allPanelNum - 1;
        }

        // パネルアニメーション
        if (tmpPanel != e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId)
        {
            // Only a change of slot starts the grow and shrink of the two panels involved.
            setActivePanelAnim(m_currentFooterMenu, e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId, tmpPanel, true);
        }
    }

    /// <summary>
    /// フッター画像アニメーションをPressedに
    /// </summary>
    private void animTriggerPressed(int index)
    {
        // Only the upper bound is checked; NUM and anything larger are ignored.
        if (index >= m_footerMenuAnim.Length)
        {
            return;
        }

        // The other two triggers are reset so a trigger queued earlier can't fire a later
        // transition. SetTrigger waits for the controller's transition, while the Play variants
        // below jump to the state at once.
        m_footerMenuAnim[index].ResetTrigger("Normal");
        m_footerMenuAnim[index].ResetTrigger("Highlighted");
        m_footerMenuAnim[index].SetTrigger("Pressed");
    }

    /// <summary>
    /// フッター画像アニメーションをPressedで再生
    /// </summary>
    private void animPlayPressed(int index)
    {
        if (index >= m_footerMenuAnim.Length)
        {
            return;
        }

        m_footerMenuAnim[index].ResetTrigger("Normal");
        m_footerMenuAnim[index].ResetTrigger("Highlighted");
        m_footerMenuAnim[index].Play("Pressed");
    }

    /// <summary>
    /// フッター画像アニメーションをNormalに
    /// </summary>
    private void animTriggerNormal(int index)
    {
        if (index >= m_footerMenuAnim.Length)
        {
            return;
        }

        m_footerMenuAnim[index].ResetTrigger("Pressed");
        m_footerMenuAnim[index].ResetTrigger("Highlighted");
        m_footerMenuAnim[index].SetTrigger("Normal");
    }

    /// <summary>
    /// フッター画像アニメーションをNormalで再生
    /// </summary>
    private void animPlayNormal(int index)
    {
        if (index >= m_footerMenuAnim.Length)
        {
            return;
        }

        m_footerMenuAnim[index].ResetTrigger("Pressed");
        m_footerMenuAnim[index].ResetTrigger("Highlighted");
        m_footerMenuAnim[index].Play("Normal");
    }

    /// <summary>
    /// フッター画像アニメーションをHighlightedに
    /// </summary>
    private void animTriggerHighlighted(int index)
    {
        if (index >= m_footerMenuAnim.Length)
        {
            return;
        }

        m_footerMenuAnim[index].ResetTrigger("Pressed");
        m_footerMenuAnim[index].ResetTrigger("Normal");
        m_footerMenuAnim[index].SetTrigger("Highlighted");
    }

    /// <summary>
    /// フッター画像アニメーションをHighlightedで再生
    /// </summary>
    private void animPlayHighlighted(int index)
    {
        if (index >= m_footerMenuAnim.Length)
        {
            return;
        }

        m_footerMenuAnim[index].ResetTrigger("Pressed");
        m_footerMenuAnim[index].ResetTrigger("Normal");
        m_footerMenuAnim[index].Play("Highlighted");
    }

    /// <summary>
    /// 押し始めのフッターがFOOTER_MENUのインデックスの値におさまっているかを返す
    /// </summary>
    private bool isPressedStartFooterMenuValid()
    {
        // NUM is the no-press value, so this is false whenever no press is in progress.
        return ((int)m_pressedStartFooterMenu >= (int)FOOTER_MENUS.TOP && (int)m_pressedStartFooterMenu < (int)FOOTER_MENUS.NUM);
    }

    /// <summary>
    /// 押し始めて、今の瞬間のフッターがFOOTER_MENUのインデックスの値におさまっているかを返す
    /// </summary>
    private bool isPressedCurrentFooterMenuValid()
    {
        return ((int)m_pressedCurrentFooterMenu >= (int)FOOTER_MENUS.TOP && (int)m_pressedCurrentFooterMenu < (int)FOOTER_MENUS.NUM);
    }

    /// <summary>
    /// フッターの上にマウスが重なった時や押した時に呼ばれるコールバック関数
    /// </summary>
    public void OnPointerEnterFooterMenu(int index)
    {
        // Entering a footer matters only during a press that began on a footer.
        if (!isClickEnable())
        {
            return;
        }

        if (isPressedStartFooterMenuValid())
        {
            m_pressedCurrentFooterMenu = (FOOTER_MENUS)index;
            animTriggerPressed((int)m_pressedCurrentFooterMenu);
            // If the press began on the highlighted footer, sliding off turns that footer Normal
            // and sliding back replays Pressed on it.
            if (m_pressedStartFooterMenu == m_currentFooterMenu)
            {
                if (m_pressedCurrentFooterMenu != m_pressedStartFooterMenu)
                {
                    animTriggerNormal((int)m_pressedStartFooterMenu);
                }
                else
                {
                    animPlayPressed((int)m_pressedStartFooterMenu);
                }
            }
        }
    }

    /// <summary>
    /// フッターの上からマウスが離れた時に呼ばれるコールバック関数
    /// </summary>
    public void OnPointerExitFooterMenu()
    {
        // Leaving a footer mid-press returns the footer under the pointer to Normal and marks the
        // pointer as off all footers.
        if (isPressedStartFooterMenuValid())
        {
            animTriggerNormal((int)m_pressedCurrentFooterMenu);
            m_pressedCurrentFooterMenu = FOOTER_MENUS.NUM;
        }
    }

    /// <summary>
    /// フッターの上に置いてるマウスを押した時に呼ばれるコールバック関数
    /// </summary>
    public void OnPointerDownFooterMenu(int index)
    {
        if (!isClickEnable())
        {
            return;
        }

        // A press begins: start and current are this footer, which plays Pressed while every other
        // footer plays Normal.
        m_pressedStartFooterMenu = m_pressedCurrentFooterMenu = (FOOTER_MENUS)index;

        animPlayPressed((int)m_pressedStartFooterMenu);
        foreach (FOOTER_MENUS footerMenu in Enum.GetValues(typeof(FOOTER_MENUS)))
        {
            if (footerMenu == FOOTER_MENUS.NUM)
            {
                break;
            }

            if (footerMenu != m_pressedStartFooterMenu)
            {
                animPlayNormal((int)footerMenu);
            }
        }
    }

    /// <summary>
    /// フッターの上でのマウスの押下を終了した時に呼ばれるコールバック関数
    /// </summary>
    public void OnPointerUpFooterMenu()
    {
        // Release acts on the footer under the pointer at that moment, which may differ from the
        // one where the press began.
        if (isPressedStartFooterMenuValid())
        {
            if (isPressedCurrentFooterMenuValid())
            {
                //クリック動作を行う関数へ飛ばす
                int index = (int)m_pressedCurrentFooterMenu;
                // The click runs before the sound and highlight; OnButtonClickFooterMenu has its
                // own guards and can still ignore the press.
                OnButtonClickFooterMenu(index);
                Sound.PlayDecideSE();
                animTriggerHighlighted(index);
            }
            else if (isPressedStartFooterMenuValid())
            {
                // Released off the footers: the current footer gets its highlight back.
                animPlayHighlighted((int)m_currentFooterMenu);
            }
        }

        // Press tracking ends on every release, valid or not.
        m_pressedCurrentFooterMenu = m_pressedStartFooterMenu = FOOTER_MENUS.NUM;
    }
    #endregion

    #region ゲームメニュー
    /// <summary>
    /// ゲーム項目の押下後の機能
    /// </summary>
    public void OnButtonClickGame(int index)
    {
        // A rejected tap makes no sound and sends nothing; an accepted one may also have started
        // an auto scroll to this panel.
        if (!isClickEnable(index))
        {
            return;
        }

        Sound.PlayDecideSE();

        BellevoFlurryManager.FlurryLogEventGameSubMenu(index);

        // A locked panel only shows its lock dialog; no request is sent and the slot isn't saved.
        string lockMessage = m_BadgeInfo.m_Game.UseLockMessage(index);
        if (lockMessage != null)
        {
            DialogManager.mInstance.CallAppliDialogBase(
               TextDataManager.Change(lockMessage),
               BaseDialog.ButtonType.Ok,
               delegate(Dialog dialog, int result)
               {

               }
           );
            return;
        }

        switch ((SUBMENU_GAME_PANELS)index)
        {
        case SUBMENU_GAME_PANELS.CAREER:
            // Career and cup use dedicated requests whose callbacks store their data before
            // changing scene.
            new Network.MessageGetCareerStats(CallbackMessage, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.CAREER]).Send();
            break;
        case SUBMENU_GAME_PANELS.CUP:
            new Network.MessageGetPossibilityCup(CallbackMessageCup, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.CUP]).Send();
            break;
        case SUBMENU_GAME_PANELS.UNION:
            // Union cup navigation is handed to UnionCupDataManager with TOP recorded as its
            // from-scene.
            UnionCupDataManager.mUnionCupTopMenuFromScene = SceneChanger.SceneName.TOP;
            UnionCupDataManager.GetInstance().GoToUnionCupSceneFromMenu();
            break;
        case SUBMENU_GAME_PANELS.FRIENDLY_MATCH:
            // m_nextScene has to be set before the request, since CallbackMessageMasterCheck reads
            // it when the response arrives.
            m_nextScene = SceneChanger.SceneName.FRIENDLY_MATCH;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.MATCH]).Send();
            break;
        }

        // Writes the centered slots back to save data if any changed.
        saveFooterMenu();
    }
    #endregion
    #region トレーニングメニュー
    /// <summary>
    /// トレーニング項目の押下後の機能
    /// </summary>
    public void OnButtonClickTraining(int index)
    {

        if (!isClickEnable(index))
        {
            return;
        }

        Sound.PlayDecideSE();

        BellevoFlurryManager.FlurryLogEventTrainingSubMenu(index);

        // Entire, individual and abroad training have lock messages; daily and coach never show
        // one.
        string lockMessage = m_BadgeInfo.m_Training.UseLockMessage(index);
        if (lockMessage != null)
        {
            DialogManager.mInstance.CallAppliDialogBase(
               TextDataManager.Change(lockMessage),
               BaseDialog.ButtonType.Ok,
               delegate(Dialog dialog, int result)
               {

               }
           );
            return;
        }


        switch ((SUBMENU_TRAINING_PANELS)index)
        {
        case SUBMENU_TRAINING_PANELS.DAILY:
            new Network.MessageGetDailyTraining(CallbackMessageDailyTraining, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.DAILY]).Send();
            break;
        case SUBMENU_TRAINING_PANELS.COACH:
            m_nextScene = SceneChanger.SceneName.COACHING;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.COACHING]).Send();
            break;
        case SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING:
            m_nextScene = SceneChanger.SceneName.ENTIRE_TRAINING;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.ENTIRE_TRAINING]).Send();
            break;
        case SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING:
            m_nextScene = SceneChanger.SceneName.INDIVIDUAL_TRAINING;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.INDIVIDUAL_TRAINING]).Send();
            break;
        case SUBMENU_TRAINING_PANELS.ABROAD:
            new Network.MessageGetAbroadTraining(CallbackMessageGetAbroadTraining, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.ABROAD]).Send();
            break;
        }

        saveFooterMenu();
    }
    #endregion

    #region チームメニュー
    /// <summary>
    /// チーム項目の押下後の機能
    /// </summary>
    public void OnButtonClickTeam(int index)
    {

        if (!isClickEnable(index))
        {
            return;
        }

        Sound.PlayDecideSE();

        BellevoFlurryManager.FlurryLogEventTeamSubMenu(index);

        switch ((SUBMENU_TEAM_PANELS)index)
        {
        // These team entries index the master check list with the scene name value itself, cast to
        // int.
        case SUBMENU_TEAM_PANELS.USER_TEAM:
            m_nextScene = SceneChanger.SceneName.FORMATION;
            GameStateManager.mGameMode = GameStateManager.GameMode.Top;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)m_nextScene]).Send();
            break;
        case SUBMENU_TEAM_PANELS.STOCKYARD:
            // The stockyard type is reset to DEFAULT before the request.
            StockyardDataManager.mType = StockyardDataManager.StockyardType.DEFAULT;
            m_nextScene = SceneChanger.SceneName.STOCKYARD;
            GameStateManager.mGameMode = GameStateManager.GameMode.Top;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)m_nextScene]).Send();
            break;
        case SUBMENU_TEAM_PANELS.ITEM:
            m_nextScene = SceneChanger.SceneName.ITEM;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.ITEM]).Send();
            break;
        case SUBMENU_TEAM_PANELS.SELL:
            m_nextScene = SceneChanger.SceneName.PLAYER_SELL_LIST;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)m_nextScene]).Send();
            break;
        case SUBMENU_TEAM_PANELS.USER:
            // Same path as tapping the header emblem.
            new Network.MessageGetMaster(CallbackMessageMasterCheckClubInfo, OtherMasterDefine.m_MasterCheckList[(int)OtherMasterDefine.MASTER_NAME.CLUB_INFORMATION]).Send();
            break;
        case SUBMENU_TEAM_PANELS.USER_FOOTBALLER:
            m_nextScene = SceneChanger.SceneName.PLAYER_LIST;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)m_nextScene]).Send();
            break;
        }

        saveFooterMenu();
    }
    #endregion

    #region スカウトメニュー
    /// <summary>
    /// スカウト項目の押下後の機能
    /// </summary>
    public void OnButtonClickScout(int index)
    {

        if (!isClickEnable(index))
        {
            return;
        }

        Sound.PlayDecideSE();

        BellevoFlurryManager.FlurryLogEventScoutSubMenu(index);

        switch ((SUBMENU_SCOUT_PANELS)index)
        {
        case SUBMENU_SCOUT_PANELS.GACHA:
            // Gacha changes scene directly with no master check.
            SceneChange(SceneChanger.SceneName.SCOUT);
            break;
        case SUBMENU_SCOUT_PANELS.SHOP:
            m_nextScene = SceneChanger.SceneName.ITEM_SHOP;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.ITEM_SHOP]).Send();
            break;
        case SUBMENU_SCOUT_PANELS.MEDAL:
            m_nextScene = SceneChanger.SceneName.MEDAL_TRADE;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.EXCHANGE_MEDAL]).Send();
            break;
        case SUBMENU_SCOUT_PANELS.EXCHANGE_TICKETS:
            m_nextScene = SceneChanger.SceneName.EXCHANGE_TICKETS;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.EXCHANGE_TICKET]).Send();
            break;
        }

        saveFooterMenu();
    }
    #endregion

    #region コミュニティメニュー
    /// <summary>
    /// コミュニティ項目の押下後の機能
    /// </summary>
    public void OnButtonClickCommunity(int index)
    {

        if (!isClickEnable(index))
        {
            return;
        }

        Sound.PlayDecideSE();

        BellevoFlurryManager.FlurryLogEventCommunitySubMenu(index);

        // Only the union panel can return a lock message here.
        string lockMessage = m_BadgeInfo.m_Community.UseLockMessage(index);
        if (lockMessage != null)
        {
            DialogManager.mInstance.CallAppliDialogBase(
               TextDataManager.Change(lockMessage),
               BaseDialog.ButtonType.Ok,
               delegate(Dialog dialog, int result)
               {

               }
           );
            return;
        }

        switch ((SUBMENU_COMMUNITY_PANELS)index)
        {
        // The union scene opens directly; friendship and trade check master data first.
        case SUBMENU_COMMUNITY_PANELS.UNION:
            SceneChange(SceneChanger.SceneName.UNION);
            break;
        case SUBMENU_COMMUNITY_PANELS.FRIENDSHIP:
            m_nextScene = SceneChanger.SceneName.FRIEND;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.FRIEND]).Send();
            break;
        case SUBMENU_COMMUNITY_PANELS.TEACHERDISCIPLE:
            // CallbackMessage stores the teacher-disciple response in InviteManager and then opens
            // INVITE.
            new Network.MessageGetTeacherDisciples(CallbackMessage, 1, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.INVITE]).Send();
            break;
        case SUBMENU_COMMUNITY_PANELS.TRADE:
            // Trade sends nothing unless TradeUtil.CheckMyTotalLoginDay passes; the slot is saved
            // either way.
            if (TradeUtil.CheckMyTotalLoginDay())
            {
                m_nextScene = SceneChanger.SceneName.TRADE;
                new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.TRADE]).Send();
            }
            break;
        }

        saveFooterMenu();
    }
    #endregion

    #region SNS使用SNS-DATA選択画面

    /// <summary>
    /// Getter and setter for the SNS data selection flag, which OnButtonClickOthers clears on every
    /// tap.
    /// </summary>
    public bool SnsButtonPerparationCheck()
    {
        return m_snsDataSelectFlag;
    }
    public void SnsButtonPerparationSet(bool flag)
    {
        m_snsDataSelectFlag = flag;
    }

    /// <summary>
    /// SNSデータ選択中フラグ
    /// </summary>
    private bool m_snsDataSelectFlag = false;
    #endregion

    #region オプションメニュー
    /// <summary>
    /// オプション項目の押下後の機能
    /// </summary>
    public void OnButtonClickOthers(int index)
    {
        // Cleared before the guard, so even a rejected tap resets it.
        m_snsDataSelectFlag = false;
        if (!isClickEnable(index))
        {
            return;
        }

        Sound.PlayDecideSE();

        BellevoFlurryManager.FlurryLogEventOthersSubMenu(index);

        // Others taps never save a slot, and the OTHERS row never auto scrolls.
        switch ((SUBMENU_OTHERS_PANELS)index)
        {
        case SUBMENU_OTHERS_PANELS.OPTION:
            m_nextScene = SceneChanger.SceneName.OTHERS;
            new Network.MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.OTHERS]).Send();
            // Records which others entry led to the OTHERS scene.
            GameStateManager.mOthersButtonIndex = index;
            break;
        case SUBMENU_OTHERS_PANELS.CHANGEUSERTERMINAL:
            SNSSelect.CreateInstance();
            if (SNSSelect.IsInstance)
            {
                SNSSelect.Instance.gameObject.SetActive(true);
            }
            break;
        case SUBMENU_OTHERS_PANELS.HELP:
            // Help opens as a coroutine running on this component.
            StartCoroutine(HelpWindowManager.mInstance.Open(HelpDefine.HelpID.top));
            break;
        case SUBMENU_OTHERS_PANELS.SUPPORT:
            optionToSupport();
            break;
        case SUBMENU_OTHERS_PANELS.ENQUETE:
            optionToSurvey();
            break;
        }
    }

    private void optionToSupport()
    {
        BelleVoZendeskBridge.GetInstance(this).ShowChoiceDialog(false);
    }

    private void optionToSurvey()
    {
        openUrl("URL_WEBVIEW_TYPE_SURVEY");
    }

    /// <summary>
    /// ブラウザでURLを開く.
    /// </summary>
    /// <param name="urlWebViewType"></param>
    private void openUrl(string urlWebViewType)
    {
        // Looks up a URL by the user's division and region for the given web view type constant
        // and opens it with Application.OpenURL; nothing opens when no URL is found.
        string url = null;

        if (Sound.mIsSoundLoad) Sound.PlayDecideSE();

        bool isGetByWebViewUrlData = false;

        // Tables are loaded here only if empty, and the flags make sure only tables loaded here
        // are reset afterwards, so tables loaded by others stay in place.
        if (DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Count == 0)
        {
            DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Load();
            isGetByWebViewUrlData = true;
        }

        bool isFromGameConstant = false;
        if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.Count == 0)
        {
            DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.Instance.Load();
            isFromGameConstant = true;
        }

        WebViewUrlData data = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, GameConstantDataManager.Get(urlWebViewType).intValue, true);
        if (data != null)
        {
            url = data.GetURL();
        }

        if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance && isFromGameConstant)
        {
            DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.Instance.Reset();
        }

        if (DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.IsExistInstance && isGetByWebViewUrlData)
        {
            DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Reset();
        }

        if (url != null)
        {
            Application.OpenURL(url);
        }
    }

    #endregion

    #region 暗号コイン(ガチャを引くための課金ポイント)
    /// <summary>
    /// BFBCOINに対する操作を開始する
    /// </summary>
    public void OnButtonClickBfbCoin()
    {
        // Ignored inside the item shop scene and while the global exclusive lock can't be taken.
        if (SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.ITEM_SHOP) return;
        if (!ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global)) return;

        // Both the purchase-close path and the decline path release the global lock and run the
        // close callback, so the lock is freed either way.
        ItemShopDialog.ShowYoungProtectIfNeed(delegate()
        {
            // 購入
            ItemManager.mInstance.ItemShop(
                ItemShopDialog.DrawType.BELLEVO_POINT,
                0,
                delegate(bool flg)
                {
                    ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
                    if (m_itemShopCloseCallback != null) m_itemShopCloseCallback();
                });
        },
        delegate()
        {
            ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
            if (m_itemShopCloseCallback != null) m_itemShopCloseCallback();
        });
    }
    #endregion
    #region シーン遷移

    /// <summary>
    /// シーン遷移を行うメソッド
    /// </summary>
    private void SceneChange(SceneChanger.SceneName scene)
    {
        // Only the listed scenes pass through; any other value, INVALID included, is replaced by
        // FRIENDLY_MATCH before the request.
        switch (scene)
        {
        case SceneChanger.SceneName.TOP:
        case SceneChanger.SceneName.CUP:
        case SceneChanger.SceneName.DAILY_TRAINING:
        case SceneChanger.SceneName.COACHING:
        case SceneChanger.SceneName.STUDY_ABROAD:
        case SceneChanger.SceneName.FORMATION:
        case SceneChanger.SceneName.STOCKYARD:
        case SceneChanger.SceneName.PLAYER_SELL_LIST:
        case SceneChanger.SceneName.PLAYER_LIST:
        case SceneChanger.SceneName.SCOUT:
        case SceneChanger.SceneName.ITEM_SHOP:
        case SceneChanger.SceneName.MEDAL_TRADE:
        case SceneChanger.SceneName.FRIEND:
        case SceneChanger.SceneName.INVITE:
        case SceneChanger.SceneName.TRADE:
        case SceneChanger.SceneName.OTHERS:
        case SceneChanger.SceneName.JUST_MEET:
        case SceneChanger.SceneName.FREE_KICK:
        case SceneChanger.SceneName.INDIVIDUAL_TRAINING:
        case SceneChanger.SceneName.ENTIRE_TRAINING:
        case SceneChanger.SceneName.CAREER:
        case SceneChanger.SceneName.LEAGUE_SITUATION:
        case SceneChanger.SceneName.CAREER_RAID:
        case SceneChanger.SceneName.LEAGUE_RESULT:
        case SceneChanger.SceneName.MATCH:
        case SceneChanger.SceneName.UNION:
        case SceneChanger.SceneName.UNION_CUP_TOP_MENU:
        case SceneChanger.SceneName.EXCHANGE_TICKETS:
        case SceneChanger.SceneName.LOGIN_BONUS:
        case SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER:
        case SceneChanger.SceneName.ITEM:
            // 問題なし
            break;
        default:
            scene = SceneChanger.SceneName.FRIENDLY_MATCH;
            break;
        }

        // The locker is shown only when SceneChanger accepted the change.
        if (SceneChanger.Instance.SceneChange(scene))
        {
            m_buttonLocker.SetActive(true);
        }
    }


    /// <summary>
    /// 通信結果の受信処理
    /// </summary>
    private bool CallbackMessage(Core.NetworkMessage message)
    {
        // Returns true when the response was handled, and false on failure or for an API not
        // listed here.
        switch (message.Api)
        {
        case Common.ApiType.GetCareerStats: //キャリア情報受信
            {
                Network.MessageGetCareerStats careerMessage = (Network.MessageGetCareerStats)message;

                // With a version list the scene change waits for the master setup; without one it
                // happens now.
                if (careerMessage.IsSuccess)
                {
                    SceneChanger.SceneName nextScene = SetCareerDataFromApi(careerMessage);
                    if (careerMessage.VersionList != null)
                    {
                        GameTotalDataManager.mInstance.SetupAll(careerMessage.VersionList, true);
                        m_isSetupMaster = true;
                        m_afterMasterSetupScene = nextScene;
                    }
                    else
                    {
                        SceneChange(nextScene);
                    }
                    return true;
                }
            }
            break;

        case Common.ApiType.GetAreaStats: // AreaStatus受信
            {
                Network.MessageGetAreaStatus areaMessage = (Network.MessageGetAreaStatus)message;
                if (areaMessage.IsSuccess == true)
                {
                    // Merges the response leagues into the stored area status list.
                    CareerDataManager.Instance.mAreaStatusResponse.current_league_id = areaMessage.mCurrentLeagueId;
                    if (areaMessage.mLeagues != null)
                    {
                        // checkFlg ends true only when the stored list is non-empty and shares at
                        // least one id with the response; leagues new to the list are then flagged
                        // isAdd.
                        bool checkFlg = false;
                        if (CareerDataManager.Instance.mAreaStatusResponse.leagues == null)
                        {
                            CareerDataManager.Instance.mAreaStatusResponse.leagues = new List<CareerDataManager.PanelData>();
                        }
                        foreach (CareerDataManager.PanelData responseData in CareerDataManager.Instance.mAreaStatusResponse.leagues)
                        {
                            for (int i = 0; i < areaMessage.mLeagues.Count; i++)
                            {
                                if (areaMessage.mLeagues[i].career_league_id == responseData.id)
                                {
                                    checkFlg = true;
                                    break;
                                }
                            }
                            if (checkFlg)
                            {
                                break;
                            }
                        }
                        if (CareerDataManager.Instance.mAreaStatusResponse.leagues.Count <= 0)
                        {
                            checkFlg = false;
                        }
                        // Each response league reuses the stored entry with its id or a new one,
                        // is removed and added again at the end, so the list ends with untouched
                        // entries first and then the response leagues in response order.
                        for (int i = 0; i < areaMessage.mLeagues.Count; i++)
                        {
                            bool isAdd = true;
                            CareerDataManager.PanelData CurrentReadCareerLeagueDatas = null;
                            foreach (CareerDataManager.PanelData responseData in CareerDataManager.Instance.mAreaStatusResponse.leagues)
                            {
                                if (responseData.id == areaMessage.mLeagues[i].career_league_id)
                                {
                                    CurrentReadCareerLeagueDatas = responseData;
                                    CareerDataManager.Instance.mAreaStatusResponse.leagues.Remove(responseData);
                                    isAdd = false;
                                    break;
                                }
                            }
                            if (CurrentReadCareerLeagueDatas == null)
                            {
                                CurrentReadCareerLeagueDatas = new CareerDataManager.PanelData();
                            }
                            CurrentReadCareerLeagueDatas.id = areaMessage.mLeagues[i].career_league_id;
                            CurrentReadCareerLeagueDatas.clear = 0;
                            CurrentReadCareerLeagueDatas.evaluations = areaMessage.mLeagues[i].league_evaluations;
                            CurrentReadCareerLeagueDatas.league_drops = areaMessage.mLeagues[i].league_drops;
                            // clear counts the '1' characters of evaluations, capped at 3: "1101"
                            // gives 3 and "10" gives 1.
                            for (int scoreIndex = (int)CurrentReadCareerLeagueDatas.evaluations.Length - 1; scoreIndex >= 0; scoreIndex--)
                            {
                                if (CurrentReadCareerLeagueDatas.evaluations[scoreIndex] == '1')
                                {
                                    CurrentReadCareerLeagueDatas.clear++;
                                    if (CurrentReadCareerLeagueDatas.clear > 3)
                                    {
                                        CurrentReadCareerLeagueDatas.clear = 3;
                                    }
                                }
                            }
                            if (checkFlg && isAdd)
                            {
                                CurrentReadCareerLeagueDatas.isAdd = true;
                            }
                            else
                            {
                                CurrentReadCareerLeagueDatas.isAdd = false;
                            }
                            CareerDataManager.Instance.mAreaStatusResponse.leagues.Add(CurrentReadCareerLeagueDatas);
                        }
                    }

                    // A non-zero current league chains a league status request into this same
                    // callback.
                    if (areaMessage.mCurrentLeagueId != null && areaMessage.mCurrentLeagueId != 0)
                    {
                        CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = areaMessage.mCurrentLeagueId.Value;
                        new Network.MessageGetLeagueStatus(CallbackMessage, areaMessage.mCurrentLeagueId.Value).Send();
                    }
                    return (true);
                }
            }
            break;
        case Common.ApiType.GetLeagueStats: // CareerResult受信
            {
                Network.MessageGetLeagueStatus leagueMessage = (Network.MessageGetLeagueStatus)message;
                if (leagueMessage.IsSuccess)
                {
                    // Stores the selected league panel, result, rankings and next opponent, then
                    // changes scene through SceneChanger directly, so the button locker isn't
                    // shown.
                    CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = (int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id;

                    CareerLeaguesData areaData = CareerLeaguesDataManager.Get((int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id);

                    if (areaData != null)
                    {
                        AreaObject.AreaParam selectedArea = new AreaObject.AreaParam();
                        selectedArea.mId = (int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id;
                        selectedArea.mMode = 0;
                        selectedArea.mName = areaData.name;
                        selectedArea.mPanelImage = areaData.panel_image;
                        selectedArea.mAwardItems = areaData.league_awards;
                        selectedArea.mAssetbundleNo = areaData.panel_image_assetbundle_no;
                        selectedArea.mEntryAwardItems = null;
                        selectedArea.mIsArea = false;
                        selectedArea.mPanelType = AreaObject.PanelType.LEAGUE;

                        CareerDataManager.PanelData mAreaData = CareerDataManager.Instance.GetResponseLeagueData((int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id);
                        if (mAreaData != null)
                        {
                            selectedArea.mClear = mAreaData.clear;
                        }
                        else
                        {
                            selectedArea.mClear = 0;
                        }
                        CareerDataManager.Instance.mSelectLeague = selectedArea;
                    }
                    CareerDataManager.Instance.mUserCareerLeagueResult = leagueMessage.mUserCareerLeagueResult;
                    CareerDataManager.Instance.SetLeagueRanking(leagueMessage.mLeagueRankings);
                    CareerDataManager.Instance.mNextMatchUser = leagueMessage.mNextMatchUser;

                    SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_SITUATION);

                    return (true);
                }
            }
            break;
        case Common.ApiType.GetTeacherDisciples://教え子情報受信
            {
                Network.MessageGetTeacherDisciples scMessage = (Network.MessageGetTeacherDisciples)message;

                if (scMessage.IsSuccess)
                {
                    // Copies the whole teacher-disciple response into InviteManager before opening
                    // INVITE.
                    InviteManager instance = InviteManager.Instance;
                    instance.mReStudiedTime   = scMessage.mReStudiedTime;   // 再度教え子♪申請可能な時刻
                    instance.mTeacherUser     = scMessage.mTeacherUser;     // 指導者情報
                    instance.mStudentCount    = scMessage.mStudentCount;    // いま現在の教え子数(卒業してない)
                    instance.mCheeringHistory = scMessage.mCheeringHistory; // 応援履歴
                    instance.mStudentUsers    = scMessage.mStudentUsers;    // 教え子情報リスト
                    instance.mStudentGraduateCount = scMessage.mStudentGraduateCount; // すでに卒業させた過去の教え子数(卒業済み)
                    instance.mStudentTotalCount = scMessage.mStudentTotalCount;       // 今まで教えた全教え子数(現在まで教えた。減ることはない)
                    instance.mSpreadTime      = scMessage.mSpreadTime;      // 教え子♪したことでまわりにメッセージ報告してよい時刻

                    //　表示
                    SceneChange(SceneChanger.SceneName.INVITE);

                    return (true);
                }
            }
            break;
        }
        return (false);
    }

    private bool CallbackMessageCup(Core.NetworkMessage message)
    {
        // Same pattern as career: stores cup data, then opens CUP now with the loading circle, or
        // after the master setup, where masterSetupUpdateProc turns the circle on.
        Network.MessageGetPossibilityCup msg = (Network.MessageGetPossibilityCup)message;
        if (msg.IsSuccess)
        {
            SetCupDataFromApi(msg);
            if (msg.VersionList != null)
            {
                GameTotalDataManager.mInstance.SetupAll(msg.VersionList, true);
                m_isSetupMaster = true;
                m_afterMasterSetupScene = SceneChanger.SceneName.CUP;
            }
            else
            {
                GameStateManager.GetInstance().SetLoadingCircle(true);
                SceneChange(SceneChanger.SceneName.CUP);
            }
            return true;
        }
        return false;
    }

    private bool CallbackMessageDailyTraining(Core.NetworkMessage message)
    {
        // Stores the daily training totals and game type, then opens DAILY_TRAINING now or after
        // the master setup.
        Network.MessageGetDailyTraining msg = (Network.MessageGetDailyTraining)message;
        if (msg.IsSuccess)
        {
            SetDailyTrainingDataFromApi(msg);
            if (msg.VersionList != null)
            {
                GameTotalDataManager.mInstance.SetupAll(msg.VersionList, true);
                m_isSetupMaster = true;
                m_afterMasterSetupScene = SceneChanger.SceneName.DAILY_TRAINING;
            }
            else
            {
                SceneChange(SceneChanger.SceneName.DAILY_TRAINING);
            }
            return true;
        }
        return false;
    }

    private bool CallbackMessageGetAbroadTraining(Core.NetworkMessage message)
    {
        // Stores abroad data and sums the counts of every returned item stack into mUserItemStock,
        // which stays 0 when no stacks are returned.
        Network.MessageGetAbroadTraining msg = (Network.MessageGetAbroadTraining)message;
        if (msg.IsSuccess)
        {
            GameStateManager.mUserAbroads = msg.mUserAbroads;
            GameStateManager.mUserItemStock = 0;
            if (msg.mUserItemStacks != null)
            {
                foreach (ItemStack stock in msg.mUserItemStacks)
                {
                    GameStateManager.mUserItemStock += stock.cnt;
                }
            }
            if (msg.VersionList != null)
            {
                GameTotalDataManager.mInstance.SetupAll(msg.VersionList, true);
                m_isSetupMaster = true;
                m_afterMasterSetupScene = SceneChanger.SceneName.STUDY_ABROAD;
            }
            else
            {
                SceneChange(SceneChanger.SceneName.STUDY_ABROAD);
            }
            return true;
        }
        return false;
    }

    private bool CallbackMessageMasterCheck(Core.NetworkMessage message)
    {
        // Generic master check: the destination is whatever m_nextScene the tap handler set before
        // sending.
        Network.MessageGetMaster mcMessage = (Network.MessageGetMaster)message;
        if (mcMessage.IsSuccess)
        {
            if (mcMessage.VersionList != null)
            {
                GameTotalDataManager.mInstance.SetupAll(mcMessage.VersionList, true);
                m_isSetupMaster = true;
                m_afterMasterSetupScene = m_nextScene;
            }
            else
            {
                SceneChange(m_nextScene);
            }
            return true;
        }
        return false;
    }

    private bool CallbackMessageMasterCheckClubInfo(Core.NetworkMessage message)
    {
        // Club information variant: with a version list it stores INVALID as the destination and
        // sets the club-info flag, so masterSetupUpdateProc opens the view instead of changing
        // scene.
        Network.MessageGetMaster mcMessage = (Network.MessageGetMaster)message;
        if (mcMessage.IsSuccess)
        {
            if (mcMessage.VersionList != null)
            {
                GameTotalDataManager.mInstance.SetupAll(mcMessage.VersionList, true);
                m_isSetupMaster = true;
                m_afterMasterSetupScene = SceneChanger.SceneName.INVALID;
                m_isAfterMasterSetupClubInformation = true;
            }
            else
            {
                ClubInformation.CreateInstance();
                if (ClubInformation.IsInstance)
                {
                    ClubInformation.Instance.SetActive(true);
                    ClubInformation.Instance.SetMyClubInfo();
                }
            }
            return true;
        }
        return false;
    }

    #endregion

    #region メニュー表示
    /// <summary>
    /// ロック、キーアイコンのメニュー表示を更新する。
    /// </summary>
    private void UpdateLockDisp( int menu, int panel, bool isDisp, bool isClose)
    {
        // Applies one panel's flags: a lock shows lock and key icons; the button is disabled when
        // closed, or when locked before the compulsory tutorial ends. A lock after the tutorial
        // leaves the button enabled so a tap shows the lock dialog.
        if ( menu >= (int)FOOTER_MENUS.NUM )
        {
            return;
        }
        if ( panel >= SUB_MENU_MAX )
        {
            return;
        }
        bool isLock = false;
        bool isActive = true;
        
        if ( isDisp )
        {
            bool isEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");

            if ( !isEnd )
            {
                isActive = false;
            }
            else if ( isClose )
            {
                isActive = false;
            }
            isLock = true;
        }
        else if ( isClose )
        {
            isActive = false;
            isLock = false;
        }
        if ( e_FooterSubMenu[menu].panel[panel].e_LockIcon != null )
        {
            e_FooterSubMenu[menu].panel[panel].e_LockIcon.SetActive(isLock);
        }
        if ( e_FooterSubMenu[menu].panel[panel].e_KeyIcon != null )
        {
            e_FooterSubMenu[menu].panel[panel].e_KeyIcon.SetActive(isLock);
        }
        e_FooterSubMenu[menu].panel[panel].e_Button.enabled = isActive;

        // Only GAME, TRAINING, SCOUT and COMMUNITY have a tap cursor field; TEAM and OTHERS never
        // show a cursor.
        if ( e_FooterSubMenu[menu].panel[panel].e_TapCursor != null )
        {
            bool isCursor = false;
            switch ( (FOOTER_MENUS)menu )
            {
                case FOOTER_MENUS.GAME:
                if ( m_BadgeInfo.m_Game.m_TapCursor == panel )
                {
                    isCursor = true;
                }
                break;
                case FOOTER_MENUS.TRAINING:
                if ( m_BadgeInfo.m_Training.m_TapCursor == panel )
                {
                    isCursor = true;
                }
                break;
                case FOOTER_MENUS.SCOUT:
                if ( m_BadgeInfo.m_Scout.m_TapCursor == panel )
                {
                    isCursor = true;
                }
                break;
                case FOOTER_MENUS.COMMUNITY:
                if ( m_BadgeInfo.m_Community.m_TapCursor == panel )
                {
                    isCursor = true;
                }
                break;
            }
            e_FooterSubMenu[menu].panel[panel].e_TapCursor.SetActive(isCursor);

            // A cursor panel also becomes the centered slot at once: panel 1 puts the row at
            // default x minus 522, and the old and new panels grow and shrink to match.
            if ( isCursor )
            {
                Vector3 targetEventPos = Vector3.zero;
                int tmpPanel = e_FooterSubMenu[menu].mainPanelId;
                e_FooterSubMenu[menu].mainPanelId = panel;
                targetEventPos.x = m_footerSubMenuScrollDefaultPos.x - (e_FooterSubMenu[menu].mainPanelId * PANEL_WIDTH);
                e_FooterSubMenu[menu].scrollMenu.transform.localPosition = targetEventPos;

                setActivePanelAnim((FOOTER_MENUS)menu, e_FooterSubMenu[menu].mainPanelId, tmpPanel, true);
            }
        }
    }

    /// <summary>
    ///  ロック、キーアイコンのメニュー表示を更新する。
    /// </summary>
    private void UpdateLockDisp()
    {
        // ゲーム
        UpdateLockDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.CAREER, m_BadgeInfo.m_Game.m_Lock_Career, m_BadgeInfo.m_Game.m_Close_Career);
        UpdateLockDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.CUP, m_BadgeInfo.m_Game.m_Lock_Cup, m_BadgeInfo.m_Game.m_Close_Cup);
        UpdateLockDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.UNION, m_BadgeInfo.m_Game.m_Lock_Union, m_BadgeInfo.m_Game.m_Close_Union);
        UpdateLockDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.FRIENDLY_MATCH, m_BadgeInfo.m_Game.m_Lock_FriendlyMatch, m_BadgeInfo.m_Game.m_Close_FriendlyMatch);

        // トレーニング
        UpdateLockDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.DAILY, m_BadgeInfo.m_Training.m_Lock_Daily, m_BadgeInfo.m_Training.m_Close_Daily);
        UpdateLockDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.COACH, m_BadgeInfo.m_Training.m_Lock_Coach, m_BadgeInfo.m_Training.m_Close_Coach);
        UpdateLockDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING, m_BadgeInfo.m_Training.m_Lock_EntireTraining, m_BadgeInfo.m_Training.m_Close_EntireTraining);
        UpdateLockDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING, m_BadgeInfo.m_Training.m_Lock_IndividualTraining, m_BadgeInfo.m_Training.m_Close_IndividualTraining);
        UpdateLockDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.ABROAD, m_BadgeInfo.m_Training.m_Lock_Abroad, m_BadgeInfo.m_Training.m_Close_Abroad);

        // スカウト
        UpdateLockDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.GACHA, m_BadgeInfo.m_Scout.m_Lock_Gatcha, m_BadgeInfo.m_Scout.m_Close_Gatcha);
        UpdateLockDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.SHOP, m_BadgeInfo.m_Scout.m_Lock_Shop, m_BadgeInfo.m_Scout.m_Close_Shop);
        UpdateLockDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.MEDAL, m_BadgeInfo.m_Scout.m_Lock_Medal, m_BadgeInfo.m_Scout.m_Close_Medal);

        // コミュニティ
        UpdateLockDisp((int)FOOTER_MENUS.COMMUNITY, (int)SUBMENU_COMMUNITY_PANELS.UNION, m_BadgeInfo.m_Community.m_Lock_Union, m_BadgeInfo.m_Community.m_Close_Union);
        UpdateLockDisp((int)FOOTER_MENUS.COMMUNITY, (int)SUBMENU_COMMUNITY_PANELS.FRIENDSHIP, m_BadgeInfo.m_Community.m_Lock_Friendship, m_BadgeInfo.m_Community.m_Close_Friendship);
        UpdateLockDisp((int)FOOTER_MENUS.COMMUNITY, (int)SUBMENU_COMMUNITY_PANELS.TEACHERDISCIPLE, m_BadgeInfo.m_Community.m_Lock_TeacherDisciple, m_BadgeInfo.m_Community.m_Close_TeacherDisciple);
        UpdateLockDisp((int)FOOTER_MENUS.COMMUNITY, (int)SUBMENU_COMMUNITY_PANELS.TRADE, m_BadgeInfo.m_Community.m_Lock_Trade, m_BadgeInfo.m_Community.m_Close_Trade);

        // スカウト
        UpdateLockDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.EXCHANGE_TICKETS, m_BadgeInfo.m_Scout.m_Lock_ExcangeTikets, m_BadgeInfo.m_Scout.m_Close_ExcangeTikets);
    }
    
    /// <summary>
    /// バッジのメニュー表示を更新する。
    /// </summary>
    private void UpdateBadgeDisp( int menu, int panel, int badge, bool isDisp, string str = null )
    {
        // Menus, panels and badge slots past their array sizes are ignored silently.
        if ( menu >= (int)FOOTER_MENUS.NUM )
        {
            return;
        }
        if ( panel >= SUB_MENU_MAX )
        {
            return;
        }
        if ( badge >= SUB_MENU_BADGE_MAX )
        {
            return;
        }

        e_FooterSubMenu[menu].panel[panel].e_Badge[badge].e_Badge.SetActive(isDisp);
        // A null str keeps the stored text key for badges that use keys.
        e_FooterSubMenu[menu].panel[panel].e_Badge[badge].SetText(str);
    }

    /// <summary>
    ///　バッジのメニュー表示を更新する。
    /// </summary>
    private void UpdateBadgeDisp()
    {
        // ゲーム
        UpdateBadgeDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.CAREER, 0, m_BadgeInfo.m_Game.m_Event_Career);
        // Cup and union use badge slot 0 for entry, slot 1 for open and slot 2 for the lock mark.
        UpdateBadgeDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.CUP, 0, m_BadgeInfo.m_Game.m_AdvRegister_Cup);
        UpdateBadgeDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.CUP, 1, m_BadgeInfo.m_Game.m_Open_Cup);
        UpdateBadgeDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.CUP, 2, m_BadgeInfo.m_Game.m_Lock_Cup);
        UpdateBadgeDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.UNION, 2, m_BadgeInfo.m_Game.m_Lock_Union);
        UpdateBadgeDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.UNION, 0, m_BadgeInfo.m_Game.m_AdvRegister_Union);
        UpdateBadgeDisp((int)FOOTER_MENUS.GAME, (int)SUBMENU_GAME_PANELS.UNION, 1, m_BadgeInfo.m_Game.m_Open_Union);

        // トレーニング
        updateBadgeDispToTraining();

        // スカウト
        UpdateBadgeDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.GACHA, 0, m_BadgeInfo.m_Scout.m_Limited_Gacha);
        UpdateBadgeDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.GACHA, 1, m_BadgeInfo.m_Scout.m_SuperUp_Gacha);
        UpdateBadgeDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.SHOP, 1, m_BadgeInfo.m_Scout.m_Sale_Shop, m_BadgeInfo.m_Scout.m_SaleShopText);
        UpdateBadgeDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.MEDAL, 0, m_BadgeInfo.m_Scout.m_Medal_New);
        UpdateBadgeDisp((int)FOOTER_MENUS.SCOUT, (int)SUBMENU_SCOUT_PANELS.EXCHANGE_TICKETS, 0, m_BadgeInfo.m_Scout.m_ExchangeTicket_New);

        // コミュニティ
        int applicationNum = m_BadgeInfo.m_Community.m_Application_Friendship;
        // Friendship shows the pending application count as its text and hides the badge at 0.
        UpdateBadgeDisp((int)FOOTER_MENUS.COMMUNITY, (int)SUBMENU_COMMUNITY_PANELS.FRIENDSHIP, 0, applicationNum != 0, applicationNum.ToString());
        UpdateBadgeDisp((int)FOOTER_MENUS.COMMUNITY, (int)SUBMENU_COMMUNITY_PANELS.TRADE, 0, m_BadgeInfo.m_Community.m_Notification_Trade);
    }
    /// <summary>
    /// トレーニング用の関数
    /// </summary>
    private void updateBadgeDispToTraining()
    {
        // Rookie badges show only for beginner-campaign targets; badges fill slots from 0, and
        // every slot after the last filled one is hidden.
        bool isTargetUpper = GameStateManager.IsBeginnerCampaignTarget();
        UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.COACH, 0, m_BadgeInfo.m_Training.m_Campaign_Coach);
        UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.ABROAD, 0, m_BadgeInfo.m_Training.m_Campaign_Abroad, TextDataManager.Change("MSG_TRAINING_MENU_T_009"));
        int index = 0;
        if (m_BadgeInfo.m_Training.m_Campaign_EntireTraining_Rookie && isTargetUpper)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING, index, true, TextDataManager.Change("MSG_TRAINING_MENU_T_005"));
            index++;
        }
        if (m_BadgeInfo.m_Training.m_Campaign_EntireTraining)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING, index, true, TextDataManager.Change("MSG_TRAINING_MENU_T_006"));
            index++;
        }
        for (int i = index; i < ENTIRE_TRAINING_BADGE_NUM_MAX; i++)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING, i, false);
        }
        int index2 = 0;
        if (m_BadgeInfo.m_Training.m_Campaign_IndividualTraining_Rookie && isTargetUpper)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING, index2, true, TextDataManager.Change("MSG_TRAINING_MENU_T_003"));
            index2++;
        }
        if (m_BadgeInfo.m_Training.m_Campaign_IndividualTraining)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING, index2, true, TextDataManager.Change("MSG_TRAINING_MENU_T_004"));
            index2++;
        }
        for (int i = index2; i < INDIVIDUAL_TRAINING_BADGE_NUM_MAX; i++)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING, i, false);
        }
        int index3 = 0;
        if (m_BadgeInfo.m_Training.m_Campaign_Daily_Rookie && isTargetUpper)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.DAILY, index3, true, TextDataManager.Change("MSG_TRAINING_MENU_T_007"));
            index3++;
        }

        // Daily has up to three badges for two slots: when rookie and campaign took both, NEW
        // steps back to slot 1 and replaces the campaign badge.
        if (m_BadgeInfo.m_Training.m_New_Daily || m_BadgeInfo.m_Training.m_Campaign_Daily)
        {
            if (m_BadgeInfo.m_Training.m_Campaign_Daily)
            {
                UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.DAILY, index3, true, TextDataManager.Change("MSG_TRAINING_MENU_T_008"));
                index3++;
            }

            if (m_BadgeInfo.m_Training.m_New_Daily)
            {
                if (index3 == DAILY_TRAINING_BADGE_NUM_MAX)
                {
                    index3--;
                }
                UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.DAILY, index3, true, TextDataManager.Change("MSG_BADGE_B_NEW"));
                index3++;
            }
        }
        for (int i = index3; i < DAILY_TRAINING_BADGE_NUM_MAX; i++)
        {
            UpdateBadgeDisp((int)FOOTER_MENUS.TRAINING, (int)SUBMENU_TRAINING_PANELS.DAILY, i, false);
        }

    }

    /// <summary>
    /// フッターバッジの情報を更新
    /// </summary>
    public void UpdateBadgeInfo()
    {
        // SUSPEND状態にて、トップ画面でない状態で、バッジ更新を行ってもクラッシュすることからgameObjectが非アクティブでうまく動かないと思い
        // 負担かなと思ったが、無駄にバッジ更新を行わない様に回避した。
        if (SceneChanger.Instance.IsActive(SceneChanger.SceneName.TOP))
        {
            // Badge data is recomputed only in the top scene; lock data below is refreshed in
            // every scene.
            m_BadgeInfo.m_Game.Update();
            m_BadgeInfo.m_Training.Update();
            m_BadgeInfo.m_Team.Update();
            m_BadgeInfo.m_Scout.Update();
            m_BadgeInfo.m_Community.Update();
            m_BadgeInfo.m_Other.Update();

            UpdateBadgeDisp();
        }

        UpdateLockInfo();
    }
    
    /// <summary>
    /// フッターロックキーの情報を更新
    /// </summary>
    public void UpdateLockInfo()
    {
        // The struct members are fields of a class instance, so these calls update the stored
        // values in place.
        m_BadgeInfo.m_Game.LockUpdate();
        m_BadgeInfo.m_Training.LockUpdate();
        m_BadgeInfo.m_Team.LockUpdate();
        m_BadgeInfo.m_Scout.LockUpdate();
        m_BadgeInfo.m_Community.LockUpdate();
        m_BadgeInfo.m_Other.LockUpdate();

        UpdateLockDisp();
    }
    #endregion

    #region チャット
    /// <summary>
    /// チャットのボタンを押した時
    /// </summary>
    public void OnButtonClickChat()
    {
        ChatWindow.Open();
    }


    #endregion

    /// <summary>
    /// フッターボタンのテキストを設定する
    /// </summary>
    private void initFooterBtnText()
    {
        m_TopBtnText.text =		   TextDataManager.Change("MSG_FOOTER_T_001");
        m_GameBtnText.text =	   TextDataManager.Change("MSG_FOOTER_T_002");
        m_TraningBtnText.text =    TextDataManager.Change("MSG_FOOTER_T_003");
        m_TeamBtnText.text =	   TextDataManager.Change("MSG_FOOTER_T_004");
        m_ScoutBtnText.text =	   TextDataManager.Change("MSG_FOOTER_T_005");
        m_CommunityBtnText.text =  TextDataManager.Change("MSG_FOOTER_T_006");
        m_OthersBtnText.text =	   TextDataManager.Change("MSG_FOOTER_T_007");
    }

    /// <summary>
    /// サブメニュー用のテキストを生成する。
    /// </summary>
    private void initFooterSubMenuText()
    {
        //ゲーム
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.CAREER].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_CAREER"));
        // string.Format with no arguments only processes brace escapes, so each line stores the
        // looked-up text.
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.CAREER].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_CAREER"));
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.CUP].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_CUP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.CUP].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_CUP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.UNION].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_GUILD_CUP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.UNION].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_GUILD_CUP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.FRIENDLY_MATCH].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_FRIENDLY_MATCH"));
        e_FooterSubMenu[(int)FOOTER_MENUS.GAME].panel[(int)SUBMENU_GAME_PANELS.FRIENDLY_MATCH].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_FRIENDLY_MATCH"));
        //トレーニング
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.DAILY].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_DAILY_TRAINING"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.DAILY].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_DAILY_TRAINING"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.COACH].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_COACH"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.COACH].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_COACH"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_ENTIRE_TRAINING"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_ENTIRE_TRAINING"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_INDIVIDUAL_TRAINING"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_INDIVIDUAL_TRAINING"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.ABROAD].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_ABROAD"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TRAINING].panel[(int)SUBMENU_TRAINING_PANELS.ABROAD].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_ABROAD"));
        //チーム
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.USER_TEAM].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_USER_TEAM"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.USER_TEAM].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_USER_TEAM"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.STOCKYARD].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_USER_FOOTBALLER_STOCKYARD"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.STOCKYARD].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_USER_FOOTBALLER_STOCKYARD"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.ITEM].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_ITEM"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.ITEM].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_ITEM"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.SELL].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_SELL"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.SELL].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_SELL"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.USER].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_USER"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.USER].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_USER"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.USER_FOOTBALLER].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_USER_FOOTBALLER"));
        e_FooterSubMenu[(int)FOOTER_MENUS.TEAM].panel[(int)SUBMENU_TEAM_PANELS.USER_FOOTBALLER].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_USER_FOOTBALLER"));
        //スカウト
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.GACHA].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_GACHA"));
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.GACHA].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_GACHA"));
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.SHOP].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_SHOP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.SHOP].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_SHOP")); 
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.MEDAL].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_MEDAL_EXCHANGE"));
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.MEDAL].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_MEDAL_EXCHANGE"));
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.EXCHANGE_TICKETS].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_TICKET_EXCHANGE"));
        e_FooterSubMenu[(int)FOOTER_MENUS.SCOUT].panel[(int)SUBMENU_SCOUT_PANELS.EXCHANGE_TICKETS].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_TICKET_EXCHANGE"));
        //コミュニティ
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.UNION].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_GUILD"));
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.UNION].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_GUILD"));
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.FRIENDSHIP].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_FRIENDSHIP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.FRIENDSHIP].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_FRIENDSHIP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.TEACHERDISCIPLE].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_TEACHER_DISCIPLE"));
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.TEACHERDISCIPLE].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_TEACHER_DISCIPLE"));
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.TRADE].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_TRADE"));
        e_FooterSubMenu[(int)FOOTER_MENUS.COMMUNITY].panel[(int)SUBMENU_COMMUNITY_PANELS.TRADE].e_Description.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_D_TRADE"));
        //オプション
        e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel[(int)SUBMENU_OTHERS_PANELS.OPTION].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_OPTION"));
        e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel[(int)SUBMENU_OTHERS_PANELS.CHANGEUSERTERMINAL].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_CHANGE_USER_TERMINAL"));
        e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel[(int)SUBMENU_OTHERS_PANELS.HELP].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_HELP"));
        e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel[(int)SUBMENU_OTHERS_PANELS.SUPPORT].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_SUPPORT"));
        e_FooterSubMenu[(int)FOOTER_MENUS.OTHERS].panel[(int)SUBMENU_OTHERS_PANELS.ENQUETE].e_Mode.text = string.Format(TextDataManager.Change("MSG_TOP_MENU_T_ENQUETE"));
    }

	/// <summary>
	///     現フッター状態設定
	/// </summary>
	public void SetCurrentFooterMenu(FOOTER_MENUS menu)
	{
		// Also sets the scene footer that OnButtonClickReturn closes sub menus back to.
		m_currentFooterMenu = menu;
		m_currentScene = menu;
	}

    /// <summary>
    ///     戻るボタンカーソル設定
    /// </summary>
    public void SetBackButtonTapCursor( bool after_flag = true )
    {
        // Enables the back button, hands it to the tutorial as its target and shows a clone of the
        // cursor; after_flag makes the next back press end the tutorial button.
        setHeaderButtonLock( 0, true );
        TutorialManager.mInstance.SetButton( e_HeaderButton[0].gameObject , true);
        GameObject obj = TutorialManager.mInstance.CloneObject( e_BackButtonTapCursor );
        obj.SetActive( true );

        m_isBackButtonTapCursorOff = after_flag;
    }
    /// <summary>
    ///     戻るボタンカーソルのマスク設定
    /// </summary>
    public void SetBackButtonTapCursorNoMask(bool flag)
    {
        e_BackButtonTapCursor.SetActive(flag);
    }

    /// <summary>
    ///     戻るボタン押下状態設定
    /// </summary>
    public void SetBackButtonEnable(bool flag, bool is_black = false)
    {
        setHeaderButtonLock(0, flag, is_black);
    }
    /// <summary>
    /// チュートリアル飛ばすボタンの当たり判定を変更する。
    /// </summary>
    public void SetSkipTutorialButtonEnable(bool flag)
    {
        GameObject obj = e_SkipButton.transform.Find("TutorialSkip_Btn").gameObject;
        if (obj != null)
        {
            obj.GetComponent<Button>().enabled = flag;
        }
    }
    /// <summary>
    ///     エンブレム押下状態設定
    /// </summary>
    public void SetEmblemButtonEnable(bool flag, bool is_black = false)
    {
        setHeaderButtonLock(4, flag, is_black);
    }

    /// <summary>
    /// 試合開始ボタン押下状態設定
    /// </summary>
    public void SetMatchCostButtonEnable(bool flag)
    {
        if (e_GameTouchArea != null)
        {
            e_GameTouchArea.SetActive(flag);
        }
    }
    /// <summary>
    ///     詳細押下状態設定（試合コイン、チャット、クラブLv、練習コイン）
    /// </summary>
    public void SetHeaderCoinChatButtonEnable(bool flag, bool is_black = false)
    {
        // Header object 2 is activated or deactivated together with the lock of slot 1.
        setHeaderButtonLock(1, flag, is_black);
        e_HeaderButton[2].SetActive(flag);
        setHeaderButtonLock(3, flag, is_black);
    }
    /// <summary>
    ///     詳細押下状態設定（試合コイン）
    /// </summary>
    public void SetHeaderCoinButtonEnable(bool flag, bool is_black = false)
    {
        setHeaderButtonLock(1, flag, is_black);
        e_HeaderButton[2].SetActive(flag);
    }
    /// <summary>
    ///     詳細押下状態設定（チャット、クラブLv、練習コイン）
    /// </summary>
    public void SetHeaderChatButtonEnable(bool flag, bool is_black = false)
    {
        setHeaderButtonLock(3, flag, is_black);
    }

    /// <summary>
    /// チュートリアル用、チュートリアル中を踏まえたヘッダーの情報の押下を有効にする。
    /// </summary>
    public void SetHeaderButtonDisable(bool is_black = false)
    {
        // The tutorial table marks disabled entries with 1; after returning to top from entire
        // training and before the excellence area ends, an all-zero table enables every entry.
        int[] ofsTbl = TutorialManager.mInstance.GetButtonDisableValue();
        
        bool isTutorialLockStatusEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
        if (isTutorialLockStatusEnd == false && GameStateManager.GetInstance().GetTutorialEntireTrainingEndAndGoneToTop())
        {
            ofsTbl = new int[ofsTbl.Length];
            for (int i = 0; i < ofsTbl.Length; i++)
            {
                ofsTbl[i] = 0;
            }
        }

        bool enableflag = true;
        if (ofsTbl[(int)TutorialManager.HeaderParts.TEAM_EMBLEM] == 1)
        {
            enableflag = false;
        }
        setHeaderButtonLock(1, enableflag, is_black);
        e_HeaderButton[2].SetActive(enableflag);

        enableflag = true;
        if (ofsTbl[(int)TutorialManager.HeaderParts.CHAT_BUTTON] == 1)
        {
            enableflag = false;
        }
        setHeaderButtonLock(3, enableflag, is_black);

        // Slot 4 is only touched while the emblem image is active, which ChangeMenuType allows on
        // TOP only.
        if (e_TeamEmblemImage.activeSelf)
        {
            enableflag = ofsTbl[(int)TutorialManager.HeaderParts.GUILD_EMBLEM] == 1 ? false : true;
            setHeaderButtonLock(4, enableflag, is_black);
        }
        
        enableflag = ofsTbl[(int)TutorialManager.HeaderParts.TOLL_MONEY] == 1 ? false : true;
        if (e_LvTouchArea != null)
        {
            e_LvTouchArea.SetActive(enableflag);
        }

        enableflag = ofsTbl[(int)TutorialManager.HeaderParts.MATCH_POINT] == 1 ? false : true;
        if (e_GameTouchArea != null)
        {
            e_GameTouchArea.SetActive(enableflag);
        }

        enableflag = ofsTbl[(int)TutorialManager.HeaderParts.TRAINING_POINT] == 1 ? false : true;
        if (e_TraningTouchArea != null)
        {
            e_TraningTouchArea.SetActive(enableflag);
        }
    }

    /// <summary>
    /// チュートリアル用、チュートリアル中を踏まえたヘッダーの情報のゲージを押下を有効にする。
    /// </summary>
    public void SetHeaderGaugeEnable(bool flag)
    {
        if (e_LvTouchArea != null)
        {
            e_LvTouchArea.SetActive(flag);
        }

        if (e_GameTouchArea != null)
        {
            e_GameTouchArea.SetActive(flag);
        }

        if (e_TraningTouchArea != null)
        {
            e_TraningTouchArea.SetActive(flag);
        }
    }

    /// <summary>
    ///     押下状態設定
    /// </summary>
    private void setHeaderButtonLock(int _ofs, bool _enableflag, bool is_black = false)
    {
        // Enabled: button on and white. Disabled: button off; is_black also tints it 0.25 grey,
        // and slot 4 tints the emblem image too. A disabled button without is_black stays white.
        if (e_HeaderButton[_ofs] != null)
        {
            Button _button = null;
            if (e_HeaderButton[_ofs] != null)
            {
                _button = e_HeaderButton[_ofs].GetComponent<Button>();
            }
            Image _image = _button.GetComponent<Image>();
            Color _color = new Color(1f,1f,1f,1f);
            bool _bflag = false;

            if (_enableflag)
            {
                _bflag = true;
            }
            else
            {
                if (is_black)
                {
                    _color.r = _color.g = _color.b = 0.25f;
                    if (_ofs == 4)
                    {
                        e_TeamEmblemImage.GetComponent<Image>().color = _color;
                    }
                }
            }

            if (_button != null)
            {
                _button.enabled = _bflag;
            }
            if (_image != null)
            {
                _image.color = _color;
            }
        }
    }

    /// <summary>
    ///     チュートリアルマスク設定(ヘッダー用)
    /// </summary>
    public void SetHeaderTutorialParts(HeaderTutorialParts parts, bool dispflag, bool is_clear = false)
    {
        // Shows a tutorial mask, or a clear one when is_clear, over the chosen header part and
        // activates the mask object; false ends the mask.
        if(dispflag == true)
        {
            if (is_clear == false)
            {
                TutorialManager.mInstance.SetMask(e_HeaderTutorial[(int)parts]);
            }
            else
            {
                TutorialManager.mInstance.SetMaskClear(e_HeaderTutorial[(int)parts]);
            }
            GameObject obj = TutorialManager.mInstance.SetMaskObject(e_HeaderTutorial[(int)parts]);
            obj.SetActive(true);
        }
        else
        {
            TutorialManager.mInstance.EndMask();
        }
    }

    /// <summary>フッター押下情報設定</summary>
    public void setFooterBtnDisable(bool force_draw_tap = false)
    {
        if (m_footer == null)
        {
            return;
        }

        // Buttons are enabled where the tutorial table has 0, reading entries from FooterParts.TOP
        // in footer order. If exactly one is enabled it gets the cursor, so only GAME at 0 puts it
        // on GAME; otherwise there is no cursor.
        int[] ofsTbl = TutorialManager.mInstance.GetButtonDisableValue();

        bool isTutorialLockStatusEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
        if (isTutorialLockStatusEnd == false && GameStateManager.GetInstance().GetTutorialEntireTrainingEndAndGoneToTop())
        {
            ofsTbl = new int[ofsTbl.Length];
            for (int i = 0; i < ofsTbl.Length; i++)
            {
                ofsTbl[i] = 0;
            }
        }

        int ofs = (int)TutorialManager.FooterParts.TOP;
        int cnt = 0;
        FOOTER_MENUS lockMenu = FOOTER_MENUS.NUM;
        foreach (GameObject footer in m_FooterButton)
        {
            // Buttons past the table's length keep their current trigger state.
            if (ofsTbl.Length > ofs)
            {
                EventTrigger eventTrigger = footer.GetComponent<EventTrigger>();
                bool enableflag = false;
                if (ofsTbl[ofs] == 0)
                {
                    enableflag = true;
                    int index = ofs - (int)TutorialManager.FooterParts.TOP;
                    if (index >= 0 && index < (int)FOOTER_MENUS.NUM)
                    {
                        lockMenu = (FOOTER_MENUS)index;
                    }
                    cnt++;
                }
                if (eventTrigger != null)
                {
                    eventTrigger.enabled = enableflag;
                }
            }
            ofs++;
        }

        if (cnt != 1)
        {
            lockMenu = FOOTER_MENUS.NUM;
        }

        setFooterTapCursor( lockMenu, force_draw_tap );
    }

    /// <summary>フッタータップカーソルがセットされているかを返す</summary>
    public bool IsDispFooterTapCursor()
    {
        bool isSetTapCursor = ( m_footerTapCursor != FOOTER_MENUS.NUM );
        
        return isSetTapCursor;
    }

    /// <summary>フッタータップカーソルを表示するフラグを立てる</summary>
    public void DispFooterTapCursor( bool enableflag )
    {
        m_footerTapCursorFlag = enableflag;
    }

    /// <summary>フッタータップカーソルを表示しないフラグを立てる</summary>
    /// <remarks>
    /// トップ画面復帰時に、AssistantFlowの段階でタップカーソルを表示しない
    /// </remarks>
    public void ResetFooterTapCursor()
    {
        m_footerTapCursorFlag = false;
    }

    /// <summary>フッタータップカーソル設定</summary>
    private void setFooterTapCursor( FOOTER_MENUS type = FOOTER_MENUS.NUM, bool force_draw_tap = false )
    {
        // The cursor isn't placed on the current footer unless forced, and stays hidden in the top
        // scene or while a sub menu is open.
        int num = (int)type;
        if ( force_draw_tap == false && m_currentFooterMenu == type )
        {
            num = (int)FOOTER_MENUS.NUM;
        }
        m_footerTapCursor = (FOOTER_MENUS)num;
        m_footerTapCursorFlag = true;

        if ( SceneChanger.Instance.IsActive(SceneChanger.SceneName.TOP) || IsFooterMenuOpen() )
        {
            m_footerTapCursorFlag = false;
        }
    }

    /// <summary>フッタータップカーソル制御</summary>
    private void dispFooterTapCursor( bool dispflag = false )
    {
        // Activates only the cursor of m_footerTapCursor, and none when dispflag is false or it is
        // NUM.
        if ( m_footer != null )
        {
            FOOTER_MENUS type = FOOTER_MENUS.NUM;
            if ( dispflag )
            {
                type = m_footerTapCursor;
            }

            int num = (int)type;
            for ( int i = 0; i < m_FooterTapCursor.Length; i++ )
            {
                bool cursorFlag = false;
                if ( i == num )
                {
                    cursorFlag = true;
                }
                m_FooterTapCursor[i].SetActive( cursorFlag );
            }
        }
    }

    /// <summary>
    ///     状態をFOOTER_MENUS.NUMに初期化する.
    /// </summary>
    public void ResetCurrentFooter()
    {
        // NUM matches no footer, so after this no footer is highlighted.
        m_currentFooterMenu = FOOTER_MENUS.NUM;
    }

    /// <summary>
    /// 戻るボタンのチュートリアルテキストを表示する
    /// </summary>
    public void SetTutorialBackButton()
    {
        TutorialManager.GetInstance().SetButton( m_headerParts[(int)HEADER_PARTS.RETURN_BUTTON], false );
    }

    /// <summary>
    /// 暗号コインショップを押した後に実行する処理を追加
    /// </summary>
    public void SetItemShopCloseCallback(CallbackFunc callback)
    {
        m_itemShopCloseCallback = callback;
    }

    private void saveFooterMenu()
    {
        // Writes the slots of GAME through COMMUNITY into m_FooterMenu[0..4] and saves only when
        // at least one changed.
        bool isSave = false;

        for (int i = 1; i < (int)FOOTER_MENUS.OTHERS; i++)
        {
            if (SaveDataManager.Data.m_FooterMenu[i - 1] != e_FooterSubMenu[i].mainPanelId)
            {
                SaveDataManager.Data.m_FooterMenu[i - 1] = e_FooterSubMenu[i].mainPanelId;
                isSave = true;
            }
        }

        if (isSave == true)
        {
            SaveDataManager.Save();
        }
    }

    public void FooterMenuEventTriggerBeginDrag()
    {
        // A new drag cancels any centering still in progress.
        m_centeringFooterMenuFlg = false;
        m_centeringFooterMenuX = 0.0f;
    }

    public void FooterMenuEventTriggerEndDrag()
    {
        // The release point is the current row's absolute x; centeringFooterMenu eases from there.
        m_centeringFooterMenuFlg = true;
        if (e_FooterSubMenu[(int)m_currentFooterMenu].rootObject != null)
        {
            m_centeringFooterMenuX = Math.Abs(e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu.transform.localPosition.x);
        }
        else
        {
            m_centeringFooterMenuX = 0.0f;
        }
    }

    private void centeringFooterMenu()
    {
        // TOP and OTHERS have no slot row to center.
        if (m_currentFooterMenu == FOOTER_MENUS.TOP || m_currentFooterMenu == FOOTER_MENUS.OTHERS)
        {
            return;
        }

        // Steps a sixth of the release-to-target distance each frame, then snaps. With default x
        // 0, release at 700 and slot 1: target 522, step about 29.7, moving x from -700 towards
        // -522.
        if (m_centeringFooterMenuFlg == true && e_FooterSubMenu[(int)m_currentFooterMenu].rootObject != null)
        {
            float pannelMinusNum = 6.0f;

            float targetEventPosX = 0.0f;
            targetEventPosX = Math.Abs(m_footerSubMenuScrollDefaultPos.x - (e_FooterSubMenu[(int)m_currentFooterMenu].mainPanelId * PANEL_WIDTH));

            float drugEventPosX = m_centeringFooterMenuX;
            float absScrollX = Math.Abs(e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu.transform.localPosition.x);
            float diffEventPosX = Math.Abs(targetEventPosX - absScrollX);
            float moveSpeed = Math.Abs(targetEventPosX - drugEventPosX) / pannelMinusNum;

            if (diffEventPosX >= moveSpeed)
            {
                if (targetEventPosX > drugEventPosX)
                {
                    e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu.transform.localPosition -= new Vector3(moveSpeed, 0.0f, 0.0f);
                }
                else
                {
                    e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu.transform.localPosition += new Vector3(moveSpeed, 0.0f, 0.0f);
                }
            }
            else
            {
                e_FooterSubMenu[(int)m_currentFooterMenu].scrollMenu.transform.localPosition = new Vector3(-targetEventPosX, 0.0f, 0.0f);
                m_centeringFooterMenuFlg = false;
            }
        }
    }

    /// <summary>チャット新着アイコンの表示を更新する。</summary>
    public void UpdateBadgeIconMessage()
    {
        // While chat is open the icon is left unchanged.
        if (!ChatWindow.IsChatOpen())
        {
            if (ChatData.Instance.m_IsNewArrival)
            {
                if (e_ChatIcon != null)
                {
                    e_ChatIcon.SetActive(true);
                }
            }
            else
            {
                if (e_ChatIcon != null)
                {
                    e_ChatIcon.SetActive(false);
                }
            }
        }
    }

    
    /// <summary>
    /// パネルアニメ終わった時のメッセージを出す(暫定)
    /// </summary>
    private void tutorialPanelAnimeEnd()
    {
        // Shows the secretary message when TRAINING finishes opening in the career scene, between
        // the senior area end and the entire training description.
        if (m_currentFooterMenu == FOOTER_MENUS.TRAINING &&
                SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.CAREER &&
                SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SENIOR_AREA_END") &&
                !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION"))
        {
            tutorialMessage4120();
        }
    }

    /// <summary>
    ///チュートリアルメッセージ
    /// </summary>
    private void tutorialMessage4120()
    {
        // チュートリアル4120
        // ダイアログ作成
        DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameCommonManager.SecretaryMessageConcat(TUTORIAL_MESSAGE_4120_TBL),
        delegate (Dialog dialog, int result)
        {
            // Closing the message disables the back button.
            MenuCommon.Instance.SetBackButtonEnable(false);
        },
        false
        );
    }

    /// <summary>
    /// フッターボタンを押させないようにする。
    /// </summary>
    public void DisableFooterMenu()
    {
        // Turns off every footer EventTrigger; setFooterBtnDisable can turn them back on from the
        // tutorial table.
        for (int i = 0; i < m_FooterButton.Length; i++)
        {
            if (m_FooterButton[i] != null)
            {
                EventTrigger trigger = m_FooterButton[i].GetComponent<EventTrigger>();
                if(trigger != null)
                {
                    trigger.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// フッターメニュー情報の埋め込み(Prefab)処理
    /// </summary>
    /// <param name="reEnter">再設定時はサブメニューの表示状態を変更しない</param>
    public void LoadAndBindFooterMenu(bool reEnter = false)
    {
        // Builds the footer only while none exists, so reEnter only matters on the first build or
        // after RemoveFooterMenu.
        if (m_footer == null)
        {
            GameObject loadedFooter = Resources.Load("Common/MenuCommon/MenuFooter") as GameObject;
            if (loadedFooter == null)
            {
                return;
            }

            m_footer = Instantiate(loadedFooter);
            
            if (m_footer == null)
            {
                return;
            }

            m_footer.transform.SetParent(m_canvas.transform, false);

            loadedFooter = null;
            for (int i = 0; i < (int)FOOTER_MENUS.NUM; i++)
            {
                m_FooterButton[i] = m_footer.transform.Find(s_buttonName[i]).gameObject;
                // Cursor and arrow paths use one-based numbers: GAME at index 1 gives
                // Game/TutorialTapHere2 and Game/Footer2.
                m_FooterTapCursor[i] = m_footer.transform.Find(s_buttonName[i] + "/TutorialTapHere" + (i+1).ToString("0")).gameObject;
                m_FooterArrow[i] = m_footer.transform.Find(s_buttonName[i] + "/Footer" + (i+1).ToString("0")).gameObject;
            }

            m_TopBtnText = m_footer.transform.Find("Top_Text").gameObject.GetComponent<Text>();
            m_GameBtnText = m_footer.transform.Find("Game_Text").gameObject.GetComponent<Text>();
            m_TraningBtnText = m_footer.transform.Find("Training_Text").gameObject.GetComponent<Text>();
            m_TeamBtnText = m_footer.transform.Find("Team_Text").gameObject.GetComponent<Text>();
            m_ScoutBtnText = m_footer.transform.Find("Scout_Text").gameObject.GetComponent<Text>();
            m_CommunityBtnText = m_footer.transform.Find("Community_Text").gameObject.GetComponent<Text>();
            m_OthersBtnText = m_footer.transform.Find("Others_Text").gameObject.GetComponent<Text>();
            if (m_footer == null)
            {
                return;
            }
            m_footer.SetActive(true);

            m_footerAnim = m_footer.GetComponent<Animator>();
            if (m_footerAnim == null)
            {
                return;
            }
            m_footerAnimCtrl = m_footer.GetComponent<AnimationControler>();
            if (m_footerAnimCtrl == null)
            {
                return;
            }

            initFooterBtnText();

            foreach (FOOTER_MENUS footerMenu in Enum.GetValues(typeof(FOOTER_MENUS)))
            {
                if (footerMenu == FOOTER_MENUS.NUM)
                {
                    break;
                }

                // Footer button animators are bound by label, and sub menu roots other than TOP
                // are hidden on a first build.
                string label = ((FOOTER_MENUS)footerMenu).GetLabel();
                m_footerMenu[(int)footerMenu] = m_footer.transform.Find(label).gameObject;
                if (m_footerMenu[(int)footerMenu] == null)
                {
                    return;
                }

                m_footerMenuAnim[(int)footerMenu] = m_footerMenu[(int)footerMenu].GetComponent<Animator>();
                if (m_footerMenuAnim[(int)footerMenu] == null)
                {
                    return;
                }
                else
                {
                    if (footerMenu == FOOTER_MENUS.TOP)
                    {
                        continue;
                    }
                    else
                    {
                        if (reEnter == false)
                        {
                            e_FooterSubMenu[(int)footerMenu].rootObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// フッターメニュー情報の破棄
    /// </summary>
    public void RemoveFooterMenu()
    {
        // Drops every reference into the footer and destroys it; the next LoadAndBindFooterMenu
        // builds a new one.
        if (m_footer != null)
        {
            for (int i = 0; i < (int)FOOTER_MENUS.NUM; i++)
            {
                m_FooterButton[i] = null;
                m_FooterTapCursor[i] = null;
                m_FooterArrow[i] = null;
            }

            m_TopBtnText = null;
            m_GameBtnText = null;
            m_TraningBtnText = null;
            m_TeamBtnText = null;
            m_ScoutBtnText = null;
            m_CommunityBtnText = null;
            m_OthersBtnText = null;

            m_footerAnim = null;
            m_footerAnimCtrl = null;
            Destroy(m_footer);
            m_footer = null;
        }
    }

    /// <summary>
    /// フッターの矢印のリンクをとるための命令
    /// </summary>
    public GameObject GetFooterMenuArrow(int ofs)
    {
        // Offsets outside the array return null.
        if(ofs >= 0 && ofs < m_FooterArrow.Length)
        {
            return m_FooterArrow[ofs];
        }
        return null;
    }

    /// <summary>
    /// True while chat, a shop list dialog or club information is open.
    /// </summary>
    public bool IsHeaderButton()
    {
		//チャットが開いているか
        //ショップリストダイアログが存在しているか
        //クラブ情報が開いているか
		return ChatWindow.IsChatOpen() ||
               DialogManager.mInstance.IsExistShopListDialog ||
               ClubInformation.IsInstance;
    }

    /// <summary>
    /// キャリア情報受信
    /// </summary>
    /// <param name="msg">メッセージ情報</param>
    public static SceneChanger.SceneName SetCareerDataFromApi(Network.MessageGetCareerStats msg)
    {
        //初期化
        CareerDataManager.GetInstance();

        // Stores career status, then picks the destination: a normal area selects type 1, an event
        // area overrides it with type 2, and a running raid switches to CAREER_RAID.
        CareerDataManager.Instance.SetCareerStatusResonse(
            msg.mCurrentNormalAreaId,
            msg.mCurrentEventAreaId,
            msg.mOpenNormalAreas,
            msg.mOpenEventAreas,
            msg.mChallengeRaid);

        NextCareerMode nextCareer = NextCareerMode.CAREER;
        int currentSelectAreaId = 0;
        if (msg.mCurrentNormalAreaId != null && msg.mCurrentNormalAreaId != 0)
        {
            nextCareer = NextCareerMode.CAREER;
            currentSelectAreaId = (int)msg.mCurrentNormalAreaId;
            CareerDataManager.Instance.mSelectTypeNo = 1;
            CareerDataManager.Instance.mSelectAreaNo[CareerDataManager.Instance.mSelectTypeNo] = currentSelectAreaId;
        }
        if (msg.mCurrentEventAreaId != null && msg.mCurrentEventAreaId != 0)
        {
            nextCareer = NextCareerMode.CAREER;
            currentSelectAreaId = (int)msg.mCurrentEventAreaId;
            CareerDataManager.Instance.mSelectTypeNo = 2;
            CareerDataManager.Instance.mSelectAreaNo[CareerDataManager.Instance.mSelectTypeNo] = currentSelectAreaId;
        }
        if (msg.mChallengeRaid != null)
        {
            nextCareer = NextCareerMode.CAREER_RAID;
        }
        SceneChanger.SceneName next_scene = SceneChanger.SceneName.INVALID;
        switch (nextCareer)
        {
        case NextCareerMode.CAREER:
            next_scene = SceneChanger.SceneName.CAREER;
            break;
        case NextCareerMode.CAREER_RAID:
            next_scene = SceneChanger.SceneName.CAREER_RAID;
            break;
        case NextCareerMode.CAREER_MATCH:
            next_scene = SceneChanger.SceneName.MATCH;
            break;
        }
        return next_scene;
    }

    /// <summary>
    /// カップ情報受信
    /// </summary>
    /// <param name="msg">メッセージ情報</param>
    public static SceneChanger.SceneName SetCupDataFromApi(Network.MessageGetPossibilityCup msg)
    {

        GameStateManager.SetCurrentCupData(msg);

        return (SceneChanger.SceneName.CUP);
    }
    /// <summary>
    /// 日替わりトレーニング情報受信
    /// </summary>
    /// <param name="msg">メッセージ情報</param>
    public static SceneChanger.SceneName SetDailyTrainingDataFromApi(Network.MessageGetDailyTraining msg)
    {
        GameStateManager.mDailyTrainingTotalPoint = msg.mDailyTotalPoint;
        GameStateManager.mDailyTrainingMaxPoint = msg.mDailyMaxPoint;
        GameStateManager.mDailyTrainingGameId = msg.mDailyTrainingGameType;

        return (SceneChanger.SceneName.DAILY_TRAINING);
    }

    /// <summary>
    /// TOP画面もしくはselectSceneに戻ったのかどうか
    /// </summary>
    public bool IsToTopScene()
    {
        return m_isBackToTopScene;
    }

    /// <summary>
    /// スキップボタンクリック時に呼ばれる
    /// </summary>
    public void OnButtonCllickSkip()
    {
        // Confirmation dialog; result 1 sends the skip request, any other result does nothing.
        Sound.PlayDecideSE();
        DialogManager.mInstance.CallAppliDialogBase(
            TextDataManager.Change("MSG_TUTORIAL_D_SKIP"),
            BaseDialog.ButtonType.YesNoClose,
            delegate(Dialog dialog, int result)
            {
                if (result == 1)
                {
                    new Network.MessageSkipTutorialStatus(callbackMessage).Send();
                }
            });

    }

    /// <summary>
    /// On success: applies the skip, ends masks and buttons, hides the skip button, changes to TOP,
    /// clears match, game and stadium objects, and marks the tutorial ended in user data and save
    /// flags.
    /// </summary>
    private bool callbackMessage(Core.NetworkMessage message)
    {
        switch (message.Api)
        {
            case Common.ApiType.SkipTutorialStatus:
            {
                Network.MessageSkipTutorialStatus msg = (Network.MessageSkipTutorialStatus)message;
                if (msg.IsSuccess)
                {
                    GameStateManager.SkipTutorialStarGame(msg);
                    TutorialManager.GetInstance().EndMask();
                    TutorialManager.GetInstance().EndButton();
                    SetActiveTutorialSkipButton(false);
                    SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP);
                    if (MatchManager.IsInstance()) MatchManager.InstanceClear();
                    TheGame gameObject = FindObjectOfType(typeof(TheGame)) as TheGame;
                    if (gameObject != null)
                    {
                        UnityEngine.Object.Destroy(gameObject.gameObject);
                    }
                    StadiumManager.DestroyStadium();
                    GameStateManager.mUserData.mValue.tutorial_status = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_COMPULSORY_END");

                    //トップ画面開始時にOtherへ飛ばされると困るので、FooterMenuの記憶を初期化する。（チュートリアルをSKIPした場合のみ必要）
                    m_oldFooterMenu = FOOTER_MENUS.TOP;

                    //チュートリアルをSKIPしたときに関連するチュートリアルのFLAGを変更する
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_ADVERTISE_DEMO_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_1");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_CAREER_MATCH_1");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_MATCH_1_END");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_2");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_CAREER_MATCH_2");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_MATCH_2_END");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_CAREER_MATCH_3");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_LEAGUE_1_BONUS_GET");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_FRIEND_MATCH_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_DAILY_TRAINING_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_FOOTER_TEAM_BUTTON_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SHOP_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_EXCHANGE_MEDAL_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TRADE_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_CAREER_RAID_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_CHAT_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_IAP_SHOP_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TEACHER_CANDIDATE_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_MARKET_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_MATCH_3_END");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_2");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_DAILY_TRAINING");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_DAILY_TRAINING_DESCRIPTION");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_USE_COACH");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");                    
                    
                    return true;
                }
            }
            break;
        }

        return false;
    }

    /// <summary>
    /// チュートリアル中のみスキップボタンの表示を切り替える
    /// </summary>
    /// <param name="_flag"></param>
    public void SetActiveTutorialSkipButton(bool _flag)
    {
        // After the compulsory tutorial the button stays hidden whatever _flag says.
        bool isTutorialLockStatusEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
        if (isTutorialLockStatusEnd == false)
        {
            e_SkipButton.SetActive(_flag);
        }
    }

    public GameObject GetSkipButton()
    {
        // Returns null once the compulsory tutorial has ended.
        bool isTutorialLockStatusEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
        if (isTutorialLockStatusEnd == false)
        {
            return e_SkipButton;
        }

        return null;
    }

    public void SetFooterSubMenuState(FOOTER_SUB_MENU_STATE footerSubMenuState)
    {
        // Sets the sub menu state directly, without the animations or flags the usual transitions
        // set.
        m_footerSubMenuState = footerSubMenuState;
    }
}
