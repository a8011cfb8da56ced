/*
 * Shows one page of a cup standings table as a scrollable list of row panels, with cut-off and
 * grade lines placed between rows, a fixed panel for the current user, page arrows and a button
 * that switches between the top ranking and the user's own ranking. Setup stores the result and
 * the ranking page and decides whether the pager and the switch button may show. OnEnable then
 * builds the panels through generate, so Setup must run before the object is enabled. Each button
 * sends a network request and moves the state to CONNECT, and Update keeps a touch blocker active
 * until a callback sets MAIN or NEXT_MATCH_LIST again. SetupTutorial builds a local table from the
 * user's own result and a fixed NPC table instead of using server data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using DataBase;

public class CupRankingBase : MonoBehaviour
{
    /// <summary>
    /// Optional: generate and initScrollPosition check it for null, and when it is absent they skip
    /// hiding or showing the scrollbar and setting the scroll position.
    /// </summary>
    public GameObject e_scrollBarObj;
    public Text eTitleText;
    public Text ePageText01;
    public GameObject ePageArrowL;
    public GameObject ePageArrowR;

    /// <summary>
    /// Update maps each state to the touch blocker, and only MAIN lets touches through. INIT moves
    /// to MAIN after one frame, CONNECT is set while a request is pending, and NEXT_MATCH_LIST is
    /// set after match-list stats arrive.
    /// </summary>
    private enum STATE
    {
        IDLE,
        INIT,
        MAIN,
        CONNECT,
        NEXT_MATCH_LIST,
        NUM,
    }
    /// <summary>
    /// Start and OnEnable both set this to INIT, so every activation passes through the INIT setup
    /// step once.
    /// </summary>
    private STATE m_state;
    /// <summary>
    /// Holds the border-line and row panels created for the current page. generate sizes the array
    /// to the rows plus the active border lines, and destroy frees every panel before a page is
    /// rebuilt.
    /// </summary>
    private GameObject[] m_panels;
    private CupResult m_result;
    /// <summary>
    /// Rows of one page in display order. generate takes the first and last entries as the page's
    /// highest and lowest rank, both for the page text and for deciding whether a border line falls
    /// inside the page.
    /// </summary>
    private List<CupRanking> m_ranking;
    private int m_rankingTotalPage;
    /// <summary>
    /// Compared with NEAR_CUP_MATCH_LIST or NEAR_CHALLENGE_MATCH_LIST to decide whether the stats
    /// button shows. callbackGetCupRankUsers passes it back into Setup, so it keeps its value
    /// across page changes.
    /// </summary>
    private int m_cupPanelId;
    /// <summary>
    /// generate clears this on every rebuild, so GetCupStats returns null until
    /// callbackGetUserCupStats stores a successful response.
    /// </summary>
    private List<CupStats> m_cupStats;

    public class TutorialNpcInfo
    {
        public int npc_club_id;     // 勢力所属クラブId
        public int ranking;         // 順位
        public int opponents_id;    // 勢力所属リーグ
        public int win;             // 勝利数
        public int draw;            // 引分数
        public int lose;            // 敗北数
        public int goal_diff;       // 得失点差
        public int point;           // 勝ち点
        public int games;           // 試合数
        /// <summary>
        /// Every field starts at zero, including the derived point and games totals.
        /// </summary>
        public TutorialNpcInfo()
        {
            npc_club_id = 0;
            ranking = 0;
            opponents_id = 0;
            win = 0;
            draw = 0;
            lose = 0;
            goal_diff = 0;
            point = 0;
            games = 0;
        }
        /// <summary>
        /// Only win, draw and lose are used to derive point and games. ranking is stored as given;
        /// SetupTutorial passes 0 and later overwrites it with the club's place in the sorted
        /// table.
        /// </summary>
        public TutorialNpcInfo( int _club_id, int _ranking, int _opponent_id, int _win, int _draw, int _lose, int _goal_diff )
        {
            npc_club_id = _club_id;         // 勢力所属クラブId
            ranking = _ranking;             // 順位
            opponents_id = _opponent_id;    // 勢力所属リーグ
            win = _win;                     // 勝利数
            draw = _draw;                   // 引分数
            lose = _lose;                   // 敗北数
            goal_diff = _goal_diff;         // 得失点差
            // Three points per win and one per draw. For example, 2 wins, 1 draw and 1 loss give
            // 2*3+1 = 7 points and 2+1+1 = 4 games.
            point = win * 3 + draw;         // 勝ち点
            games = win + draw + lose;      // 試合数
        }
    }

    // tutorialのnpcデータ
    private static readonly int[,,] TutorialNpcData = new int[,,]
    {
        // 初回
        {
            { 1, 0, 2, 3, -3 },
            { 3, 2, 1, 1, 3 },
            { 4, 0, 2, 0, 0 },
            { 5, 0, 0, 2, -8 },
            { 6, 0, 1, 1, -1 },
            { 7, 0, 1, 1, -1 },
            { 8, 2, 0, 0, 4 },
            { 9, 0, 1, 0, 0 },
            { 10, 1, 0, 0, 2 },
            { 11, 0, 1, 0, 0 },
            { 12, 0, 0, 1, -3 },
            { 13, 0, 0, 0, 0 },
            { 14, 0, 0, 0, 0 },
            { 15, 0, 0, 0, 0 },
        },
        // リーグ1
        {
            { 1, 0, 2, 3, -3 },
            { 3, 2, 1, 1, 3 },
            { 4, 0, 2, 0, 0 },
            { 5, 0, 0, 3, -12 },
            { 6, 0, 1, 1, -1 },
            { 7, 0, 1, 1, -1 },
            { 8, 2, 0, 0, 4 },
            { 9, 0, 1, 0, 0 },
            { 10, 1, 0, 1, -1 },
            { 11, 0, 1, 0, 0 },
            { 12, 0, 0, 2, -4 },
            { 13, 0, 0, 0, 0 },
            { 14, 0, 0, 0, 0 },
            { 15, 0, 0, 0, 0 },
        },
        // リーグ2
        {
            { 1, 0, 2, 3, -3 },
            { 3, 2, 2, 1, 3 },
            { 4, 0, 2, 0, 0 },
            { 5, 0, 0, 4, -15 },
            { 6, 0, 2, 1, -2 },
            { 7, 1, 2, 2, 0 },
            { 8, 2, 0, 1, 3 },
            { 9, 0, 1, 0, 0 },
            { 10, 2, 0, 1, 0 },
            { 11, 0, 1, 0, 0 },
            { 12, 0, 0, 2, -4 },
            { 13, 2, 0, 0, 9 },
            { 14, 0, 0, 0, 0 },
            { 15, 0, 0, 0, 0 },
        },
        // リーグ3
        {
            { 1, 0, 2, 3, -3 }, 
            { 3, 2, 2, 1, 3 }, 
            { 4, 0, 2, 0, 0 }, 
            { 5, 0, 1, 4, -15 }, 
            { 6, 0, 2, 1, -2 }, 
            { 7, 1, 2, 2, 0 }, 
            { 8, 3, 0, 1, 4 }, 
            { 9, 0, 2, 0, 0 }, 
            { 10, 3, 0, 1, 1 }, 
            { 11, 0, 1, 0, 0 }, 
            { 12, 0, 0, 3, -7 }, 
            { 13, 3, 0, 0, 12 }, 
            { 14, 0, 0, 0, 0 }, 
            { 15, 0, 0, 0, 0 }, 
        },
        // リーグ4
        {
            { 1, 0, 2, 3, -3 }, 
            { 3, 2, 2, 1, 3 }, 
            { 4, 0, 2, 1, -1 }, 
            { 5, 0, 1, 4, -15 }, 
            { 6, 0, 2, 2, -5 }, 
            { 7, 1, 2, 2, 0 }, 
            { 8, 3, 1, 1, 4 }, 
            { 9, 0, 2, 0, 0 }, 
            { 10, 4, 0, 1, 2 }, 
            { 11, 0, 1, 0, 0 }, 
            { 12, 0, 0, 4, -9 }, 
            { 13, 4, 0, 0, 13 }, 
            { 14, 0, 0, 0, 0 }, 
            { 15, 0, 0, 1, -5 }, 
        },
        // 降格クラブ1
        {
            { 16, 2, 0, 1, -1 }, 
            { 17, 0, 2, 1, -3 }, 
            { 19, 3, 0, 0, 3 }, 
            { 20, 0, 0, 2, -5 }, 
            { 21, 1, 0, 1, 0 }, 
            { 22, 0, 1, 1, -5 }, 
            { 23, 0, 0, 1, -2 }, 
            { 24, 1, 0, 0, 1 }, 
            { 25, 1, 0, 0, 4 }, 
            { 26, 0, 0, 0, 0 }, 
            { 27, 0, 0, 0, 0 }, 
            { 28, 0, 0, 0, 0 }, 
            { 29, 0, 0, 0, 0 }, 
            { 30, 0, 0, 0, 0 },
        },
        // 降格クラブ2
        {
            { 16, 2, 0, 2, -3 }, 
            { 17, 0, 2, 1, -3 }, 
            { 19, 4, 0, 0, 5 }, 
            { 20, 0, 0, 3, -6 }, 
            { 21, 1, 0, 1, 0 }, 
            { 22, 0, 1, 1, -5 }, 
            { 23, 0, 0, 2, -6 }, 
            { 24, 2, 0, 0, 2 }, 
            { 25, 2, 0, 0, 6 }, 
            { 26, 3, 0, 0, 8 }, 
            { 27, 0, 0, 1, -1 }, 
            { 28, 0, 0, 0, 0 }, 
            { 29, 0, 0, 0, 0 }, 
            { 30, 0, 0, 0, 0 },
        },
        // 降格クラブ3
        {
            { 16, 3, 0, 2, -1 }, 
            { 17, 0, 2, 2, -3 }, 
            { 19, 4, 0, 1, 0 }, 
            { 20, 0, 0, 3, -6 }, 
            { 21, 1, 0, 1, 0 }, 
            { 22, 0, 1, 2, -8 }, 
            { 23, 0, 0, 2, -6 }, 
            { 24, 3, 0, 0, 3 }, 
            { 25, 2, 0, 1, 5 }, 
            { 26, 4, 0, 0, 9 }, 
            { 27, 0, 0, 1, -1 }, 
            { 28, 2, 0, 0, 11 }, 
            { 29, 0, 0, 0, 0 }, 
            { 30, 0, 0, 0, 0 },
        },
        // 降格クラブ4
        {
            { 16, 3, 0, 2, -1 }, 
            { 17, 0, 2, 2, -3 }, 
            { 19, 4, 0, 1, 0 }, 
            { 20, 0, 0, 4, -12 }, 
            { 21, 2, 0, 1, 1 }, 
            { 22, 0, 1, 3, -10 }, 
            { 23, 1, 0, 2, -5 }, 
            { 24, 3, 0, 0, 3 }, 
            { 25, 3, 0, 1, 6 }, 
            { 26, 4, 0, 0, 9 }, 
            { 27, 0, 0, 1, -1 }, 
            { 28, 2, 0, 0, 11 }, 
            { 29, 1, 0, 0, 2 }, 
            { 30, 0, 0, 2, -5 },
        },
        // 降格クラブ5
        {
            { 15, 3, 0, 2, -1 }, 
            { 16, 0, 2, 2, -3 }, 
            { 17, 4, 0, 1, 0 }, 
            { 18, 0, 0, 5, -17 }, 
            { 19, 2, 0, 2, -3 }, 
            { 20, 0, 1, 3, -10 }, 
            { 21, 1, 0, 4, -7 }, 
            { 22, 4, 0, 0, 5 }, 
            { 23, 3, 0, 1, 6 }, 
            { 24, 4, 0, 0, 9 }, 
            { 25, 0, 0, 2, -4 }, 
            { 26, 4, 1, 0, 14 }, 
            { 27, 4, 0, 0, 13 }, 
            { 28, 1, 0, 2, -4 },
        },
    };

    /// <summary>
    /// Setup sets both flags back to true on each call and then clears them per cup type, so a
    /// hidden pager or button does not carry over from an earlier result.
    /// </summary>
    private bool m_isViewPager = true;
    private bool m_isViewChangeButton = true;

    /// <summary>
    /// Filled by SetupTutorial with the NPC whose position in the id list equals the tutorial step
    /// index. It stays null until SetupTutorial has run with a non-empty id list.
    /// </summary>
    private TutorialNpcInfo m_tutorialNextClubData;

    /// <summary>
    /// The three prefab paths are loaded with Resources.Load each time generate creates a panel.
    /// LIST and LAYOUT are child paths under this object that Awake and generate look up with
    /// transform.Find.
    /// </summary>
    private static readonly string USER_PANEL = "Scene/Cup/Prefab/NowRankingUserPanel";
    private static readonly string OTHER_PANEL = "Scene/Cup/Prefab/NowRankingPanel";
    private static readonly string BORDERLINE = "Scene/Cup/Prefab/RankingBorderLine";
    private static readonly string LIST = "RankingList";
    private static readonly string LAYOUT = "RankingList/RankingLayout";

    /// <summary>
    /// Built by generate from the schedule and phase names. It is only read to fill the aggregation
    /// dialog in callbackGetCupRankUsers.
    /// </summary>
    private string m_cupName = string.Empty;

    /// <summary>
    /// Thresholds for m_cupPanelId: the stats button shows only when the id is below 2 for cup and
    /// regulation cups, and below 7 for challenge cups.
    /// </summary>
    private static readonly int NEAR_CUP_MATCH_LIST = 2;
    private static readonly int NEAR_CHALLENGE_MATCH_LIST = 7;

    /// <summary>
    /// The height of the layout as set up in the scene. initScrollPosition uses it as the smallest
    /// height at which scrolling is switched on.
    /// </summary>
    private float m_defaultRectTransY;

    private bool m_isOwnRank;
    /// <summary>
    /// Page numbers start at 1: the left arrow only shows when the page is above 1, and the right
    /// arrow only shows while the page is below m_rankingTotalPage.
    /// </summary>
    private int m_page = 1;
    /// <summary>
    /// The 1-based position of the user's row among all panels, counting any border lines placed
    /// above it. initScrollPosition only uses it in the own-ranking view.
    /// </summary>
    private int m_scrollIndex = 0;

    public void Awake()
    {
        // Reads the layout height once, before any panels are added and before generate resizes
        // the layout in later frames.
        Transform t = transform.Find(CupRankingBase.LAYOUT);
        RectTransform rectTrans = t.GetComponent<RectTransform>();
        m_defaultRectTransY = rectTrans.sizeDelta.y;
    }

    public void Start()
    {
        m_state = STATE.INIT;
    }

    public void Update()
    {
        // Runs every frame, so the TouchDisable child is shown or hidden again each frame
        // according to the current state.
        switch (m_state)
        {
            case STATE.IDLE:
                {
                    touchDisable();
                }
                break;
            case STATE.INIT:
                {
                    touchDisable();
                    // This step runs only once per activation, because the state then moves
                    // straight to MAIN.
                    MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
                    m_state = STATE.MAIN;
                }
                break;
            case STATE.MAIN:
                {
                    touchEnsable();
                }
                break;
            case STATE.NEXT_MATCH_LIST:
                {
                    touchDisable();
                }
                break;
            case STATE.CONNECT:
                {
                    touchDisable();
                }
                break;
        }
    }

    public void OnApplicationQuit()
    {
        // Removes this component when the application quits.
        Destroy(this);
    }

    public void OnEnable()
    {
        // generate uses whatever Setup stored last. If no result has been set yet, it returns
        // early and no panels are built.
        init();
        m_state = STATE.INIT;
    }

    /// <summary>
    /// A public method, not Unity's OnDisable message, so the caller must invoke it to free the
    /// panels. It also resets the state so the next activation starts at INIT.
    /// </summary>
    public void Disable()
    {
        destroy();
        m_state = STATE.INIT;
    }

    /// <summary>
    /// Stores one page of ranking data and decides pager and switch-button visibility. It builds
    /// nothing itself: panels appear through OnEnable or through the page callback, which calls
    /// destroy and generate right after this.
    /// </summary>
    public void Setup(CupResult result, List<CupRanking> ranking, int ranking_total_page, int page, int is_own_rank, int panel_id = 0)
    {
        m_result = result;
        m_ranking = ranking;
        m_rankingTotalPage = ranking_total_page;
        m_page = page;
        // Only the exact value 1 counts as the own-ranking view; 0 and any other value select the
        // top-ranking view.
        m_isOwnRank = (is_own_rank == 1) ? true : false;
        m_cupPanelId = panel_id;

        m_isViewPager = true;
        m_isViewChangeButton = true;

        // generate shows nothing for a missing result.
        if (m_result == null)
        {
            return;
        }

        switch ((CupType)m_result.cup_type.Value)
        {
            case CupType.CUP:
                {
                    CupScheduleData schedule = CupScheduleDataManager.Get((int)m_result.target_schedule_value);
                    CupPhaseData phase = CupPhaseDataManager.Get((int)m_result.target_phase_id);

                    // If either lookup returns null, the pager stays visible. A world_cup_type of
                    // 1 is compared with the in-country final phase number, and any other type
                    // with the continent final phase number.
                    if (schedule != null && phase != null) {
                        if (schedule.world_cup_type == 1) {
                            // 一時的に国大会は表示しないようにする
                            if (phase.phase_number < CupScene.FINAL_PHASE_IN_COUNTRY) {
                                m_isViewPager = false;
                            }
                        }
                        else {
                            // 一時的に大陸大会は表示しないようにする
                            if (phase.phase_number < CupScene.FINAL_PHASE_CONTINENT) {
                                m_isViewPager = false;
                            }
                        }
                    }
                    break;
                }
            case CupType.REGULATION:
                {
                    RegulationCupScheduleData schedule = RegulationCupScheduleDataManager.Get((int)m_result.target_schedule_value);
                    RegulationCupPhaseData phase = RegulationCupPhaseDataManager.Get((int)m_result.target_phase_id);

                    if (schedule != null && phase != null) {
                        if (phase.phase_number < CupScene.FINAL_PHASE_REGULATION) {
                            m_isViewPager = false;
                        }
                    }
                    break;
                }
            // Every type other than CUP and REGULATION, such as challenge, tutorial and beginner
            // cups, shows neither page arrows nor the switch button.
            default:
                {
                    m_isViewPager = false;
                    m_isViewChangeButton = false;
                    break;
                }
        }
    }

    /// <summary>
    /// Builds a local standings table for the tutorial league from the user's phase 1 or phase 2
    /// record and one block of TutorialNpcData. It returns the user's rank, or 0 when the result is
    /// null or the user's row is not in the table.
    /// </summary>
    public int SetupTutorial(CupResult result, int tutorial_status)
    {
        int my_ranking = 0;
        if (result != null) {
            m_result = result;
            // 順位表を作る
            int league = (tutorial_status < CupScene.TUTORIAL_STATUS_CUP_2_1) ? 1 : 2;
            m_ranking = new List<CupRanking>();
            CupRanking my_club = new CupRanking();
            // -1 only marks the row as not yet ranked; the ranking loop below writes the real
            // place.
            my_club.ranking = -1;
            my_club.other_user = GameStateManager.mUserData.mValue.GetConvertOtherUser();
            if (league == 1) {
                my_club.other_result = new OtherResult(-1, (int)result.phase_1_win, (int)result.phase_1_draw, (int)result.phase_1_lose, (int)result.phase_1_goal_diff);
            }
            else {
                my_club.other_result = new OtherResult(-1, (int)result.phase_2_win, (int)result.phase_2_draw, (int)result.phase_2_lose, (int)result.phase_2_goal_diff);
            }

            // On the first step of each league the user's row is left out, so the table holds only
            // NPC clubs.
            if (tutorial_status != CupScene.TUTORIAL_STATUS_CUP_1_1 && tutorial_status != CupScene.TUTORIAL_STATUS_CUP_2_1) {
                m_ranking.Add(my_club);
            }

            // ローカルにチュートリアルnpcがセットアップされていなければセットアップする
            bool isLoadReset = false;
            // If the opponent data is not loaded yet, it is loaded here just to read the id list.
            // Reset is called afterwards only in that case, so a load that was already there is
            // left in place.
            if (TutorialCupOpponentDataManager.IsSetup() == false) {
                TutorialCupOpponentDataManager.Instance.Load(-1);
                isLoadReset = true;
            }
            TutorialCupOpponentData data = TutorialCupOpponentDataManager.Get(league);
            List<int> id_list = data.GetListNpcClubId();
            if (isLoadReset == true && TutorialCupOpponentDataManager.IsExistInstance == true) {
                TutorialCupOpponentDataManager.Instance.Reset();
            }

            // With a null id list no NPC rows are added, and only the user's row, if present, is
            // sorted and ranked.
            if (id_list != null) {
                int index = 0;
                // Maps the tutorial step to a block index from 0 to 4; steps 1_n and 2_n share the
                // same index. A status that matches none of them keeps index 0.
                if (tutorial_status == CupScene.TUTORIAL_STATUS_CUP_1_1 || 
                    tutorial_status == CupScene.TUTORIAL_STATUS_CUP_2_1)
                {
                    index = 0;
                }
                else if (tutorial_status == CupScene.TUTORIAL_STATUS_CUP_1_2 || 
                         tutorial_status == CupScene.TUTORIAL_STATUS_CUP_2_2) {
                    index = 1;
                }
                else if (tutorial_status == CupScene.TUTORIAL_STATUS_CUP_1_3 || 
                         tutorial_status == CupScene.TUTORIAL_STATUS_CUP_2_3) {
                    index = 2;
                }
                else if (tutorial_status == CupScene.TUTORIAL_STATUS_CUP_1_4 || 
                         tutorial_status == CupScene.TUTORIAL_STATUS_CUP_2_4) {
                    index = 3;
                }
                else if (tutorial_status == CupScene.TUTORIAL_STATUS_CUP_1_5 ||
                         tutorial_status == CupScene.TUTORIAL_STATUS_CUP_2_5) {
                    index = 4;
                }
        
                // Picks the block of TutorialNpcData: league 1 uses blocks 0 to 4 and league 2
                // uses blocks 5 to 9. For example, league 2 at step 2_3 gives (2-1)*5+2 = 7. Row j
                // of that block gives the opponent id, win, draw, lose and goal difference, so a
                // row {x, 2, 1, 1, 3} becomes 2 wins, 1 draw, 1 loss and a goal difference of 3,
                // worth 7 points.
                int npc_table_index = (league - 1) * 5 + index;

                // Row j of the chosen block is paired with the j-th club id of the loaded list, so
                // the table rows follow the order of the id list.
                for (int j = 0; j < id_list.Count; j++) {
                    if (j < id_list.Count) {
                        CupRanking club = new CupRanking();
                        club.ranking = -1;
                        TutorialNpcInfo npc_info = new TutorialNpcInfo(id_list[j],
                                                      0,
                                                      TutorialNpcData[npc_table_index, j, 0],
                                                      TutorialNpcData[npc_table_index, j, 1],
                                                      TutorialNpcData[npc_table_index, j, 2],
                                                      TutorialNpcData[npc_table_index, j, 3],
                                                      TutorialNpcData[npc_table_index, j, 4]);
                        if (npc_info != null) {
                            // The row takes its club display data from the NPC club table, with
                            // the nationality replaced by the user's own nationality. Both happen
                            // only when the club is found.
                            NpcClubData npc_data = NpcClubDataManager.Get(id_list[j]);
                            if (npc_data != null) {
                                club.other_user = npc_data.GetConvertOtherUser();
                                club.other_user.nationality_id = GameStateManager.mUserData.mValue.nationality_id.Value;
                            }
                            club.other_result = new OtherResult(
                                                    -1,
                                                    npc_info.win,
                                                    npc_info.draw,
                                                    npc_info.lose,
                                                    npc_info.goal_diff);

                            // The club whose position in the list equals the step index is
                            // recorded as the one GetTutorialNextClubData returns; its ranking is
                            // filled after sorting.
                            if (j == index) {
                                m_tutorialNextClubData = npc_info;
                            }
                        }
                        m_ranking.Add(club);
                    }
                }
            }
            // Sorts by points, highest first: b minus a is negative when a has more points. For
            // example, 7 points against 4 gives 4-7 = -3, so a comes first.
            m_ranking.Sort(
                delegate (CupRanking a, CupRanking b) {
                    return b.other_result.GetPoints() - a.other_result.GetPoints();
                }
            );
            // An adjacent-swap pass that breaks ties on equal points by goal difference, larger
            // first. For example, two clubs on 4 points with differences -1 and 3 are swapped so
            // the club with 3 sits higher.
            for (int j = 0; j < m_ranking.Count - 1; j++) {
                for (int k = m_ranking.Count - 1; k > j; k--) {
                    if (m_ranking[k - 1].other_result.GetPoints() == m_ranking[k].other_result.GetPoints()) {
                        if (m_ranking[k - 1].other_result.score_diff < m_ranking[k].other_result.score_diff) {
                            CupRanking temp = m_ranking[k - 1];
                            m_ranking[k - 1] = m_ranking[k];
                            m_ranking[k] = temp;
                        }
                    }
                }
            }
            int ranking = 1;
            int saveRanking = 0;
            for (int j = 0; j < m_ranking.Count; j++) {
                if (j > 0) {
                    if (m_ranking[j - 1].other_result.GetPoints() != m_ranking[j - 1].other_result.GetPoints() &&
                        m_ranking[j - 1].other_result.score_diff != m_ranking[j - 1].other_result.score_diff) {
                        ranking += saveRanking;
                        saveRanking = 0;
                    }
                    else {
                        ranking++;
                        saveRanking++;
                    }
                }
                // The same rank is written into both the row and its result, so the row panel and
                // the result data show the same value.
                m_ranking[j].ranking = ranking;
                m_ranking[j].other_result.ranking = ranking;
                // The user's row is found by the pair of user id and club name, the same test
                // generate uses. Its rank is returned and also stored into the phase_1 or phase_2
                // ranking of m_result, according to the league.
                if (m_ranking[j].other_user.user_id == GameStateManager.mUserData.mValue.user_id &&
                    m_ranking[j].other_user.club_name == GameStateManager.mUserData.mValue.club_name) {
                    my_ranking = ranking;
                    if (league == 1) {
                        m_result.phase_1_ranking = ranking;
                    }
                    else {
                        m_result.phase_2_ranking = ranking;
                    }
                }
            }

            // The recorded next club gets its rank by matching club names against the sorted
            // table; the loop stops at the first row with that name.
            NpcClubData totur_club_data = NpcClubDataManager.Get(m_tutorialNextClubData.npc_club_id);
            for (int j = 0; j < m_ranking.Count; j++) {
                if (totur_club_data.club_name == m_ranking[j].other_user.club_name) {
                    m_tutorialNextClubData.ranking = m_ranking[j].ranking;
                    break;
                }
            }
        }
        return my_ranking;
    }

    /// <summary>
    /// True only after a successful match-list stats response, and until something changes the
    /// state again.
    /// </summary>
    public bool IsNextMatchList()
    {
        return m_state == STATE.NEXT_MATCH_LIST;
    }

    // 対戦相手ボタンを押した
    public void ClickMatchListButton()
    {
        // 大会タイプ、大会スケジュールIDから、次の対戦相手一覧を取得
        (new Network.MessageGetUserCupStats(callbackGetUserCupStats, m_result.cup_type.Value, m_result.target_schedule_value, m_result.target_phase_id)).Send();
        // CONNECT keeps the touch blocker on until callbackGetUserCupStats sets MAIN or
        // NEXT_MATCH_LIST.
        m_state = STATE.CONNECT;
        Sound.PlayDecideSE();
    }

    // 自分の順位へ移動ボタンを押した
    public void ClickViewChangeButton()
    {
        (new Network.MessageGetCupRankUsers(callbackGetCupRankUsers, m_result.cup_type.Value, m_result.target_schedule_value, m_result.target_phase_id, m_page, !m_isOwnRank)).Send();
        // Requests the current page with the own-ranking flag reversed. The callback then takes
        // the view flag and the page number from the response, not from this request.
        m_state = STATE.CONNECT;
        Sound.PlayDecideSE();
    }

    // 順位表示の左ボタンを押した
    public void ClickArrowLeftButton()
    {
        (new Network.MessageGetCupRankUsers(callbackGetCupRankUsers, m_result.cup_type.Value, m_result.target_schedule_value, m_result.target_phase_id, m_page - 1, false)).Send();
        // Asks for the previous page in the top-ranking view. generate only shows this arrow when
        // the page is above 1.
        m_state = STATE.CONNECT;
        Sound.PlayDecideSE();
    }

    // 順位表示の右ボタンを押した
    public void ClickArrowRightButton()
    {
        (new Network.MessageGetCupRankUsers(callbackGetCupRankUsers, m_result.cup_type.Value, m_result.target_schedule_value, m_result.target_phase_id, m_page + 1, false)).Send();
        // Asks for the next page in the top-ranking view. generate only shows this arrow while the
        // page is below the total page count.
        m_state = STATE.CONNECT;
        Sound.PlayDecideSE();
    }

    /// <summary>
    /// Called from OnEnable to build the page from the data stored by Setup.
    /// </summary>
    private void init()
    {
        generate();
    }

    /// <summary>
    /// Destroys every panel created by generate and drops the array. Unity's Destroy takes effect
    /// at the end of the frame, so the objects still exist as children until then.
    /// </summary>
    private void destroy()
    {
        if (m_panels != null)
        {
            for (int i = 0; i < m_panels.Length; i++)
            {
                if (m_panels[i] != null)
                {
                    Destroy(m_panels[i]);
                    m_panels[i] = null;
                }
            }
            m_panels = null;
        }
    }

    /// <summary>
    /// Builds the whole page: the situation text and the border-line thresholds per cup type, the
    /// title, one panel per row with border lines placed between rows, the page arrows and switch
    /// button, the fixed user panel, and finally the scroll setup. It assumes destroy has already
    /// freed any earlier panels.
    /// </summary>
    private void generate()
    {
        if (m_result == null)
        {
            return;
        }

        Transform listTrans = transform.Find(LIST);
        Transform layoutTrans = transform.Find(LAYOUT);
        string situation = string.Empty;
        // -1 means no line of that kind. Each active line's value is the first rank below the
        // line, so rows at or beyond it get the line placed above them.
        int borderLineUpper = -1;
        int borderLineUpGrade = -1;
        int borderLineDownGrade = -1;
        bool isGradeUpper = false; 

        // The StatsButton, SituationText, ViewChangeButton and PlayerScorePanel children are
        // looked up by path and must exist under this object.
        GameObject statsButtonObj = transform.Find("StatsButton").gameObject;
        switch ((CupType)m_result.cup_type.Value)
        {
            case CupType.CUP:
                // A missing schedule or phase id is looked up as -1. When either lookup returns
                // null, the situation text and border lines are left empty, but the stats button
                // is still set.
                CupScheduleData schedule = CupScheduleDataManager.Get(m_result.target_schedule_value.HasValue ? (int)m_result.target_schedule_value : (int)-1);
                CupPhaseData phase = CupPhaseDataManager.Get(m_result.target_phase_id.HasValue ? (int)m_result.target_phase_id : (int)-1);
                if (schedule != null && phase != null)
                {
                    m_cupName = schedule.name + " " + phase.name;
                    // The format text receives four values in order: the schedule name, the phase
                    // name, the displayed game count for this phase, and the phase's game limit.
                    situation = string.Format(
                        TextDataManager.Change("MSG_CUPRANKING_D_01_NOGRADE"),
                        schedule.name,
                        phase.GetPhaseName(),
                        m_result.GetDispGameCount(phase.phase_number, phase.max_games),
                        phase.max_games
                        );

                    // In-country cups (world_cup_type 1) get a cut-off line before the final
                    // phase. In the final phase they get upgrade and downgrade lines, labelled as
                    // pass lines with S and A, but only when a next cup exists.
                    if (schedule.world_cup_type == 1) {
                        // 国大会
                        if (phase.upper_user_count != 0 && phase.phase_number < CupScene.FINAL_PHASE_IN_COUNTRY) {
                            borderLineUpper = phase.upper_user_count + 1;
                        }
                        else if (phase.upper_user_count != 0 && phase.lower_user_count != 0 && phase.phase_number == CupScene.FINAL_PHASE_IN_COUNTRY) {
                            // 大陸大会が存在するなら表示する
                            CupScheduleData next_schedule = CupScheduleDataManager.GetNextCup(schedule);
                            if (next_schedule != null) {
                                borderLineUpGrade = phase.upper_user_count + 1;
                                borderLineDownGrade = phase.lower_user_count + 1;
                                isGradeUpper = true;
                            }
                        }
                    }
                    else {
                        // 大陸大会
                        if (phase.upper_user_count != 0 && phase.phase_number < CupScene.FINAL_PHASE_CONTINENT) {
                            // The other cups get upgrade and downgrade lines only before their
                            // final phase, and only while the upper count is non-zero.
                            // isGradeUpper stays false, so the lines use the plain grade-up and
                            // grade-down labels.
                            if (phase.upper_user_count != 0) {
                                borderLineUpGrade = phase.upper_user_count + 1;
                            }
                            if (phase.lower_user_count != 0) {
                                borderLineDownGrade = phase.lower_user_count + 1;
                            }
                        }
                    }
                }
                // The stats button shows only for panel ids below NEAR_CUP_MATCH_LIST; regulation
                // cups use the same rule.
                if (m_cupPanelId < NEAR_CUP_MATCH_LIST)
                {
                    statsButtonObj.SetActive(true);
                }
                else
                {
                    statsButtonObj.SetActive(false);
                }
                break;
            case CupType.REGULATION:
                RegulationCupScheduleData rSchedule = RegulationCupScheduleDataManager.Get(m_result.target_schedule_value.HasValue ? (int)m_result.target_schedule_value : (int)-1);
                RegulationCupPhaseData rPhase = RegulationCupPhaseDataManager.Get(m_result.target_phase_id.HasValue ? (int)m_result.target_phase_id : (int)-1);
                if (rSchedule != null && rPhase != null)
                {
                    m_cupName = rSchedule.name + " " + rPhase.name;
                    situation = string.Format(
                        TextDataManager.Change("MSG_CUPRANKING_D_01_NOGRADE"),
                        rSchedule.name,
                        rPhase.GetPhaseName(),
                        m_result.GetDispGameCount(rPhase.phase_number, rPhase.max_games),
                        rPhase.max_games
                        );

                    // Regulation cups only ever get the red cut-off line, and only before their
                    // final phase.
                    if (rPhase.upper_user_count != 0 && rPhase.phase_number < CupScene.FINAL_PHASE_REGULATION)
                    {
                        borderLineUpper = rPhase.upper_user_count + 1;
                    }
                }
                if (m_cupPanelId < NEAR_CUP_MATCH_LIST)
                {
                    statsButtonObj.SetActive(true);
                }
                else
                {
                    statsButtonObj.SetActive(false);
                }
                break;
            case CupType.CHALLENGE:
                // Challenge cups have no phase data: the game count is computed as phase 1, and no
                // border lines are set.
                ChallengeCupScheduleData cSchedule = ChallengeCupScheduleDataManager.Get(m_result.target_schedule_value.HasValue ? (int)m_result.target_schedule_value : (int)-1);
                if (cSchedule != null)
                {
                    situation = string.Format(
                        TextDataManager.Change("MSG_CUPTOP_T_01_CHALLENGECUP"),
                        cSchedule.name,
                        m_result.GetDispGameCount(1, cSchedule.max_games),
                        cSchedule.max_games
                        );
                    m_cupName = cSchedule.name;
                }
                if (m_cupPanelId < NEAR_CHALLENGE_MATCH_LIST)
                {
                    statsButtonObj.SetActive(true);
                }
                else
                {
                    statsButtonObj.SetActive(false);
                }
                break;

            case CupType.TUTORIAL:
                {
                    // The tutorial league comes from the saved tutorial status, as in
                    // SetupTutorial. Only league 1 gets a cut-off line, one rank below
                    // TUTORIAL_BOARDER_LINE, and the stats button is always hidden.
                    int status = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
                    int league = (status < CupScene.TUTORIAL_STATUS_CUP_2_1) ? 1 : 2;
                    string strLeague = string.Format(TextDataManager.Change("MSG_PHASERESULT_T_TUTORIAL"),
                           league);
                    m_cupName = strLeague;
                    situation = string.Format(
                            TextDataManager.Change("MSG_CUPRANKING_D_01_NOGRADE"),
                            TextDataManager.Change("MSG_CUPMENU_T_TITLE"),
                            strLeague,
                            m_result.GetDispGameCount(league, CupScene.TUTORIAL_CUP_PHASE_MAX_GAMES),
                            CupScene.TUTORIAL_CUP_PHASE_MAX_GAMES
                    );
                    if (league == 1) {
                        borderLineUpper = CupScene.TUTORIAL_BOARDER_LINE + 1;
                    }
                    statsButtonObj.SetActive(false);
                    break;
                }
            case CupType.BEGINNER:
                // Beginner cups get a cut-off line whenever the upper count is non-zero, with no
                // final-phase check, and never show the stats button.
                BeginnerCupScheduleData regularSchedule = BeginnerCupScheduleDataManager.Get(m_result.target_schedule_value.HasValue ? (int)m_result.target_schedule_value : (int)-1);
                BeginnerCupPhaseData regularPhase = BeginnerCupPhaseDataManager.Get(m_result.target_phase_id.HasValue ? (int)m_result.target_phase_id : (int)-1);
                if (regularSchedule != null && regularPhase != null)
                {
                    m_cupName = regularSchedule.name + " " + regularPhase.name;
                    situation = string.Format(
                        TextDataManager.Change("MSG_CUPRANKING_D_01_NOGRADE"),
                        regularSchedule.name,
                        regularPhase.GetPhaseName(),
                        m_result.GetDispGameCount(regularPhase.phase_number, regularPhase.max_games),
                        regularPhase.max_games
                        );

                    if (regularPhase.upper_user_count != 0)
                    {
                        borderLineUpper = regularPhase.upper_user_count + 1;
                    }
                }
                statsButtonObj.SetActive(false);

                break;

        }

        if (m_isOwnRank)
        {
            eTitleText.text = TextDataManager.Change("MSG_CUPTOP_D_OWN_RANKING");
        }
        else
        {
            eTitleText.text = TextDataManager.Change("MSG_CUPRANKING_D_02");
        }
        transform.Find("SituationText").GetComponent<Text>().text = situation;

        bool haveMyCupRanking = false;
        int panelCount = 0;
        bool isViewBorderLine = true;
        // A rank group of 1 suppresses the upgrade line only.
        if (m_result.target_rank_group == 1)
        {
            isViewBorderLine = false;
        }
        bool isViewGradeUp = true;
        // The id is looked up in the CUP schedule table whatever the cup type. Rank group 7 with
        // world_cup_type 2, or rank group 8 with world_cup_type 3, suppresses the downgrade line.
        if (m_result.target_schedule_value.HasValue)
        {
            CupScheduleData scheduleNotHasValue = CupScheduleDataManager.Get(m_result.target_schedule_value.HasValue ? (int)m_result.target_schedule_value : (int)-1);
            if (scheduleNotHasValue != null)
            {
                if (scheduleNotHasValue.world_cup_type == 2)
                {
                    if (m_result.target_rank_group == 7)
                    {
                        isViewGradeUp = false;
                    }
                }
                else if (scheduleNotHasValue.world_cup_type == 3)
                {
                    if (m_result.target_rank_group == 8)
                    {
                        isViewGradeUp = false;
                    }
                }
            }
        }
        GameObject viewChangeButtonObj = transform.Find("ViewChangeButton").gameObject;
        if (m_ranking != null)
        {
            // One slot per row plus one for each active line. For example, 10 rows with both a
            // cut-off and an upgrade line give 12 slots. Each line is placed at most once, so
            // panelCount never goes past this size.
            int num_panel = m_ranking.Count + ((borderLineUpper != -1) ? 1 : 0);
            if (borderLineUpGrade != -1)
            {
                num_panel++;
            }
            if (borderLineDownGrade != -1)
            {
                num_panel++;
            }

            m_panels = new GameObject[num_panel];

            bool isViewBorderLineUpper = false;
            bool isViewBorderLineUpGrade = false;
            bool isViewBorderLineDownGrade = false;
            for (int i = 0; i < m_ranking.Count; i++)
            {
                // The cut-off line sits above the first row ranked at or below the threshold, but
                // only if the page's top row is above it. For example, an upper count of 8 gives
                // 9: a page of ranks 6 to 15 gets the line above rank 9, while a page starting at
                // rank 11 gets none.
                if (borderLineUpper != -1 && m_ranking[i].ranking >= borderLineUpper && isViewBorderLineUpper == false)
                {
                    if (m_ranking[0].ranking < borderLineUpper)
                    {
                        isViewBorderLineUpper = true;
                        m_panels[panelCount] = Instantiate(Resources.Load(BORDERLINE)) as GameObject;
                        m_panels[panelCount].transform.SetParent(layoutTrans, false);
                        m_panels[panelCount].transform.Find("Text_Boderline").gameObject.GetComponent<Text>().text
                            = TextDataManager.Change("MSG_CUPRANKING_T_STAGE_CUTOFF");
                        m_panels[panelCount].transform.Find("BoderlineRed").gameObject.SetActive(true);
                        m_panels[panelCount].transform.Find("BoderlineBlue").gameObject.SetActive(false);
                        panelCount++;
                    }
                }

                // The blue upgrade line follows the same rule as the cut-off line, with its own
                // threshold, and is skipped when isViewBorderLine is false.
                if (borderLineUpGrade != -1 && m_ranking[i].ranking >= borderLineUpGrade && isViewBorderLineUpGrade == false && isViewBorderLine == true)
                {
                    if (m_ranking[0].ranking < borderLineUpGrade)
                    {
                        isViewBorderLineUpGrade = true;
                        m_panels[panelCount] = Instantiate(Resources.Load(BORDERLINE)) as GameObject;
                        m_panels[panelCount].transform.SetParent(layoutTrans, false);
                        string strBorderLineUpGrade = string.Empty;
                        if (isGradeUpper)
                        {
                            strBorderLineUpGrade = string.Format(TextDataManager.Change("MSG_CUPRANKING_T_GRADE_PASSAGE_LINE"), "S");
                        }
                        else
                        {
                            strBorderLineUpGrade = TextDataManager.Change("MSG_CUPRANKING_T_GRADEUP");
                        }
                        m_panels[panelCount].transform.Find("Text_Boderline").gameObject.GetComponent<Text>().text
                            = strBorderLineUpGrade;
                        m_panels[panelCount].transform.Find("BoderlineRed").gameObject.SetActive(false);
                        m_panels[panelCount].transform.Find("BoderlineBlue").gameObject.SetActive(true);
                        panelCount++;
                    }
                }

                // The downgrade test uses one rank less than its stored value, which is the lower
                // count itself. For example, a lower count of 20 gives 21, so the line sits above
                // the first row ranked 20 or lower. For pass lines the page's top row must be
                // above 20; otherwise the page's last row must be 20 or lower.
                if (borderLineDownGrade != -1 && m_ranking[i].ranking >= borderLineDownGrade - 1 && isViewBorderLineDownGrade == false && isViewGradeUp == true)
                {
                    if ((isGradeUpper && m_ranking[0].ranking < borderLineDownGrade - 1) ||
                        (isGradeUpper == false && m_ranking[m_ranking.Count - 1].ranking >= borderLineDownGrade - 1))
                    {
                            isViewBorderLineDownGrade = true;
                            m_panels[panelCount] = Instantiate(Resources.Load(BORDERLINE)) as GameObject;
                            m_panels[panelCount].transform.SetParent(layoutTrans, false);
                            string strBorderLineDownGrade = string.Empty;
                            if (isGradeUpper)
                            {
                                strBorderLineDownGrade = string.Format(TextDataManager.Change("MSG_CUPRANKING_T_GRADE_PASSAGE_LINE"), "A");
                            }
                            else
                            {
                                strBorderLineDownGrade = TextDataManager.Change("MSG_CUPRANKING_T_GRADEDOWN");
                            }
                            m_panels[panelCount].transform.Find("Text_Boderline").gameObject.GetComponent<Text>().text
                            = strBorderLineDownGrade;
                            m_panels[panelCount].transform.Find("BoderlineRed").gameObject.SetActive(true);
                            m_panels[panelCount].transform.Find("BoderlineBlue").gameObject.SetActive(false);
                            panelCount++;
                    }
                }

                // The user's row is found by user id and club name. It fills the fixed
                // PlayerScorePanel as well as a highlighted list row. m_scrollIndex counts every
                // panel before and including this row, so border lines above it shift the scroll
                // target.
                if (m_ranking[i].other_user.user_id == GameStateManager.mUserData.mValue.user_id &&
                    m_ranking[i].other_user.club_name == GameStateManager.mUserData.mValue.club_name)
                {
                    GameObject myRankingPanel = transform.Find("PlayerScorePanel/NowRankingUserPanel").gameObject;
                    CupRankingPanel scoreScript = myRankingPanel.transform.GetComponent<CupRankingPanel>();
                    scoreScript.Generate(m_ranking[i]);
                    haveMyCupRanking = true;
                    m_panels[panelCount] = Instantiate(Resources.Load(USER_PANEL)) as GameObject; ;
                    m_scrollIndex = panelCount + 1;
                }
                else
                {
                    m_panels[panelCount] = Instantiate(Resources.Load(OTHER_PANEL)) as GameObject;
                }

                CupRankingPanel script = m_panels[panelCount].transform.GetComponent<CupRankingPanel>();
                script.Generate(m_ranking[i]);
                // Parenting with worldPositionStays false keeps the prefab's local layout values
                // inside the grid.
                m_panels[panelCount].transform.SetParent(layoutTrans, false);
                panelCount++;
            }

            if (0 < m_ranking.Count)
            {
                // The page label runs from the first row's rank to the last row's rank, relying on
                // the list being in display order.
                ePageText01.text = TextDataManager.getRankText(m_ranking[0].ranking, m_ranking[m_ranking.Count - 1].ranking);
            }
            // With the pager allowed, each arrow shows only when a page exists in its direction,
            // for example neither arrow for page 1 of 1.
            if (m_isViewPager)
            {
                if (1 < m_page)
                {
                    ePageArrowL.gameObject.SetActive(true);
                }
                else
                {
                    ePageArrowL.gameObject.SetActive(false);
                }

                if (m_page < m_rankingTotalPage)
                {
                    ePageArrowR.gameObject.SetActive(true);
                }
                else
                {
                    ePageArrowR.gameObject.SetActive(false);
                }
            }
            else
            {
                ePageArrowL.gameObject.SetActive(false);
                ePageArrowR.gameObject.SetActive(false);
            }

            viewChangeButtonObj.SetActive(m_isViewChangeButton);
            // The own-ranking view hides both arrows even when the pager is allowed. The button
            // label always names the other view, the one a click switches to.
            if (m_isViewChangeButton)
            {
                if (m_isOwnRank)
                {
                    ePageArrowL.gameObject.SetActive(false);
                    ePageArrowR.gameObject.SetActive(false);
                    viewChangeButtonObj.GetComponentInChildren<Text>().text = TextDataManager.Change("MSG_CUPTOP_B_TOP_RANKING");
                }
                else
                {
                    viewChangeButtonObj.GetComponentInChildren<Text>().text = TextDataManager.Change("MSG_CUPTOP_B_OWN_RANKING");
                }
            }
        }
        else
        {
            // With no ranking list there is nothing to page through or switch, so the page text is
            // cleared and the arrows and switch button are hidden.
            ePageText01.text = string.Empty;
            ePageArrowL.gameObject.SetActive(false);
            ePageArrowR.gameObject.SetActive(false);
            viewChangeButtonObj.SetActive(false);
        }
        // When the user is not on this page, the fixed panel is filled from the stored phase
        // fields of m_result instead of a ranking row.
        if (haveMyCupRanking == false)
        {
            GameObject myRankingPanel = transform.Find("PlayerScorePanel/NowRankingUserPanel").gameObject;
            CupRankingPanel scoreScript = myRankingPanel.transform.GetComponent<CupRankingPanel>();

            int ranking = -1;
            int status = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
            // After the tutorial statuses, the phase number comes from the cup type's phase table,
            // and challenge cups use phase 1. During the tutorial, the league number 1 or 2 is
            // used as the phase number.
            if (status > CupScene.TUTORIAL_STATUS_CUP_2_5) {
                switch ((CupType)(m_result.cup_type ?? -1)) {
                    case CupType.CUP:
                        ranking = (CupPhaseDataManager.GetPhaseNumber(m_result.target_phase_id.HasValue ? (int)m_result.target_phase_id : -1));
                        break;
                    case CupType.REGULATION:
                        ranking = (RegulationCupPhaseDataManager.GetPhaseNumber(m_result.target_phase_id.HasValue ? (int)m_result.target_phase_id : -1));
                        break;
                    case CupType.BEGINNER:
                        ranking = (BeginnerCupPhaseDataManager.GetPhaseNumber(m_result.target_phase_id.HasValue ? (int)m_result.target_phase_id : -1));
                        break;
                    case CupType.CHALLENGE:
                        ranking = 1;
                        break;
                    default:
                        ranking = -1;
                        break;
                }
            }
            else {
                int league = (status < CupScene.TUTORIAL_STATUS_CUP_2_1) ? 1 : 2;
                ranking = league;
            }

            int win;
            int draw;
            int lose;
            int score_diff;
            int point;
            // Phases 1 to 4 read the matching phase_N ranking, win, draw, lose, goal difference
            // and points. Any other value, including -1, fills every figure with -1.
            switch ((BestRecord.PhaseNum)ranking)
            {
                case BestRecord.PhaseNum.ONE:
                    ranking = (int)m_result.phase_1_ranking;
                    win = (int)m_result.phase_1_win;
                    draw = (int)m_result.phase_1_draw;
                    lose = (int)m_result.phase_1_lose;
                    score_diff = (int)m_result.phase_1_goal_diff;
                    point = (int)m_result.phase_1_point;
                    break;
                case BestRecord.PhaseNum.TWO:
                    ranking = (int)m_result.phase_2_ranking;
                    win = (int)m_result.phase_2_win;
                    draw = (int)m_result.phase_2_draw;
                    lose = (int)m_result.phase_2_lose;
                    score_diff = (int)m_result.phase_2_goal_diff;
                    point = (int)m_result.phase_2_point;
                    break;
                case BestRecord.PhaseNum.THREE:
                    ranking = (int)m_result.phase_3_ranking;
                    win = (int)m_result.phase_3_win;
                    draw = (int)m_result.phase_3_draw;
                    lose = (int)m_result.phase_3_lose;
                    score_diff = (int)m_result.phase_3_goal_diff;
                    point = (int)m_result.phase_3_point;
                    break;
                case BestRecord.PhaseNum.FOUR:
                    ranking = (int)m_result.phase_4_ranking;
                    win = (int)m_result.phase_4_win;
                    draw = (int)m_result.phase_4_draw;
                    lose = (int)m_result.phase_4_lose;
                    score_diff = (int)m_result.phase_4_goal_diff;
                    point = (int)m_result.phase_4_point;
                    break;
                default:
                    ranking = -1;
                    win = -1;
                    draw = -1;
                    lose = -1;
                    score_diff = -1;
                    point = -1;
                    break;
            }
            scoreScript.Generate(GameStateManager.mUserData.mValue, ranking, win, draw, lose, score_diff, point);

            // A stored rank of 0 hides the switch button.
            if (ranking == 0)
            {
                viewChangeButtonObj.SetActive(false);
            }
        }

        if (panelCount > 0)
        {
            // The layout is sized in a coroutine one frame later. With no panels, scrolling is
            // turned off at once and the scrollbar is reset to the top.
            StartCoroutine(initScrollPosition(layoutTrans, listTrans));
        }
        else
        {
            ScrollRect _scroll = listTrans.GetComponent<ScrollRect>();
            if (_scroll != null)
            {
                _scroll.vertical = false;
            }
            if (e_scrollBarObj != null)
            {
                e_scrollBarObj.SetActive(false);
                e_scrollBarObj.GetComponent<Scrollbar>().value = 1.0f;
            }
        }

        // Clearing the stats on every rebuild makes GetCupStats return null until a new match-list
        // response arrives.
        m_cupStats = null;
        FirstInfomationCupRanking();
    }

    /// <summary>
    /// Sizes the layout to fit its children, then either turns scrolling off when everything fits,
    /// or turns it on and scrolls to the user's row in the own-ranking view.
    /// </summary>
    private IEnumerator initScrollPosition(Transform layout, Transform list)
    {
        // Waits one frame so that panels destroyed by destroy, whose removal Unity defers to the
        // end of the frame, no longer count in childCount.
        yield return null;

        GridLayoutGroup _grid = layout.GetComponent<GridLayoutGroup>();
        RectTransform _layout = layout.GetComponent<RectTransform>();
        int childCount = layout.transform.childCount;
        // n cells plus n+1 gaps. For example, 5 children with a cell height of 100 and spacing of
        // 10 give 500 + 60 = 560.
        float _contentsHeight = _grid.cellSize.y * childCount + _grid.spacing.y * (childCount + 1);
        // リストに項目が無いときにスクロールしてしまう可能性を潰す
        ScrollRect _scroll = list.GetComponent<ScrollRect>();
        _layout.sizeDelta = new Vector2(_layout.sizeDelta.x, _contentsHeight);
        // Content shorter than the scene's original height needs no scrolling, so vertical
        // scrolling is turned off and the scrollbar hidden.
        if (_contentsHeight < m_defaultRectTransY)
        {
            // クッションのサイズに合わせる
            _contentsHeight = m_defaultRectTransY;
            // ScrollRect の使用を OFF にする
            if (_scroll != null)
            {
                _scroll.vertical = false;
            }
            // Scroll バーがある場合は非表示にする
            if (e_scrollBarObj != null)
            {
                e_scrollBarObj.SetActive(false);
                _scroll.verticalNormalizedPosition = 1f;
            }
        }
        else
        {
            // ScrollRect の使用を ON にする
            if (_scroll != null)
            {
                _scroll.vertical = true;
            }
            float normalizedPos = 1.0f;
            // Only the own-ranking view scrolls toward the user's row; the top-ranking view always
            // starts at the top (1.0).
            if (m_isOwnRank == true) {
                // 対象のアイテムが見えているならスクロールしない
                RectTransform rectTransList = list.GetComponent<RectTransform>();
                // The target point is the row's bottom edge minus half a cell and one gap. For
                // example, with a cell of 100, spacing of 10 and index 10: 1000 + 110 - 60 = 1050.
                // In a 400-high view over 2000 of content, this is past the top half (200) and
                // before the bottom half (1800), so the position is 1 - (1050-200)/(2000-400) =
                // 0.46875.
                float objPosY = _grid.cellSize.y * m_scrollIndex + _grid.spacing.y * (m_scrollIndex + 1);
                float objOffsetY = (_grid.cellSize.y + _grid.spacing.y * 2) / 2;
                float offsetPos = objPosY - objOffsetY;
                if (offsetPos < rectTransList.sizeDelta.y / 2) { // 項目が表示領域に入っているなら
                    normalizedPos = 1.0f;
                }
                else if (_contentsHeight - rectTransList.sizeDelta.y / 2 < offsetPos) {
                    // Rows within half a view of the bottom pin the list to its end, where 0 is
                    // the bottom and 1 the top in ScrollRect terms.
                    normalizedPos = 0.0f;
                }
                else {
                    // normalizedPosition を計算
                    normalizedPos = 1.0f - Mathf.Clamp((offsetPos - rectTransList.sizeDelta.y / 2) / (_contentsHeight - rectTransList.sizeDelta.y), 0.0f, 1.0f);
                }
            }
            // Scroll バーがある場合は表示にする
            if (e_scrollBarObj != null)
            {
                e_scrollBarObj.SetActive(true);
                // The computed position is applied only when a scrollbar object is set.
                _scroll.verticalNormalizedPosition = normalizedPos;
            }
        }
    }

    /// <summary>
    /// On success it stores the stats and moves to NEXT_MATCH_LIST. On failure it returns to MAIN,
    /// and for CUP_NOT_STATS it also shows a dialog and reports the message as handled. Other
    /// failures, and messages for other APIs, return false.
    /// </summary>
    private bool callbackGetUserCupStats(Core.NetworkMessage message)
    {
        if (message.Api == Common.ApiType.GetUserCupStats)
        {
            if (message.IsSuccess)
            {
                Network.MessageGetUserCupStats tmp = (Network.MessageGetUserCupStats)message;
                m_cupStats = tmp.mCupStats;
                m_state = STATE.NEXT_MATCH_LIST;
                return true;
            }
            else
            {
                m_state = STATE.MAIN;
                if (message.Status == Network.StatusCode.CUP_NOT_STATS)
                {
                    DialogManager.mInstance.CallAppliDialogBase(
                        TextDataManager.Change("MSG_CUPSTATS_T_09"),
                        BaseDialog.ButtonType.Ok,
                        delegate(Dialog dialog, int result)
                        {

                    },
                    true);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Handles page and view-switch responses. It returns the request's success flag, except for
    /// the aggregation status, which returns true.
    /// </summary>
    private bool callbackGetCupRankUsers(Core.NetworkMessage message)
    {
        bool result = message.IsSuccess;
        if (message.Api == Common.ApiType.GetCupRankUsers)
        {
            if (result == true)
            {
                Network.MessageGetCupRankUsers tmp = (Network.MessageGetCupRankUsers)message;
                m_isOwnRank = (tmp.mIsOwnRank == 1) ? true : false;
                m_page = tmp.mPage;
                // The new result's phase id is replaced with the current one before Setup reads
                // it, so border lines and the pager stay tied to the phase being viewed.
                tmp.mCupResult.target_phase_id = m_result.target_phase_id;
                // Setup must run before destroy and generate, because generate reads the page,
                // flags and result that Setup has just stored.
                Setup(tmp.mCupResult, tmp.mCupRankings, tmp.mRankingTotalPage, tmp.mPage, tmp.mIsOwnRank, m_cupPanelId);
                destroy();
                generate();
            }
            else if (message.Status == Network.StatusCode.RANKING_AGGREGATING)
            {
                // While rankings are being totalled, a dialog names the cup, and its OK button
                // reloads the cup scene. The state stays CONNECT, so the list remains blocked
                // until then.
                DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change("MSG_CUPMENU_D_21"), m_cupName),
                    BaseDialog.ButtonType.Ok,
                    delegate(Dialog dialog, int select)
                    {
                        // 大会集計中
                        SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CUP, true);
                    },
                    true);
                return true;
            }
            // Reached after success and after other failures, giving touches back to the list.
            m_state = STATE.MAIN;
        }
        return result;
    }

    /// <summary>
    /// Shows the full-screen TouchDisable child, which Update switches on or off every frame
    /// according to the state.
    /// </summary>
    private void touchDisable()
    {
        transform.Find("TouchDisable").gameObject.SetActive(true);
    }

    private void touchEnsable()
    {
        transform.Find("TouchDisable").gameObject.SetActive(false);
    }

    /// <summary>
    /// Null until a match-list stats response succeeds, and cleared again by every rebuild.
    /// </summary>
    public List<CupStats> GetCupStats()
    {
        return m_cupStats;
    }

    /// <summary>
    /// Null until SetupTutorial has run with a non-empty id list; its ranking is the club's place
    /// in the tutorial table.
    /// </summary>
    public TutorialNpcInfo GetTutorialNextClubData()
    {
        return m_tutorialNextClubData;
    }

    /// <summary>
    /// Shows an advice dialog after each rebuild while first flag 7 is unset and the tutorial
    /// status lies after step 1_1, up to and including 1_2.
    /// </summary>
    private void FirstInfomationCupRanking() {
        int status = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
        // 初回かどうか確認する
        if (SaveDataManager.Data.m_TutorialEventData.GetFirstFlag(TutorialData.Define.FirstFlagLabel[7]) == false &&
                    status > CupScene.TUTORIAL_STATUS_CUP_1_1 &&
                    status <= CupScene.TUTORIAL_STATUS_CUP_1_2) {
            // When the dialog is closed and a tutorial manager exists, the header coin and chat
            // buttons and the gauge are turned off and the back-button cursor is set.
            // OnClickBackButtonInTutorial reverses these three settings.
            DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY77020"),
                delegate (Dialog dialog, int result) {
                    TutorialManager tutorialManager = TutorialManager.GetInstance();
                    if (tutorialManager != null) {
                        MenuCommon.Instance.SetHeaderCoinChatButtonEnable(false, false);
                        MenuCommon.Instance.SetHeaderGaugeEnable(false);
                        MenuCommon.Instance.SetBackButtonTapCursorNoMask(true);
                    }
                },
                false);
        }
    }

    /// <summary>
    /// Restores the header buttons, the back-button cursor and the gauge that the advice dialog's
    /// callback changed, then ends the tutorial button step.
    /// </summary>
    public void OnClickBackButtonInTutorial() {
        MenuCommon.Instance.SetHeaderCoinChatButtonEnable(true, false);
        MenuCommon.Instance.SetBackButtonTapCursorNoMask(false);
        MenuCommon.Instance.SetHeaderGaugeEnable(true);
        TutorialManager.GetInstance().EndButton();
    }

}
