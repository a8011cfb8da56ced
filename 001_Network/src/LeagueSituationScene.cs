/*
 * Drives the league status screen. On init it rebuilds the shared CareerDataManager league state:
 * mission awards parsed from JSON, standings, and drop items. It then writes that state into the
 * UI fields wired in the Inspector. statusInit must call statusDataLoad, statusDataInit and
 * setAwardData in that order, because the display code reads mLeagueAwardList, mDropAwardItemList
 * and the rank and score fields they fill. The starters, retire and next handlers check the
 * deadline held in m_endTime before they change scene or send a network message, and both messages
 * report back through callbackMessage. Update runs a small tutorial state machine that waits about
 * one second and then shows a secretary dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 聖戦シーン
/// </summary>
public class LeagueSituationScene : SceneBaseInMenuCommon
{
#region Inspector
    public Text eLeagueStep;
    public RawImage eRankingIcon;
    public Text eRanking;
    public Text eSubTitleText;
    public GameObject eStreakBase;
    public Text eInfoButtonText;
    public Text eScoreText;
    public Text eGdText;
    public Text eWinningText;
    public MissionPanel eMissionPanel;
    public Text eLeagueNext;
    public Text eLeagueMatch;
    public Text eTeamName;
    public RawImage eIconImage;
    public Text ePrizeText;
    /// <summary>
    /// Five prize slots. statusInit fills as many slots as mDropAwardItemList has entries and
    /// disables the rest, so a longer list shows only its first five items.
    /// </summary>
    public AwardIcon[] ePrizeIcon = new AwardIcon[5];
    public Text eButtonTextGiveUp;
    public Text eButtonTextStarters;
    public Text eButtonTextNext;
    public GameObject eTimePanel;
    /// <summary>
    /// Receives the league countdown from updateTime in the DETAIL_DAY_2 layout, with the HOUR_1
    /// warning type.
    /// </summary>
    public RemainingTime e_RemainTime;
    public Button eLegendInfoButton;
    public RaidBattleLogWindow eRaidBattleLogWindow;
    /// <summary>
    /// Indexed by rank. Slot 0 is the fallback icon, used when a result exists and the rank is 0 or
    /// at least the array length. Lower ranks index their own slot directly.
    /// </summary>
    public Texture[] eRankingTexture = new Texture[RANKING_TEX_NUM];

    /// <summary>
    /// Handed to TutorialManager.SetButton so the tutorial highlights this button.
    /// </summary>
    public GameObject eNextButton;
    public GameObject e_TutorialNextTap;
    #endregion //Inspector

    #region private Method
    #endregion

    #region private Variable
    private static int DISP_PRIZE_ICON_NUM;
    private static int DEFAULT_EMBLEM_NO;

    /// <summary>
    /// Seconds between refreshes of the remaining-time display in updateTime.
    /// </summary>
    private readonly float UPDATE_TIME = 1.0f;

    /// <summary>
    /// Unscaled seconds left until the next timer refresh. It starts at 0, so the first updateTime
    /// call redraws at once.
    /// </summary>
    private float m_updateTime = 0.0f;
    /// <summary>
    /// Absolute deadline, computed as current time plus the league limit. getRemainingTime
    /// subtracts the current time from it.
    /// </summary>
    private System.DateTime m_endTime = new System.DateTime();
    /// <summary>
    /// Set only when GetLeagueLimitTime reports a limit. It gates the timer display and the
    /// deadline checks in the button handlers.
    /// </summary>
    private bool m_isTime = false;

    /// <summary>
    /// Size of the default eRankingTexture array. statusInit bounds-checks against
    /// eRankingTexture.Length, not against this constant.
    /// </summary>
    private static readonly int RANKING_TEX_NUM = 4;
    /// <summary>
    /// Number of mission stars. statusInit and OnButtonClickMissionInfo index entries 0..2 of their
    /// lists, so those lists must hold at least three entries or indexing throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static readonly int STAR_NUM = 3;

    /// <summary>
    /// Indexed by condition_type, with index 0 empty for no condition. The chosen key is localized
    /// through TextDataManager.Change and formatted with the condition value. A condition_type
    /// outside 0..6 throws IndexOutOfRangeException.
    /// </summary>
    private static readonly string[] m_conditionTextArray =
    {
        string.Empty,                       /* なし */
        "MSG_LEAGUE_T_AWARDCONDITIONS1",    /* 順位{0}位 */
        "MSG_LEAGUE_T_AWARDCONDITIONS2",    /* 無敗{0}位 */
        "MSG_LEAGUE_T_AWARDCONDITIONS3",    /* 勝利{0}試合 */
        "MSG_LEAGUE_T_AWARDCONDITIONS4",    /* 連続勝利{0}(試合以上) */
        "MSG_LEAGUE_T_AWARDCONDITIONS5",    /* 総得失点差{0}(点以上) */
        "MSG_LEAGUE_T_AWARDCONDITIONS6",    /* 総得点数{0}(点以上) */
    };

    /// <summary>
    /// Indexed by condition_value, and only for rank conditions (type 1). Ranks 1..4 get a
    /// localized suffix that is appended to the value. For example, value 2 yields "2" followed by
    /// the RANK02 text.
    /// </summary>
    private static readonly string[] m_rankTextArray =
    {
        string.Empty,                       /* なし */
        "MSG_COMMON_T_RANK01_UNIT",         /* 順位{0}位 */
        "MSG_COMMON_T_RANK02_UNIT",         /* 順位{0}位 */
        "MSG_COMMON_T_RANK03_UNIT",         /* 順位{0}位 */
        "MSG_COMMON_T_RANK04_UNIT",         /* 順位{0}位 */
    };

    /// <summary>
    /// Key passed to GameStateManager.GetAssistantMessage for the body of the tutorial dialog.
    /// </summary>
    private readonly string TUTORIAL_MESSAGE = "MSG_TUTORIAL_S_SECRETARY00055";
    /// <summary>
    /// Delay in unscaled seconds before tutorialProc shows the tutorial message.
    /// </summary>
    private readonly float TUTORIAL_WAIT_TIME = 1.0f;

    /// <summary>
    /// While true, tutorialProc advances m_tutorialState each frame. The dialog callback in
    /// tutorialMessage clears it.
    /// </summary>
    private bool m_isTutorial = false;
    private TutorialState m_tutorialState;
    /// <summary>
    /// Countdown for the WAIT state, reset from TUTORIAL_WAIT_TIME in init.
    /// </summary>
    private float m_waitTime;
    #endregion

    #region Method
    /// <summary>
    /// Registers this object under LEAGUE_SITUATION so SceneChanger can reach it, then calls
    /// ActivateScene(false, false) so the scene starts switched off.
    /// </summary>
    void Awake()
    {
        // シーンマネージャーへの登録
        SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LEAGUE_SITUATION, this);

        //シーン削除
        ActivateScene(false, false);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    protected override void init()
    {
        // The base initialization runs first. Everything after it reads and writes shared manager
        // state for the league being shown.
        base.init();

        // Bgm開始
        Sound.Play(Sound.BGM.ID_005, true);

        // 初期化開始
        statusInit();

        // メニュー系UI設定
        MenuCommon menu = MenuCommon.Instance;
        // Without a MenuCommon instance the method returns here. statusInit has already filled the
        // screen, but the menu setup, tutorial flags, tutorial highlight and WebViewUrl load below
        // are all skipped.
        if (menu == null)
        {
            return;
        }

        menu.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
        // The menu's return button goes through OnButtonClickBack, which returns to the career
        // scene.
        menu.SetOnButtonClickReturnCallback(OnButtonClickBack);

        // The tap hint starts hidden and is shown again only by the tutorial branches below or by
        // the tutorial dialog callback.
        e_TutorialNextTap.SetActive(false);
        // Once the first tutorial career match has been saved, this marks match 1 as ended and
        // sends the save data. Checking the END flag first means the flag is set and sent only
        // once.
        if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_CAREER_MATCH_1") && 
            !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_1_END")) {
            SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_MATCH_1_END");
            SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(null);
        }

        // Same one-time step for the second tutorial match. Setting MATCH_2_END here also affects
        // the branches below on this same visit.
        if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_CAREER_MATCH_2") &&
            !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END")) {
            SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_MATCH_2_END");
            SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(null);
        }

        // If TUTORIAL_STATUS_SAVE_USER_TEAM_1 is unset, the league tutorial is started: the mask
        // is cleared and the WAIT state begins for tutorialProc to count down.
        bool tutorialFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_1");

        if (!tutorialFlag) {
            // 聖戦チュートリアルを開始
            m_isTutorial = true;

            // 状態遷移
            m_tutorialState = TutorialState.WAIT;

            // メッセージを出すまでの時間
            m_waitTime = TUTORIAL_WAIT_TIME;

            // マスクを抜く
            TutorialManager.GetInstance().SetMaskClear(0, 0, 0, 0);
        }
        else if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END")) {
            // Tutorial is past team setup but match 2 has not ended, so the next button is
            // highlighted straight away.
            e_TutorialNextTap.SetActive(true);
            TutorialManager.GetInstance().SetButton(eNextButton);
        }
        else if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END") &&
            !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_3_END")) {
            // Together with the previous branch, the next button is highlighted whenever
            // MATCH_3_END is unset, provided team setup is saved. Right after match 2 is saved,
            // the lines above set MATCH_2_END, so this branch is the one taken.
            e_TutorialNextTap.SetActive(true);
            TutorialManager.GetInstance().SetButton(eNextButton);
        }

        // WebViewUrl master data is loaded only when empty. exit resets it when the scene closes.
        if (DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Count == 0)
        {
            DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Load();
        }
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    protected override void exit()
    {
        base.exit();

        if (DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.IsExistInstance)
        {
            // Reset only when an instance exists, so leaving the scene does not create the manager
            // just to clear it.
            DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Reset();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Tutorial progress and back-button handling run only while the scene object is active in
        // the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            tutorialProc();

            BackButtonManager.Instance.BackButtonProc(this.gameObject);
        }
    }

    /// <summary>
    /// 時間表示
    /// </summary>
    private void updateTime()
    {
        // Without a league time limit there is nothing to count down.
        if (!m_isTime)
        {
            return;
        }

        // Uses unscaled time, so the refresh keeps its pace even if Time.timeScale is changed.
        m_updateTime -= Time.unscaledDeltaTime;

        if (m_updateTime > 0.0f)
        {
            return;
        }

        // Rearms the one-second interval. Any overshoot is dropped rather than carried into the
        // next interval.
        m_updateTime = UPDATE_TIME;

        // Once the deadline has passed this value is negative. SetTimer receives it as is.
        System.TimeSpan remainingTime = getRemainingTime();
        e_RemainTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
        e_RemainTime.SetTimer(remainingTime, true);
    }

    /// <summary>
    /// ステータスデータ初期化
    /// </summary>
    private void statusDataInit()
    {
        // Copies the current standings from CareerDataManager getters into its cached fields. The
        // no-result branch of statusInit displays these cached values.
        CareerDataManager.Instance.mLeagueStepNum = CareerDataManager.Instance.GetCareerLeagueOfficalGameNum();  /* 聖戦ステップ取得 */
        CareerDataManager.Instance.mLeagueStepMax = CareerDataManager.Instance.GetCareerLeagueOfficalGameNumMax();   /* 聖戦ステップ最大数取得 */
        CareerDataManager.Instance.mRank = CareerDataManager.Instance.GetMyRanking();    /* ランキング取得 */
        CareerDataManager.Instance.mPoint = CareerDataManager.Instance.GetMyPoint();  /* ポイント取得 */
        CareerDataManager.Instance.mGoalDiff = CareerDataManager.Instance.GetMyGoalDiff();   /* 得失点差取得 */
        CareerDataManager.Instance.mWin = CareerDataManager.Instance.GetMyWin();      /* 勝数取得 */
        CareerDataManager.Instance.mLose = CareerDataManager.Instance.GetMyLose();     /* 負数取得 */
        CareerDataManager.Instance.mDraw = CareerDataManager.Instance.GetMyDraw();     /* 引き分け数取得 */

        // If the award list is still empty after statusDataLoad, three placeholder awards are made
        // so the mission panel, which reads indexes 0..2, still has entries.
        if (CareerDataManager.Instance.mLeagueAwardList.Count <= 0)
        {
            for (int i = 0; i < STAR_NUM; ++i)
            {
                // なし
                CareerDataManager.LeagueAwards parameter = new CareerDataManager.LeagueAwards();

                string rankText = string.Empty;

                if (m_conditionTextArray[parameter.condition_type] == "MSG_LEAGUE_T_AWARDCONDITIONS1" &&
                    m_rankTextArray[parameter.condition_value].Length > 0 &&
                    parameter.condition_value < m_rankTextArray.Length)
                {
                    rankText = StringUtility.Format(TextDataManager.Change(m_rankTextArray[parameter.condition_value]));
                }

                // Placeholders get evaluation type, condition type and value i + 1, so 1, 2 and 3.
                // Only the last one (i = 2) is marked cleared.
                parameter.league_evaluation_type = i + 1;                          /* 条件種別 */
                parameter.condition_type = i + 1;                          /* 条件種別 */
                parameter.condition_value = i + 1;                           /* 条件値 */
                parameter.is_clear = (i < STAR_NUM - 1) ? false : true;          /* 達成状態 */
                // The format argument is the value concatenated with rankText. For i = 0 the rank
                // condition key is formatted with "1" plus rankText.
                parameter.condition_string = StringUtility.Format(TextDataManager.Change(m_conditionTextArray[parameter.condition_type]), parameter.condition_value + rankText);
                
                CareerDataManager.Instance.mLeagueAwardList.Add(parameter);
            }
        }
        // A missing emblem falls back to 1. statusInit overwrites it with the opponent's emblem
        // when a next opponent is known.
        if (CareerDataManager.Instance.mEmblemNo <= 0)
        {
            CareerDataManager.Instance.mEmblemNo = 1;
        }
    }

    /// <summary>
    /// 報酬データ設定
    /// </summary>
    private void setAwardData()
    {
        // Clearing first means that if the league has no drop string, the list stays empty and
        // statusInit disables every prize icon.
        CareerDataManager.Instance.mDropAwardItemList.Clear();
        
        CareerLeaguesData leagueData = DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>.Get(CareerDataManager.Instance.GetLeagueId());

        // The drop_award_items JSON of the current league's master data is parsed into
        // mDropAwardItemList.
        string awardString = leagueData.drop_award_items;

        if (awardString == null)
            return;

        //リストでデシリアル化する
        var json_array = MiniJSON.Json.Deserialize(awardString) as IList;

        if (json_array != null)
        {
            CareerDataManager.Instance.mDropAwardItemList.Clear();

            foreach (IDictionary json_parameter in json_array)
            {
                // A null element, or one JsonHelper cannot map, ends parsing with return. Items
                // already added are kept.
                if (json_parameter == null)
                    return;

                //Json情報
                CareerDataManager.DropAwardItems param;
                if (!JsonHelper.FromJson<CareerDataManager.DropAwardItems>(json_parameter, out param))
                    return;

                AwardItem pi = new AwardItem();

                pi.target_type = param.target_type;
                pi.target_value = param.target_value;
                pi.cnt = param.cnt;

                // Each item goes through GameCommonManager.GetSubsutituteAwardItem before it is
                // stored. OnButtonClickMissionInfo applies the same step to its items.
                pi = GameCommonManager.GetSubsutituteAwardItem(pi);

                CareerDataManager.Instance.mDropAwardItemList.Add(pi);
            }
        }
    }

    /// <summary>
    /// ステータスデータ読み込み
    /// </summary>
    private void statusDataLoad()
    {
        // mAwardItems holds the selected league's mission awards as a JSON array of LeagueAwards
        // objects.
        string awardString = CareerDataManager.Instance.mSelectLeague.mAwardItems;

        // If the string is null, the previous contents of mLeagueAwardList stay in place, and
        // statusDataInit adds placeholders only if that list is empty.
        if (awardString == null)
            return;

        //リストでデシリアル化する
        var json_array = MiniJSON.Json.Deserialize(awardString) as IList;

        if (json_array != null)
        {
            // The list is cleared only after a successful parse to an array, so invalid JSON also
            // leaves the old entries untouched.
            CareerDataManager.Instance.mLeagueAwardList.Clear();

            foreach (IDictionary json_parameter in json_array)
            {
                if (json_parameter == null)
                    return;

                //Json情報
                CareerDataManager.LeagueAwards param;
                if (!JsonHelper.FromJson<CareerDataManager.LeagueAwards>(json_parameter, out param))
                    return;

                CareerDataManager.LeagueAwards parameter = new CareerDataManager.LeagueAwards();

                parameter.league_evaluation_type = param.league_evaluation_type;
                parameter.condition_type = param.condition_type;
                parameter.condition_value = param.condition_value;
                parameter.is_clear = param.is_clear;
                
                // mClear is a bit mask of cleared evaluation types, and type n maps to bit n - 1
                // because subtraction binds tighter than the shift. With mClear = 5 (binary 101),
                // types 1 and 3 are forced to cleared while type 2 keeps the parsed is_clear.
                if ((CareerDataManager.Instance.mSelectLeague.mClear & (1 << parameter.league_evaluation_type - 1)) != 0)
                {
                    parameter.is_clear = true;
                }

                string rankText = string.Empty;

                // Only rank conditions get a suffix. The length check comes before the array read,
                // so a value of 5 or more skips the suffix instead of throwing.
                if (m_conditionTextArray[parameter.condition_type] == "MSG_LEAGUE_T_AWARDCONDITIONS1" &&
                    parameter.condition_value < m_rankTextArray.Length &&
                    m_rankTextArray[parameter.condition_value].Length > 0)
                {
                    rankText = StringUtility.Format(TextDataManager.Change(m_rankTextArray[parameter.condition_value]));
                }

                // The value and suffix are joined into one string argument. For example, type 1
                // with value 3 gives the AWARDCONDITIONS1 text formatted with "3" plus the RANK03
                // text.
                parameter.condition_string = StringUtility.Format(TextDataManager.Change(m_conditionTextArray[parameter.condition_type]), parameter.condition_value + rankText);
                
                CareerDataManager.Instance.mLeagueAwardList.Add(parameter);
            }

            // Sorting by evaluation type ascending makes index i of the list line up with star i
            // in the mission panel loop of statusInit.
            CareerDataManager.Instance.mLeagueAwardList.Sort((a, b) => { return (a.league_evaluation_type - b.league_evaluation_type); });
        }
    }

    /// <summary>
    /// ステータス初期化
    /// </summary>
    private void statusInit()
    {
        // データ読み込み開始
        statusDataLoad();

        // データ初期化開始
        statusDataInit();

        // 報酬データ設定
        setAwardData();

        CareerLeaguesData data = DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>.Get(CareerDataManager.GetInstance().GetLeagueId());

        // The legend info button is shown only for leagues whose master data reports an advent
        // raid.
        if (data.IsAdventRaid())
        {
            eLegendInfoButton.gameObject.SetActive(true);
        }
        else
        {
            eLegendInfoButton.gameObject.SetActive(false);
        }

        // When a server result exists, its nullable counters are used and null counts as 0.
        // Otherwise the cached values filled by statusDataInit are shown.
        UserCareerLeagueResult result = CareerDataManager.Instance.mUserCareerLeagueResult;
        if (result != null)
        {
            // リーグステップ
            eLeagueStep.text = StringUtility.Format(
                TextDataManager.Change("MSG_MATCH_BEFORE_T_MATCHCLASS_01"),
                    CareerDataManager.Instance.GetAreaName(),
                    CareerDataManager.Instance.GetLeagueName(),
                    CareerDataManager.Instance.mLeagueStepNum,
                    CareerDataManager.Instance.mLeagueStepMax
                );

            // 順位
            if (CareerDataManager.Instance.mRank == 0)
            {
                // Rank 0 means no placing yet, so the fallback icon is shown with a hyphen.
                eRankingIcon.gameObject.SetActive(true);
                eRanking.gameObject.SetActive(true);
                eRanking.text = TextDataManager.Change("MSG_COMMON_T_HYPHEN");
                eRankingIcon.texture = eRankingTexture[0];
            }
            else if (CareerDataManager.Instance.mRank < eRankingTexture.Length)
            {
                // Ranks that have their own texture (1..3 with the default size of 4) show only
                // the icon.
                eRankingIcon.gameObject.SetActive(true);
                eRanking.gameObject.SetActive(false);
                eRankingIcon.texture = eRankingTexture[CareerDataManager.Instance.mRank];
            }
            else
            {
                // Ranks beyond the textures show the fallback icon plus the text from
                // GetRankString. For example, rank 7 shows icon 0 with the rank 7 text.
                eRankingIcon.gameObject.SetActive(true);
                eRanking.gameObject.SetActive(true);
                eRanking.text = GameCommonManager.GetRankString(CareerDataManager.Instance.mRank);
                eRankingIcon.texture = eRankingTexture[0];
            }

            int goalDiff = 0;
            string strGoalDiff = string.Empty;

            if (result.goal_diff != null)
            {
                goalDiff = result.goal_diff.Value;
            }

            // Positive differences get an explicit plus sign, and zero or negative values use
            // ToString as is. So 3 becomes "+3", -2 becomes "-2" and 0 becomes "0".
            if (goalDiff > 0)
            {
                strGoalDiff = "+" + goalDiff.ToString();
            }
            else
            {
                strGoalDiff = goalDiff.ToString();
            }

            int point = 0;
            if (result.point != null)
            {
                point = result.point.Value;
            }

            int win = 0;
            int draw = 0;
            int lose = 0;
            if (result.win != null)
            {
                win = result.win.Value;
            }
            if (result.draw != null)
            {
                draw = result.draw.Value;
            }
            if (result.lose != null)
            {
                lose = result.lose.Value;
            }

            // The format receives wins, draws and losses in that order.
            eScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT02"), win, draw, lose);
            eGdText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT05_GD_PTS"), strGoalDiff, point);
            int consecutiveVictory = 0;

            consecutiveVictory = result.consecutive_victory;
            // A streak is shown only from two consecutive wins upward. A single win hides the
            // streak UI.
            if (consecutiveVictory > 1)
            {
                eStreakBase.SetActive(true);
                eWinningText.text = StringUtility.Format(TextDataManager.Change("MSG_GAME_T_WINNINGSTREAK_INFO"), consecutiveVictory);
                eWinningText.gameObject.SetActive(true);
            }
            else
            {
                eStreakBase.SetActive(false);
                eWinningText.gameObject.SetActive(false);
            }
        }
        else
        {
            // リーグステップ
            eLeagueStep.text = StringUtility.Format(
                TextDataManager.Change("MSG_MATCH_BEFORE_T_MATCHCLASS_01"),
                    CareerDataManager.Instance.GetAreaName(),
                    CareerDataManager.Instance.GetLeagueName(),
                    CareerDataManager.Instance.mLeagueStepNum,
                    CareerDataManager.Instance.mLeagueStepMax
                );

            // 順位
            if (CareerDataManager.Instance.mRank < eRankingTexture.Length)
            {
                // In this branch rank 0 also indexes the texture array directly and shows texture
                // 0 without any text, unlike the result branch.
                eRankingIcon.gameObject.SetActive(true);
                eRanking.gameObject.SetActive(false);
                eRankingIcon.texture = eRankingTexture[CareerDataManager.Instance.mRank];
            }
            else
            {
                // Here ranks beyond the textures hide the icon entirely and show only the rank
                // text.
                eRankingIcon.gameObject.SetActive(false);
                eRanking.gameObject.SetActive(true);
                eRanking.text = GameCommonManager.GetRankString(CareerDataManager.Instance.mRank);
            }

            int goalDifference = CareerDataManager.Instance.mGoalDiff;
            string strGoalDifference = string.Empty;

            if (goalDifference > 0)
            {
                strGoalDifference = "+" + goalDifference.ToString();
            }
            else
            {
                strGoalDifference = goalDifference.ToString();
            }

            int point = CareerDataManager.Instance.mPoint;
            int win = CareerDataManager.Instance.mWin;
            int draw = CareerDataManager.Instance.mDraw;
            int lose = CareerDataManager.Instance.mLose;
            eScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT02"), win, draw, lose);
            eGdText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT05_GD_PTS"), strGoalDifference, point);
            // No streak source is read in this branch. The value stays 0, so the else branch below
            // hides the streak UI.
            int consecutiveVictory = 0;

            if (consecutiveVictory > 1)
            {
                eStreakBase.SetActive(true);
                eWinningText.text = StringUtility.Format(TextDataManager.Change("MSG_GAME_T_WINNINGSTREAK_INFO"), consecutiveVictory);
                eWinningText.gameObject.SetActive(true);
            }
            else
            {
                eStreakBase.SetActive(false);
                eWinningText.gameObject.SetActive(false);
            }
        }

        //タイトルテキスト
        eSubTitleText.text = TextDataManager.Change("MSG_RANKING_T_LEAGUERECORD");

        //リタイアボタン
        eButtonTextGiveUp.text = TextDataManager.Change("MSG_COMMON_B_RETIRE");

        //スタメンボタン
        eButtonTextStarters.text = TextDataManager.Change("MSG_COMMON_B_SMFORMATION");

        //Nextボタン
        eButtonTextNext.text = TextDataManager.Change("MSG_COMMON_B_NEXT");

        //情報
        eInfoButtonText.text = TextDataManager.Change("MSG_GAME_B_RANKING");

        //---------------------------------
        //監督のミッション
        List<MissionPanel.MissionData> updateList = new List<MissionPanel.MissionData>();

        // Reads the first STAR_NUM awards in list order. After statusDataLoad's sort, that order
        // is ascending evaluation type.
        for (int i = 0; i < STAR_NUM; ++i)
        {
            CareerDataManager.LeagueAwards award = CareerDataManager.Instance.mLeagueAwardList[i];

            MissionPanel.MissionData missionData = new MissionPanel.MissionData();

            missionData.mIsClear = award.is_clear;
            missionData.mText = award.condition_string;

            updateList.Add(missionData);
        }

        // Each row carries only the clear state and the prebuilt condition_string.
        eMissionPanel.SetMissionData(updateList.ToArray());
        eMissionPanel.SetMissionTitle(TextDataManager.Change("MSG_GAME_T_LEAGUEMISSION"));
        eMissionPanel.SetButtonText(TextDataManager.Change("MSG_COMMON_B_AWARD"));

        //次の対戦
        eLeagueNext.text = TextDataManager.Change("MSG_GAME_T_NEXTGAME");

        //公式戦
        if (!CareerDataManager.Instance.IsCareerLeagueOfficalGame())
        {
            // The match label depends on whether the next game counts as an official league game.
            eLeagueMatch.text = TextDataManager.Change("MSG_COMMON_T_EXHIBITIONMATCH");
        }
        else
        {
            eLeagueMatch.text = TextDataManager.Change("MSG_GAME_T_REGULARMATCH");
        }

        //チーム名
        string teamName = string.Empty;

        if (CareerDataManager.Instance.mNextMatchUser != null)
        {
            // With no next opponent, the team name stays empty. It is still stored in mTeamName
            // and formatted into the label.
            teamName = CareerDataManager.Instance.mNextMatchUser.club_name;
        }

        CareerDataManager.Instance.mTeamName = teamName;
        eTeamName.text = StringUtility.Format(TextDataManager.Change("MSG_GAME_T_NEXTOPPONENT"), teamName);

        if (CareerDataManager.Instance.mNextMatchUser != null)
        {
            // The opponent's emblem replaces the default set by statusDataInit. Without an
            // opponent the cached emblem number is drawn.
            CareerDataManager.Instance.mEmblemNo = CareerDataManager.Instance.mNextMatchUser.emblem_item_id;
        }
        GameCommonManager.SetEmblemItemImage(eIconImage.gameObject, CareerDataManager.Instance.mEmblemNo);

        //獲得アイテム
        ePrizeText.text = TextDataManager.Change("MSG_GAME_T_PRIZE");

        for (int i = 0; i < ePrizeIcon.Length; ++i)
        {
            // Slots past the end of the drop list are disabled.
            if (i >= CareerDataManager.Instance.mDropAwardItemList.Count)
            {
                ePrizeIcon[i].SetEnable(false);
            }
            else
            {
                AwardItem pi = CareerDataManager.Instance.mDropAwardItemList[i];

                ePrizeIcon[i].SetParam(pi);
            
                bool isToday = false;

                // A slot is drawn white only when the selected league's panel data has
                // league_drops and IsNoFlag returns true for slot index i. Otherwise, including
                // when panel data or league_drops is null, it is drawn gray.
                CareerDataManager.PanelData panelData = CareerDataManager.Instance.GetSelectLeagueData();

                if (panelData != null)
                {
                    if (panelData.league_drops != null)
                    {
                        if (CareerDataManager.IsNoFlag(panelData.league_drops, i))
                        {
                            isToday = true;
                        }
                    }
                }

                if (isToday)
                {
                    ePrizeIcon[i].SetColor(Color.white.r, Color.white.g, Color.white.b, Color.white.a);
                }
                else
                {
                    ePrizeIcon[i].SetColor(Color.gray.r, Color.gray.g, Color.gray.b, Color.gray.a);
                }
            }
        }

        // 残り時間
        System.TimeSpan timespan;
        // Reset on every init, so a time limit from a previously shown league does not carry over.
        m_isTime = false;
        if (CareerDataManager.Instance.GetLeagueLimitTime(out timespan))
        {
            m_isTime = true;

            System.DateTime currentTime = GameStateManager.GetCurrentTime();
            // The end time is fixed once here. The handlers later compare it against the current
            // time to detect expiry.
            m_endTime = currentTime.Add(timespan);
        }

        if (!m_isTime)
        {
            eTimePanel.SetActive(false);
        }
        else
        {
            eTimePanel.SetActive(true);
        }

        // Draws the timer once. When there is no limit, updateTime returns early and the panel
        // stays hidden.
        updateTime();
    }

    /// <summary>
    /// ランキングボタン.
    /// </summary>
    public void OnButtonClickRaking()
    {
        //決定音
        Sound.PlayDecideSE();
        // Goes straight to the ranking scene, with no deadline check.
        SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_RANKING);
    }


    /// <summary>
    /// ミッション情報ボタン.
    /// </summary>
    public void OnButtonClickMissionInfo()
    {
        //決定音
        Sound.PlayDecideSE();

        // Builds the award dialog rows. Mission awards come from mAwardItems and are sorted by
        // evaluation type, then entry awards are appended with evaluation type NONE.
        string awardString = CareerDataManager.Instance.mSelectLeague.mAwardItems;

        if (awardString == null)
            return;

        List<MissionAwardPanel.MISSION_PARAM> datas = new List<MissionAwardPanel.MISSION_PARAM>();

        //リストでデシリアル化する
        var json_array = MiniJSON.Json.Deserialize(awardString) as IList;

        if (json_array != null)
        {
            foreach (IDictionary json_parameter in json_array)
            {
                // A null or unmappable element returns from the whole method, so no dialog is
                // shown.
                if (json_parameter == null)
                    return;

                //Json情報
                CareerDataManager.LeagueAwards param;
                if (!JsonHelper.FromJson<CareerDataManager.LeagueAwards>(json_parameter, out param))
                    return;

                MissionAwardPanel.MISSION_PARAM data = new MissionAwardPanel.MISSION_PARAM();

                data.evaluation_type = (MissionAwardPanel.EVALUATION_TYPE)param.league_evaluation_type;

                // Only the first award item of each mission goes into the dialog. A mission with
                // no items gets a null award_item.
                if (param.league_award_items.Count > 0)
                {
                    AwardItem pi = param.league_award_items[0];

                    pi = GameCommonManager.GetSubsutituteAwardItem(pi);

                    data.award_item = pi;
                }
                else
                {
                    data.award_item = null;
                }

                data.condition_type = param.condition_type;
                data.condition_value = param.condition_value;

                data.is_area = false;
                data.is_last = false;

                datas.Add(data);
            }
        }

        // Sorting happens before entry awards are appended, so the NONE rows stay after the
        // mission rows.
        datas.Sort((a, b) => { return ((int)a.evaluation_type - (int)b.evaluation_type); });

        if (CareerDataManager.Instance.mSelectLeague.mEntryAwardItems != null)
        {
            awardString = CareerDataManager.Instance.mSelectLeague.mEntryAwardItems;

            json_array = MiniJSON.Json.Deserialize(awardString) as IList;

            if (json_array != null)
            {
                foreach (IDictionary json_parameter in json_array)
                {
                    if (json_parameter == null)
                        return;

                    //Json情報
                    AwardItem param;
                    // Entry awards are parsed directly as AwardItem objects, unlike the
                    // LeagueAwards wrappers above.
                    if (!JsonHelper.FromJson<AwardItem>(json_parameter, out param))
                        return;

                    MissionAwardPanel.MISSION_PARAM data = new MissionAwardPanel.MISSION_PARAM();

                    data.evaluation_type = MissionAwardPanel.EVALUATION_TYPE.NONE;
                    data.condition_type = 0;
                    data.condition_value = 0;

                    AwardItem pi = param;

                    pi = GameCommonManager.GetSubsutituteAwardItem(pi);

                    data.award_item = pi;

                    // is_area simply mirrors the selected league's mIsArea flag.
                    if (CareerDataManager.Instance.mSelectLeague.mIsArea == false)
                    {
                        data.is_area = false;
                    }
                    else
                    {
                        data.is_area = true;
                    }
                    data.is_last = false;

                    datas.Add(data);
                }
            }
        }


        // ★三つ分
        for (int i = 0; i < STAR_NUM; ++i)
        {
            // The first three rows get their clear state from mLeagueAwardList. This needs at
            // least three rows, or indexing throws. Rows typed NONE are left as they are.
            MissionAwardPanel.MISSION_PARAM data = datas[i];

            if (data.evaluation_type != MissionAwardPanel.EVALUATION_TYPE.NONE)
            {
                CareerDataManager.LeagueAwards award = null;
                for (int j = 0; j < CareerDataManager.Instance.mLeagueAwardList.Count; ++j)
                {
                    CareerDataManager.LeagueAwards work_award = CareerDataManager.Instance.mLeagueAwardList[i];

                    if (data.evaluation_type == (MissionAwardPanel.EVALUATION_TYPE)work_award.league_evaluation_type)
                    {
                        award = work_award;
                        break;
                    }
                }

                // When an award was picked, its is_clear is copied to the row and the row is
                // written back into the list.
                if (award != null)
                {
                    data.is_clear = award.is_clear;

                    datas[i] = data;
                }
            }
        }

        // The final row is flagged is_last by reading, changing and writing it back at index Count
        // - 1.
        MissionAwardPanel.MISSION_PARAM wk_data = datas[datas.Count - 1];
        wk_data.is_last = true;
        datas[datas.Count - 1] = wk_data;

        // The dialog result is ignored. Closing it just returns to this screen.
        DialogManager.mInstance.CallMissionAwardDialog(datas.ToArray(), (dialog, result) =>
        {
        });
    }

    private void finishEventDialog()
    {
        // On OK, the league is flagged as cleared and as timed out before the scene goes back to
        // CAREER.
        DialogManager.mInstance.CallAppliDialogBase(
            TextDataManager.Change("MSG_GAME_D_FINISHEVENT"),
            BaseDialog.ButtonType.Ok,
            (dialog, result) =>
            {
                CareerDataManager.Instance.mIsLeagueClear = true;
                CareerDataManager.Instance.mIsEventLeagueTimeUp = true;

                SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER);
            },
            true);
    }

    private System.TimeSpan getRemainingTime()
    {
        System.DateTime currentTime = GameStateManager.GetCurrentTime();
        // Goes negative once the current time is past m_endTime. Callers treat zero or less as
        // expired.
        System.TimeSpan timespan = m_endTime - currentTime;

        return timespan;
    }

    /// <summary>
    /// ボタン押下処理.
    /// </summary>
    public void OnButtonClickStarters()
    {
        //決定音
        Sound.PlayDecideSE();

        if (m_isTime)
        {
            // An expired event shows the finish dialog instead of opening the formation.
            if (getRemainingTime().TotalSeconds <= 0)
            {
                finishEventDialog();
                return;
            }
        }

        // The game mode is set to Career before the formation scene is requested.
        GameStateManager.mGameMode = GameStateManager.GameMode.Career;
        SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION);
    }


    /// <summary>
    /// リタイアボタン
    /// </summary>
    public void OnButtonClickGiveUp()
    {
        //決定音
        Sound.PlayDecideSE();

        if (m_isTime)
        {
            System.TimeSpan timespan = getRemainingTime();
            if (timespan.TotalSeconds <= 0)
            {
                finishEventDialog();
                return;
            }
        }

        string text = "MSG_GAME_D_RETIRE";
        text = TextDataManager.Change(text);
        // The localized confirmation text is formatted with the league name.
        text = StringUtility.Format(text, CareerDataManager.Instance.GetLeagueName());

        DialogManager.mInstance.CallAppliDialogBase(
            text,
            BaseDialog.ButtonType.YesNoClose,
            (dialog, result) =>
            {
                // Only Yes sends the retire request. No and Close do nothing, and callbackMessage
                // handles the response.
                if (result == (int)BaseDialog.Result.Yes)
                {
                    int leagueId = CareerDataManager.Instance.GetLeagueId();
                    new Network.MessageRetireLeague(callbackMessage, leagueId).Send();
                }
            },
            true);
    }

    /// <summary>
    /// 次へボタン
    /// </summary>
    public void OnButtonClickGetReady()
    {
        //決定音
        Sound.PlayDecideSE();

        if (m_isTime)
        {
            if (getRemainingTime().TotalSeconds <= 0)
            {
                finishEventDialog();
                return;
            }
        }

        // The opponent request is answered in callbackMessage, which switches to MATCH on success.
        // Ending the tutorial button happens right after sending, not after the reply.
        new Network.MessageGetCareerMatchOpponent(callbackMessage, CareerDataManager.Instance.GetLeagueId()).Send();
        TutorialManager.GetInstance().EndButton();
    }

    /// <summary>
    /// 闘技場ランキング情報ボタン
    /// </summary>
    public void OnButtonClickLegendInfo()
    {
        //決定音
        Sound.PlayDecideSE();

        eRaidBattleLogWindow.SetTextTitle(TextDataManager.Change("MSG_LEGENDLIST_T_TITLE"));
        eRaidBattleLogWindow.SetTextSubTitle(TextDataManager.Change("MSG_LEGENDLIST_T_LEAGUEHEADLINE"));

        // Opens the log window for the current league id, with null as the first argument.
        eRaidBattleLogWindow.OpenWindow(null, CareerDataManager.Instance.GetLeagueId());
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    // 戻るボタン押下処理.
    public void OnButtonClickBack() {
        // Backing out clears mIsLeagueClear. A successful retire sets it to true instead.
        CareerDataManager.Instance.mIsLeagueClear = false;
        SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER);

        TutorialManager.GetInstance().EndButton();
    }
    #endregion

    #region ネットワークコールバック
    /// <summary>
    /// Returns true when a response was handled: a successful retire, a successful opponent fetch,
    /// or an expired event area. It returns false for null, for other failures and for other API
    /// types.
    /// </summary>
    private bool callbackMessage(Core.NetworkMessage message)
    {
        bool ret = false;

        if (message == null)
        {
            return ret;
        }

        switch (message.Api)
        {
            // 聖戦リタイア.
            case Common.ApiType.RetireLeague:
                {
                    Network.MessageRetireLeague msg = (Network.MessageRetireLeague)message;

                    if (msg.IsSuccess)
                    {
                        // A successful retire marks the league as cleared and returns to the
                        // career scene.
                        CareerDataManager.Instance.mIsLeagueClear = true;
                        SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER);

                        ret = true;
                    }
                }
                break;
            // 聖戦対戦相手作成.
            case Common.ApiType.GetCareerMatchOpponent:
                {
                    Network.MessageGetCareerMatchOpponent msg = (Network.MessageGetCareerMatchOpponent)message;

                    if (msg.IsSuccess)
                    {
                        //対戦相手データ作成
                       CareerDataManager.Instance.SetOpponentData(msg.mOtherUser, msg.mUserTeam, msg.mUserFootballers, msg.mTransactionKey);

                        // The scene change is requested before the mode, match type and opponent
                        // are stored in GameStateManager and MatchSceneData.
                        SceneChanger.Instance.SceneChange(SceneChanger.SceneName.MATCH);
                        GameStateManager.mGameMode = GameStateManager.GameMode.Career;

                        // Official league games and others are marked with different match types
                        // for the match scene.
                        if (CareerDataManager.Instance.IsCareerLeagueOfficalGame())
                        {
                            GameStateManager.mIsCareerMatchType = GameStateManager.CareerMatchType.Official;
                        }
                        else
                        {
                            GameStateManager.mIsCareerMatchType = GameStateManager.CareerMatchType.Friend;
                        }

                        MatchSceneData.GetInstance().m_OpponentOtherUser = msg.mOtherUser;

                        ret = true;
                    }
                    else
                    {
                        // Only an expired event area gets its own error dialog, whose OK returns
                        // to the career scene. Other failures fall through with false.
                        if (msg.Status == Network.StatusCode.CAREER_EVENT_AREA_EXPIRED)
                        {
                            string message2 = "MSG_GAME_D_FINISHEVENT";

                            DialogManager.mInstance.CallAppliDialogError(
                                TextDataManager.Change(message2),
                                BaseDialog.ButtonType.Ok,
                                (dialog, result) =>
                                {
                                    CareerDataManager.Instance.mIsLeagueClear = true;

                                    SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER);
                                }
                                ,
                                msg.Status);

                            ret = true;
                        }
                    }
                }
                break;
        }

        return ret;
    }
    #endregion

    #region チュートリアル
    /// <summary>
    /// Called from Update every frame while the scene is active. It does nothing once m_isTutorial
    /// is false.
    /// </summary>
    private void tutorialProc() {
        if (m_isTutorial) {
            switch (m_tutorialState) {
                case TutorialState.WAIT:
                    m_waitTime -= Time.unscaledDeltaTime;
                    // With a wait of 1.0, the message fires on the first frame where the total
                    // unscaled time passes one second. The state moves to MESSAGE before the
                    // dialog call, so the dialog is requested only once.
                    if (m_waitTime < 0) {
                        m_waitTime = 0.0f;

                        m_tutorialState = TutorialState.MESSAGE;

                        tutorialMessage();
                    }
                    break;

                // MESSAGE only waits. The dialog callback in tutorialMessage ends the tutorial.
                case TutorialState.MESSAGE:
                    break;
            }
        }
    }

    /// <summary>
    /// Closing the dialog ends the tutorial state, removes the mask, shows the tap hint and
    /// highlights the next button, as init does on later visits.
    /// </summary>
    private void tutorialMessage() {
        DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameStateManager.GetAssistantMessage(TUTORIAL_MESSAGE),
         (dialog, result) =>
         {
             m_isTutorial = false;
             m_tutorialState = TutorialState.NONE;

             //ボタンを光らせる
             TutorialManager.GetInstance().EndMask();

             e_TutorialNextTap.SetActive(true);
             TutorialManager.GetInstance().SetButton(eNextButton);
         }
        );
    }
    #endregion //チュートリアル

    #region ElnetState
    /// <summary>
    /// NONE is set after the dialog closes, WAIT counts down and MESSAGE waits for the dialog.
    /// </summary>
    private enum TutorialState {
        NONE,
        WAIT,
        MESSAGE,
    }
    #endregion
}
