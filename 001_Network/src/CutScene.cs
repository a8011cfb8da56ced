/*
 * Plays one cut scene of a match chance and moves the match from one scene to the next. On Awake
 * it finds the FinishPattern for the current cut scene index, or falls back to debug dummies when
 * no TheGame object exists. It then copies that pattern's players into role fields, turns the
 * stadium and mirrors paths and triggers for the attacking side. Positioning and SelectMobPlayer
 * place the role players and fill empty roles from the team rosters. The coroutines hide every
 * player before switching scenes through the static mScene and sceneChange, so any instance can
 * delete the scene that is currently loaded. The same component also keeps the per-side parameter
 * boards, the success-rate gauge and the font pre-caching that the scene scripts call while they
 * play.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CutScene : MonoBehaviour
{
    private static int MATCH_TIME;

    /// <summary>
    /// Set in Awake from GetReverseFlag. When true, Awake mirrors path nodes and the Triggers and
    /// Starting Positions objects, and SelectMobPlayer uses the rev fields of each selection in
    /// place of the normal role and order.
    /// </summary>
    [HideInInspector]
    public bool reverseFlag = false;
    public GameObject SceneCamera;
    public GameObject GUICamera;
	public ScreenFadeInOut blackScreen;

    /// <summary>
    /// The pattern that drives the scene. Awake fills it from MatchData or from the DebugResult
    /// object, and returns early when it is still null, so the reverse, menu and flag setup after
    /// that check only runs when a pattern was found.
    /// </summary>
    public FinishPattern theResult;
    /// <summary>
    /// The attacking side of this chance. Comparing it with playerTeam decides which success-rate
    /// gauge is used, which roster SelectDefender draws from, which score AddScore raises and which
    /// goal list GetScoredPlayer reads.
    /// </summary>
    public Team team;
    [HideInInspector]
    public Player player;

    public int Minute;

    /// <summary>
    /// Becomes true in Awake when no TheGame is in the scene. Dummy objects then supply every role,
    /// SelectMobPlayer does nothing and ResetReverseFlag is not called.
    /// </summary>
    public bool isDebug = false;

    [HideInInspector]
    public Team playerTeam;
    [HideInInspector]
    public Team opposingTeam;

    public GameObject theBall;
    public Transform startPosBall;

    public GameObject initiator;
    public Transform startPosInitiator;
    public GameObject initiatorOpponent;
    public Transform startPosInitiatorOpponent;

    public GameObject lastPasser;
    public Transform startPosLastPasser;
    public GameObject lastPasserOpponent;
    public Transform startPosLastPasserOpponent;

    public GameObject shooter;
    public GameObject shooter_PK;
	public GameObject secondFreeKicker;
	public Transform startPosSecondFreeKicker;
	public bool secondFreeKickersShot;
    public Transform startPosShooter;
    public GameObject shooterOpponent;
    public Transform startPosShooterOpponent;

    public GameObject theKeeper;
    public Transform startPosKeeper;

    public GameObject otherAttackerA;
    public Transform startPosAttackerA;
    public GameObject otherAttackerB;
    public Transform startPosAttackerB;
    public GameObject otherAttackerC;
    public Transform startPosAttackerC;
    public GameObject otherAttackerD;
    public Transform startPosAttackerD;
    public GameObject otherDefenderA;
    public Transform startPosDefenderA;
    public GameObject otherDefenderB;
    public Transform startPosDefenderB;
    public GameObject otherDefenderC;
    public Transform startPosDefenderC;
    public GameObject otherDefenderD;
    public Transform startPosDefenderD;

    [HideInInspector]
    public string[] commentaryTexts = new string[13];
    [HideInInspector]
    public string[] paramTypeLabels = new string[10];

    [HideInInspector]
    public List<GameObject> existingAttackers = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> existingDefenders = new List<GameObject>();

    public FinishPattern.Result levelOfSuccess;
    public FinishPattern.ShotType shotType;

    public Progress progress;

	public Text commentary;
    public Text commentaryCache;
    public Text whenItHappend;
    public Text playerTeamName;
    public Text opposingTeamName;
    public Text score;
    public Text e_OpposingPlayerNamesCache;
    public Text e_OpposingParameterTypesCache;
    public Text e_OpposingParametersCache;
    public Text e_PlayerNamesCache;
    public Text e_PlayerParameterTypesCache;
    public Text e_PlayerParametersCache;
    public SuccessRateController e_PlayerSuccessRate;
    public SuccessRateController e_OpponentSuccessRate;
    public bool canNotSkip = true;

    public GameObject officialMatchLabel;
    public GameObject representationMatchLabel;
    public Text leagueNameLabel;

    public TheGame gameMaster;

	public RawImage playerTeamEmblem;
	public RawImage opposingTeamEmblem;

    /// <summary>
    /// Set up per scene in the Inspector. SelectMobPlayer works through it only when it holds more
    /// than one entry.
    /// </summary>
    public List<OutherPlayerSelection> eOutherPlayerSelection = new List<OutherPlayerSelection>();

    /// <summary>
    /// Passed to the FinishPattern mob lookups so that the stored mob selection for a normal scene,
    /// a free kick, a goal or the result screen is read and written apart.
    /// </summary>
    public enum CutSceneType
    {
        Normal = 0,
        FK,
        Goal,
        Result,
    }

    /// <summary>
    /// Layer names that Positioning gives each role's player. HideAllPlayers puts every player back
    /// on DEFAULT_FIELD_PLAYER_LAYER, so a role's layer only lasts until the next scene change.
    /// </summary>
    private readonly string GOAL_KEEPER_LAYER = "Goal Keeper";
    private readonly string INITIATOR_PLAYER_LAYER = "(Cut Scene) Initiator";
    private readonly string INITIATOR_OPPONENT_PLAYER_LAYER = "(Cut Scene) Initiator Opponent";
    private readonly string LAST_PASSER_PLAYER_LAYER = "(Cut Scene) Last Passer";
    private readonly string LAST_PASSER_OPPONENT_PLAYER_LAYER = "(Cut Scene) Last Passer Opponent";
    private readonly string SHOOTER_PLAYER_LAYER = "(Cut Scene) Shooter";
    private readonly string SHOOTER_OPPONENT_PLAYER_LAYER = "(Cut Scene) Shooter Opponent";
    private readonly string ATTACKER_A_PLAYER_LAYER = "(Cut Scene) Attacker A";
    private readonly string DEFENDER_A_PLAYER_LAYER = "(Cut Scene) Defender A";
    private readonly string ATTACKER_B_PLAYER_LAYER = "(Cut Scene) Attacker B";
    private readonly string DEFENDER_B_PLAYER_LAYER = "(Cut Scene) Defender B";
    private readonly string ATTACKER_C_PLAYER_LAYER = "(Cut Scene) Attacker C";
    private readonly string DEFENDER_C_PLAYER_LAYER = "(Cut Scene) Defender C";
    private readonly string ATTACKER_D_PLAYER_LAYER = "(Cut Scene) Attacker D";
    private readonly string DEFENDER_D_PLAYER_LAYER = "(Cut Scene) Defender D";

    /// <summary>
    /// Boards shown for each side, oldest first. AddParamBoard keeps each list at
    /// eParamBoardValidCount entries or fewer and stacks a new board under the newest one.
    /// </summary>
    private List<ShowingParameter> mPlayerParamBoards = new List<ShowingParameter>();
    private List<ShowingParameter> mOpponentParamBoards = new List<ShowingParameter>();
    /// <summary>
    /// The scene last switched to or loaded. Every transition deletes this scene before it replaces
    /// it, so it is static to let any instance, or the static helpers, clear what is on screen.
    /// </summary>
    public static SceneChanger.SceneName mScene { get; private set; }
    /// <summary>
    /// Written by sceneChange, false for scene enum values 45 to 81 and true for any other, and set
    /// false by LoadScene.
    /// </summary>
    public static bool mChangeOutOfGame { get; private set; }

    public bool is2ndHalf = false;

    /// <summary>
    /// True only after RunningAfterGoal. Every other transition here sets it back to false.
    /// </summary>
    public static bool isGoalScene = false;
    /// <summary>
    /// SetStadium sets this false for stadium IDs 1 and 12 and true for any other ID.
    /// </summary>
    public static bool isBigStadium;
    public bool isHomeGame = false;
    public bool isResultScene = false;
    //メンバ選抜、メンバ表示を行う表示タイプの列挙
    [System.Serializable]
    public struct OutherPlayerSelection
    {
        public FinishPattern.PlayerRole playerRole;
        public Team.Roles positionRole;
        public Team.Roles revPositionRole;
        public int order;
        public int revOrder;
        public bool isOffenceTeam;
    }



    public Image eTimeGageImage;
    [SerializeField]
    private int eParamBoardValidCount = 1;
    //パラメーターアップ反映フラグ
    [SerializeField]
    private bool[] m_isUpdateAttackParam = new bool[14];

    [SerializeField]
    private bool[] m_isUpdateAttackSkill = new bool[14];

    [SerializeField]
    private bool[] m_isUpdateDifenseParam = new bool[14];

    /// <summary>
    /// EndGame compares the user's tutorial status with this value to choose between the match
    /// scene and the download wait.
    /// </summary>
    private static readonly int STATUS_SIGNUP = 11;
    public static int DISP_TEAM_NAME_LENGTH = 3; //返還対象の文字数


    private static readonly string DEFAULT_FIELD_PLAYER_LAYER = "Field Player";

    public static readonly float PARAM_BOARD_ACTIVE_TIME = 1.4f;
    public static readonly float PARAM_BOARD_MOVE_SPEED = 20f;
    /// <summary>
    /// ClearParamBoardsAtCameraChange removes only boards whose ElapsedTime is above this many
    /// seconds.
    /// </summary>
    private static readonly float PARAM_BOARD_ELAPSED_TIME_THRESHOLD = 0.6f;

    /// <summary>
    /// Running total of the gauge. UpdateSuccessRate adds each step's value once and shows the new
    /// sum.
    /// </summary>
    private int m_nowSuccessRate = 0;

    public int m_CutSceneID;

    /// <summary>
    /// Held so DestroyBallEffect can remove the effect before a goal or a change to the next scene.
    /// </summary>
    private GameObject m_ballEffect = null;

    /// <summary>
    /// Cleans every Player first so animators, tweens and emitters left from the previous scene do
    /// not play during this one. It then chooses between the match path and the debug path.
    /// </summary>
    void Awake()
    {
        Player[] players = FindObjectsOfType(typeof(Player)) as Player[];

        foreach (Player player in players)
        {
            CleanAvatarComponent(player);
        }

        canNotSkip = true;
        progress = Progress.Level1;

        gameMaster = FindObjectOfType(typeof(TheGame)) as TheGame;

        // No TheGame means the scene was started by itself, so dummy objects in the scene stand in
        // for the match data.
        if (!gameMaster)
        {
            isDebug = true;
            UseDummy();

            if( e_PlayerSuccessRate != null && e_OpponentSuccessRate != null ){
                if( team == playerTeam)
                {
                    e_PlayerSuccessRate.Activate();
                }
                else
                {
                    e_OpponentSuccessRate.Activate();
                }
            }
        }
        else
        {
            isDebug = false;

            // A penalty shootout only sets the teams. theResult is not assigned here, so it keeps
            // whatever the Inspector held.
            if (MatchData.mIsPenalty)
            {
                team = gameMaster.playerTeam;
                playerTeam = gameMaster.playerTeam;
            }
            else
            {
                // Index 6, and index 5 in the second half, both use the fifth second-half chance
                // and only copy the teams. GetTheResult is skipped, so the labels, shot data and
                // role players are not copied from the pattern on these paths.
                if (gameMaster.CutSceneIndex == 6)
                {
                    theResult = MatchData.SecondHalfChances[4];
                    team = theResult.playerTeam;
                    playerTeam = theResult.playerTeam;
                    opposingTeam = theResult.opposingTeam;
                }
                else if(gameMaster.is2ndHalf && gameMaster.CutSceneIndex == 5)
                {
                    theResult = MatchData.SecondHalfChances[4];
                    team = theResult.playerTeam;
                    playerTeam = theResult.playerTeam;
                    opposingTeam = theResult.opposingTeam;
                }
                else
                {
                    GetTheResult(gameMaster.CutSceneIndex);
                }
            }

            // デバッグシーンからの再生ではない場合はダミーはここで破棄
            if (!isDebug)
            {
                DestroyDummies();
            }

            if (e_PlayerSuccessRate != null && e_OpponentSuccessRate != null)
            {
                if (team == playerTeam)
                {
                    e_PlayerSuccessRate.Activate();
                }
                else
                {
                    e_OpponentSuccessRate.Activate();
                }
            }

            SetStadium();

            PlaneShadow.changeLight();
            PlaneShadow.setReceiver("Field 1");
            PlaneShadow.setBallCaster("Ball");
        }

        // Runs on both paths and before the null check, so the label array is ready even when
        // Awake returns early.
        GetParameterName();

        if (theResult == null)
        {
            return;
        }

        if (gameMaster != null)
        {
			if(playerTeamEmblem != null){
				GameCommonManager.SetEmblemItemImage(playerTeamEmblem.gameObject, gameMaster.playerTeam.mEmblermID);
			}
			if(opposingTeamEmblem != null){
				GameCommonManager.SetEmblemItemImage(opposingTeamEmblem.gameObject, gameMaster.opposingTeam.mEmblermID);
			}
        }

        if (isDebug == false)
        {
            // Only the match path resets the pattern's flag. GetReverseFlag is virtual, so a
            // subclass can answer with its own rule.
            theResult.ResetReverseFlag();
        }
        reverseFlag = GetReverseFlag();

        // 後半ゴール・フリーキックシーン以外について
        if (gameMaster != null && gameMaster.is2ndHalf == true && gameMaster.CutSceneIndex == 5)
        {
            // 何もしない
        }
        else if (reverseFlag)
        {
            // Mirrors every path node across the z axis in place. For example, a node at (3, 0,
            // 12) becomes (3, 0, -12), so a tween that ran toward one goal now runs toward the
            // other.
            iTweenPath[] itweenPath = FindObjectsOfType(typeof(iTweenPath)) as iTweenPath[];
            foreach (iTweenPath pather in itweenPath)
            {
                int j = 0;
                int count = pather.nodeCount;
                Vector3 node = Vector3.zero;

                while (j < count)
                {
                    node = pather.nodes[j];
                    node.z = -node.z;
                    pather.nodes[j] = node;
                    ++j;
                }
            }

            // 少なくともTweenとTriggersとStarting Positionsは上下反転と180度Y回転を行う

            GameObject triggers = GameObject.Find("Triggers");
            if (triggers != null)
            {
                // Euler (0, 180, 180) maps (x, y, z) to (x, -y, -z), and the y scale of -1 cancels
                // the y flip. A child at local (2, 1, 5) therefore ends up at (2, 1, -5), which is
                // the same z mirror the path nodes get.
                triggers.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 180));
                triggers.transform.localScale = new Vector3(1, -1, 1);
            }

            GameObject startingPosition = GameObject.Find("Starting Positions");
            if (startingPosition != null)
            {
                startingPosition.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 180));
                startingPosition.transform.localScale = new Vector3(1, -1, 1);
            }
        }

        if (isDebug == false && MenuCommon.IsInstance)
        {
            // Hides the shared menu during match play. The debug path leaves it alone.
            MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.HIDE);
        }

        // Clears the per-step flags so each step of this scene can add to the success-rate gauge
        // again.
        for (int i = 0; i < 14; ++i)
        {
            m_isUpdateAttackParam[i] = false;
            m_isUpdateAttackSkill[i] = false;
            m_isUpdateDifenseParam[i] = false;
        }
    }

    /// <summary>
    /// Takes the chance at index from the first-half or second-half list, as gameMaster says, then
    /// fills the score, team and league labels, copies the shot data and the role players, and ends
    /// by showing the minute. Which players it copies depends on the foul components on this object
    /// and on the pattern ID.
    /// </summary>
    public void GetTheResult(int index)
    {
        is2ndHalf = gameMaster.is2ndHalf;

        if (!is2ndHalf)
        {
            theResult = MatchData.FirstHalfChances[index];
        }

        else
        {
            theResult = MatchData.SecondHalfChances[index];
        }

        if (score)
        {
            // Shows the running goal counters, which RunningAfterGoal raises as each goal scene
            // plays.
            score.text = System.String.Format(TextDataManager.Change("MSG_MATCH_NOW_T_SCORE_01"), MatchData.mPlayerTeamCountGoal, MatchData.mOpponentCountGoal);
        }

        team = theResult.team;

        playerTeam = theResult.playerTeam;
        if (playerTeamName != null)
        {
            playerTeamName.text = System.String.Format(TextDataManager.Change("MSG_MATCH_NOW_T_PARAMETER_09"), playerTeam.m_ShortTeamName);
        }
        opposingTeam = theResult.opposingTeam;
        if (opposingTeamName != null)
        {
            opposingTeamName.text = System.String.Format(TextDataManager.Change("MSG_MATCH_NOW_T_PARAMETER_10"), opposingTeam.m_ShortTeamName);
        }

        levelOfSuccess = theResult.LevelOfSuccess;
        if (leagueNameLabel != null)
        {
            leagueNameLabel.text = gameMaster.mLeagueName;
        }

        shotType = theResult.whichTypeOfShot;

        if (DebugMenu.IsDebugEnable(DebugMenu.ParamName.UseShadowParam))
        {
            // Reads the Light under this object's parent, so in this debug mode the cut scene must
            // sit under a parent that has one.
            Light sunLight = transform.parent.gameObject.GetComponentInChildren<Light>();
            sunLight.shadows = LightShadows.Hard;
            sunLight.shadowStrength = DebugMenu.shadow_strength;
            sunLight.shadowNormalBias = DebugMenu.shadow_normal_bias;
            sunLight.shadowBias = DebugMenu.shadow_bias;
            QualitySettings.shadowDistance = DebugMenu.shadow_distance;
        }


        // ファールフリーキック
        if (GetComponent<FoulNearPenaltyArea>() != null ||
           GetComponent<Foul>() != null)
        {
            initiator = theResult.initiatorInFoulScene;
            initiatorOpponent = theResult.initiatorOpponentInFoulScene;
            lastPasser = theResult.lastPasserInFoulScene;
            lastPasserOpponent = theResult.lastPasserOpponentInFoulScene;
            shooter = theResult.shooterInFoulScene;
            shooterOpponent = theResult.shooterOpponentInFoulScene;

            otherDefenderA = theResult.mOtherOpponentA;
        }

        else if (GetComponent<CS_LtoR_FarSideVolley>() != null &&
            levelOfSuccess == FinishPattern.Result.Fouled)
        {
            initiator = theResult.initiatorInFoulScene;
            initiatorOpponent = theResult.initiatorOpponentInFoulScene;
            lastPasser = theResult.lastPasserInFoulScene;
            lastPasserOpponent = theResult.lastPasserOpponentInFoulScene;
            shooter = theResult.shooterInFoulScene;
            shooterOpponent = theResult.shooterOpponentInFoulScene;
            otherAttackerA = theResult.mOtherAttackerAInFoulScene;
            otherDefenderA = theResult.mOtherOpponentAInFoulScene;
        }

        // 通常
        else
        {
            initiator = theResult.initiator;
            initiatorOpponent = theResult.initiatorOpponent;
            lastPasser = theResult.lastPasser;
            lastPasserOpponent = theResult.lastPasserOpponent;
            shooter = theResult.shooter;
            shooterOpponent = theResult.shooterOpponent;
            otherAttackerA = theResult.mOtherAttackerA;
            otherDefenderA = theResult.mOtherOpponentA;
            otherAttackerB = theResult.mOtherAttackerB;
            otherDefenderB = theResult.mOtherOpponentB;
            otherAttackerC = theResult.mOtherAttackerC;
            otherDefenderC = theResult.mOtherOpponentC;
        }

        // PK戦の場合
        if (theResult.shooter_PK != null)
        {
            shooter = theResult.shooter_PK;
        }

        // PK奪取の場合
        if (theResult.FinishPatternID == 11 ||
            theResult.FinishPatternID == 12)
        {
            if (theResult.LevelOfSuccess == FinishPattern.Result.Fouled)
            {
                shooter = theResult.previousShooter;
                shooter_PK = theResult.shooter_PK;
            }
        }

        // インダイレクトの場合
        if (theResult.FinishPatternID == 102)
        {
            secondFreeKickersShot = theResult.secondKickersShot;
            if (secondFreeKickersShot == true)
            {
                secondFreeKicker = theResult.secondFreeKicker;
            }
        }

        theKeeper = theResult.TheGoalKeeper;

        ShowWhenItHappend();
    }

    /// <summary>
    /// Fills the minute label and the time gauge. The gauge fill is the minute over 90, so minute
    /// 45 gives 0.5 and minute 18 gives 0.2.
    /// </summary>
    public void ShowWhenItHappend()
    {
        // 発生時間時間
        if (whenItHappend)
        {
            whenItHappend.text = System.String.Format(TextDataManager.Change("MSG_MATCH_NOW_T_TIME_03"), theResult.whenItHappend.ToString());
        }

        if (eTimeGageImage != null)
        {
            eTimeGageImage.fillAmount = theResult.whenItHappend / 90.0f;
        }
    }

    /// <summary>
    /// Turns the role's roster slots into an ordered list of field-player indexes and returns the
    /// first player not yet in existingAttackers, recording that player. An order of 0 first
    /// shuffles the list by sorting on random GUIDs. When every slot is taken, it calls itself with
    /// role 99 and a random order.
    /// </summary>
    public GameObject SelectAttacker(int role_ID, int order)
    {
        int[] indexes = FinishPatternUtil.ConvertRoleIndexesFromOrder(team.mRoleIndex[role_ID], order);

        // ランダム位置決め指定（基本的に起用選別のみ使用）
        if (order == 0 )
        {
            indexes = indexes.ToList().OrderBy(i => System.Guid.NewGuid()).ToArray();
        }

        foreach (int index in indexes)
        {
            if (!existingAttackers.Contains(team.mFieldPlayers[index]))
            {
                existingAttackers.Add(team.mFieldPlayers[index]);
                return team.mFieldPlayers[index];
            }
        }

        return SelectAttacker(99, 0); // reach here if there's no valid slot in this team roster
    }

    public GameObject SelectDefender(int role_ID, int order)
    {
        // This local shadows the field. The defenders always come from whichever team is not the
        // attacking team.
        Team team;
        if (this.team == playerTeam)
        {
            team = opposingTeam;
        }
        else
        {
            team = playerTeam;
        }

        int[] indexes = FinishPatternUtil.ConvertRoleIndexesFromOrder(team.mRoleIndex[role_ID], order);

        // ランダム位置決め指定（基本的に起用選別のみ使用）
        if (order == 0)
        {
            indexes = indexes.ToList().OrderBy(i => System.Guid.NewGuid()).ToArray();
        }

        foreach (int index in indexes)
        {
            if (!existingDefenders.Contains(team.mFieldPlayers[index]))
            {
                existingDefenders.Add(team.mFieldPlayers[index]);
                return team.mFieldPlayers[index];
            }
        }

        return SelectDefender(99, 0); // reach here if there's no valid slot in this team roster
    }

    /// <summary>
    /// Hides everyone, counts the goal and then picks the celebration scene. AddScore must run
    /// before SetScoredShooterAndSwapRole, because GetScoredPlayer reads the goal list at the new
    /// count minus one. For example, a first goal raises the count from 0 to 1 and reads entry 0.
    /// </summary>
    public IEnumerator RunningAfterGoal()
    {
        yield return StartCoroutine(HideAllPlayers());

        DestroyBallEffect();
        theResult.reverseFlag = false;
        isGoalScene = true;
        AddScore();

        // PK戦の場合
        if (shooter_PK != null)
        {
            shooter = shooter_PK;
        }

        // インダイレクト戦の場合
        if (secondFreeKickersShot == true)
        {
            shooter = secondFreeKicker;
        }

        // ゴールを決めたのが指定シーンでのshooterではない場合、shooter情報を上書き
        SetScoredShooterAndSwapRole();

        SceneChanger.SceneName performanceSceneName = getGoalPerformanceSceneName();

        // The same three steps as every transition here: delete the current scene, deactivate it,
        // then record and switch to the new one.
        SceneChanger.Instance.DeleteScene(mScene);
        SceneChanger.Instance.SceneSetActive(mScene, false);
        mScene = performanceSceneName;
        sceneChange(mScene);
        yield return true;
    }

    /// <summary>
    /// Returns the celebration scene for a goal, using the scores after AddScore has counted it. In
    /// a replay it reuses the name stored on the pattern, so the random pick comes out the same.
    /// Otherwise it works out a name and stores it on the pattern for that later replay.
    /// </summary>
    private SceneChanger.SceneName getGoalPerformanceSceneName()
    {
        SceneChanger.SceneName sceneName = SceneChanger.SceneName.PERFORMANCE_HEAD_SLIDING;

        // スコア比較
        int myTeamScore = 0;
        int enemyTeamScore = 0;
        // Scores are seen from the scoring side. When the opposing team scores, its count becomes
        // myTeamScore.
        if (team == playerTeam)
        {
            myTeamScore = MatchData.mPlayerTeamCountGoal;
            enemyTeamScore = MatchData.mOpponentCountGoal;
        }
        else
        {
            enemyTeamScore = MatchData.mPlayerTeamCountGoal;
            myTeamScore = MatchData.mOpponentCountGoal;
        }

        // リプレイの場合はゴールパフォーマンスからSceneNameを取得（ランダムでの間違いが無いように）
        if (gameMaster.replay == true && theResult != null)
        {
            sceneName = theResult.m_GoalPerformanceSceneName;
        }

        // SceneNameが無い場合はここで生成
        if (gameMaster.replay == false || sceneName == SceneChanger.SceneName.INVALID)
        {
            // 逆転
            if (gameMaster.is2ndHalf == true && gameMaster.CutSceneIndex == 4 && myTeamScore - 1 == enemyTeamScore)
            {
                sceneName = SceneChanger.SceneName.PERFORMANCE_OVERLAP;
            }
            // 追加点
            else if (myTeamScore < enemyTeamScore)
            {
                sceneName = SceneChanger.SceneName.PERFORMANCE_COLLECTBALL;
            }
            // 決勝点
            else if (theResult.FinishPatternID == 24 ||
                     theResult.FinishPatternID == 23 ||
                     theResult.FinishPatternID == 26 ||
                     theResult.FinishPatternID == 25 ||
                     theResult.FinishPatternID == 101 ||
                     theResult.FinishPatternID == 102 ||
                     (theResult.FinishPatternID == 27 && theResult.result_IndirectFK == FinishPattern.Result.Goaled) ||
                     (theResult.FinishPatternID == 28 && theResult.result_IndirectFK == FinishPattern.Result.Goaled) ||
                    (theResult.FinishPatternID == 11 && theResult.result_PK == FinishPattern.Result.Goaled) ||
                    (theResult.FinishPatternID == 12 && theResult.result_PK == FinishPattern.Result.Goaled))
            {
                sceneName = SceneChanger.SceneName.PERFORMANCE_VICTORY_POSE;
            }
            // 得点
            else if (Random.Range(0, 100) % 2 == 1)
            {
                sceneName = SceneChanger.SceneName.PERFORMANCE_KNEE_SLIDING;
            }
            else
            {
                sceneName = SceneChanger.SceneName.PERFORMANCE_HEAD_SLIDING;
            }

            // 生成したSceneNameを記録する
            if (theResult != null)
            {
                theResult.m_GoalPerformanceSceneName = sceneName;
            }
        }

        return sceneName;
    }

    /// <summary>
    /// Leaves the cut scene for the penalty kick scene and clears the pattern's reverse flag so
    /// that scene is not mirrored.
    /// </summary>
    public IEnumerator StartPK()
    {
        yield return StartCoroutine(HideAllPlayers());

        theResult.reverseFlag = false;
        isGoalScene = false;

        SceneChanger.Instance.DeleteScene(mScene);
        SceneChanger.Instance.SceneSetActive(mScene, false);
        mScene = SceneChanger.SceneName.PENALTYKICK;
        sceneChange(mScene);
        yield return true;
    }

    /// <summary>
    /// Unlike the other set-piece transitions, this one leaves theResult.reverseFlag as it is.
    /// </summary>
    public IEnumerator StartIndirectFreeKick()
    {
        yield return StartCoroutine(HideAllPlayers());

        isGoalScene = false;

        SceneChanger.Instance.DeleteScene(mScene);
        SceneChanger.Instance.SceneSetActive(mScene, false);
        mScene = SceneChanger.SceneName.L_INDIRECT_FREEKICK;
        sceneChange(mScene);
        yield return true;
    }

    /// <summary>
    /// Goes to the short-range free kick scene after hiding every player, and clears the reverse
    /// flag as StartPK does.
    /// </summary>
    public IEnumerator ShortRangeFK()
    {
        yield return StartCoroutine(HideAllPlayers());

        theResult.reverseFlag = false;
        isGoalScene = false;

        SceneChanger.Instance.DeleteScene(mScene);
        SceneChanger.Instance.SceneSetActive(mScene, false);
        mScene = SceneChanger.SceneName.SHORTRANGE_FREEKICK;
        sceneChange(mScene);
        yield return true;
    }

    /// <summary>
    /// Goes to the long-range free kick scene in the same way.
    /// </summary>
    public IEnumerator LongRangeFK()
    {
        yield return StartCoroutine(HideAllPlayers());

        theResult.reverseFlag = false;
        isGoalScene = false;

        SceneChanger.Instance.DeleteScene(mScene);
        SceneChanger.Instance.SceneSetActive(mScene, false);
        mScene = SceneChanger.SceneName.L_FREEKICK;
        sceneChange(mScene);
        yield return true;
    }

    /// <summary>
    /// Moves on after a chance. Before index 4 it plays the next chance of the same half. At index
    /// 5 it ends the game. Otherwise it either moves from the first half to the second half or, at
    /// the end of the second half, sets index 5 and opens the result scene.
    /// </summary>
    public IEnumerator GoToNextScene()
    {
        yield return StartCoroutine(HideAllPlayers()); isGoalScene = false;

        DestroyBallEffect();

        if (MatchData.mIsPenalty)
        {
            yield return StartCoroutine(EndGame());
        }
        else
        {
            // For example, first-half index 2 becomes 3 and plays FirstHalfChances[3].
            if (gameMaster.CutSceneIndex < 4) // [4] is still making errors when in the first half
            {
                gameMaster.CutSceneIndex += 1;

                if (!gameMaster.is2ndHalf)
                {
                    yield return StartCoroutine(PlayTheScene(MatchData.FirstHalfChances[gameMaster.CutSceneIndex].FinishPatternID));
                }
                else
                {
                    yield return StartCoroutine(PlayTheScene(MatchData.SecondHalfChances[gameMaster.CutSceneIndex].FinishPatternID));
                }
            }
            else if (gameMaster.CutSceneIndex == 5) // [5] is the second half for the first half shooters
            {
                yield return StartCoroutine(EndGame());
            }
            else
            {
                // For example, at first-half index 4 the half flag turns on and the index goes
                // back to 0. Outside a replay the formation screen comes next; in a replay
                // SecondHalfChances[0] plays at once.
                if (!gameMaster.is2ndHalf)
                {
                    gameMaster.is2ndHalf = true;
                    gameMaster.CutSceneIndex = 0;

                    // リプレイの場合はそのまま後半を再生するが、リプレイ出ない場合は決勝点（インデックスが6）へ向かう
                    if (gameMaster.replay == false)
                    {
                        yield return StartCoroutine(EndCutScene());
                    }
                    else
                    {
                        yield return StartCoroutine(PlayTheScene(MatchData.SecondHalfChances[gameMaster.CutSceneIndex].FinishPatternID));
                    }
                }
                else
                {
                    gameMaster.CutSceneIndex = 5;
                    yield return StartCoroutine(DestroyEffect());
                    yield return StartCoroutine(StartResultScene());
                    yield return true;
                }
            }
        }
    }

    /// <summary>
    /// Jumps past the remaining chances without moving through them one at a time. From the first
    /// half it goes to the formation screen, or in a replay to the result scene. From the second
    /// half it goes to the result scene.
    /// </summary>
    public IEnumerator SkipAllScenes()
    {
        yield return StartCoroutine(HideAllPlayers()); isGoalScene = false;

        if (MatchData.mIsPenalty)
        {
            yield return StartCoroutine(EndGame());
        }
        else
        {
            if (gameMaster.CutSceneIndex == 5) // [5] is the second half for the first half shooters
            {
                yield return StartCoroutine(EndGame());
            }
            else
            {
                if (!gameMaster.is2ndHalf)
                {
                    gameMaster.is2ndHalf = true;

                    // リプレイの場合はそのまま後半を再生するが、リプレイ出ない場合は決勝点（インデックスが6）へ向かう
                    if (gameMaster.replay == false)
                    {
                        gameMaster.CutSceneIndex = 0;
                        yield return StartCoroutine(EndCutScene());
                    }
                    else
                    {
                        gameMaster.CutSceneIndex = 5;
                        yield return StartCoroutine(StartResultScene());
                    }
                }
                else
                {
                    gameMaster.CutSceneIndex = 5;
                    yield return StartCoroutine(StartResultScene());
                }
            }
        }
        yield return true;
    }

    /// <summary>
    /// Maps a FinishPatternID to the scene that plays it. Most pairs of IDs share one scene, for
    /// example 5 and 6 both give the side cross. An ID with no case, such as 41 or 103, falls back
    /// to the counter scene, the same as ID 0.
    /// </summary>
    public static SceneChanger.SceneName GetSceneName(int scene_id)
    {
        SceneChanger.SceneName name = SceneChanger.SceneName.CTOC_COUNTER;
        switch (scene_id)
        {
            // カウンター
            case 0:
                name = SceneChanger.SceneName.CTOC_COUNTER;
                break;
            // クイックスルーパス
            case 1:
                name = SceneChanger.SceneName.CTOC_THROUGH;
                break;
            // ドリブル
            case 2:
                name = SceneChanger.SceneName.CTOC_DRIBBLE;
                break;
            // ツータッチ
            case 13:
                name = SceneChanger.SceneName.CTOL_ONETWO;
                break;
            // ポストプレイ
            case 4:
                name = SceneChanger.SceneName.CTOC_POSTPLAY;
                break;
            // ツータッチ
            case 14:
                name = SceneChanger.SceneName.CTOL_ONETWO;
                break;
            // サイドからのクロス
            case 5:
                name = SceneChanger.SceneName.LTOC_CROSS;
                break;
            // サイドからのクロス
            case 6:
                name = SceneChanger.SceneName.LTOC_CROSS;
                break;
            // 敵陣中央からの突破
            case 9:
                name = SceneChanger.SceneName.LTOC_EARLYCROSS;
                break;
            // 敵陣中央からの突破
            case 10:
                name = SceneChanger.SceneName.LTOC_EARLYCROSS;
                break;
            // 敵陣全域でのコンビネーション
            case 11:
                name = SceneChanger.SceneName.LTOL_SHORTPASS;
                break;
            // 敵陣全域でのコンビネーション
            case 12:
                name = SceneChanger.SceneName.LTOL_SHORTPASS;
                break;
            // 敵陣コーナーキック
            case 23:
                name = SceneChanger.SceneName.R_CORNERKICK;
                break;
            // 敵陣コーナーキック
            case 24:
                name = SceneChanger.SceneName.R_CORNERKICK;
                break;
            // 中距離スルー
            case 3:
                name = SceneChanger.SceneName.CTOC_MIDDLE;
                break;
            // 中距離スルー
            case 15:
                name = SceneChanger.SceneName.CTOL_POSTPLAY;
                break;
            // 中距離スルー
            case 16:
                name = SceneChanger.SceneName.CTOL_POSTPLAY;
                break;
            // ファールからのフリーキック
            case 101:
                name = SceneChanger.SceneName.FOUL;
                break;
            // サイドからのクロスwithバックパス
            case 7:
                name = SceneChanger.SceneName.LTOC_CROSS_BACKPASS;
                break;
            // サイドからのクロスwithバックパス
            case 8:
                name = SceneChanger.SceneName.LTOC_CROSS_BACKPASS;
                break;
            // 縦突破
            case 17:
                name = SceneChanger.SceneName.LTOC_CUTINDRIBBLE;
                break;
            // 縦突破
            case 18:
                name = SceneChanger.SceneName.LTOC_CUTINDRIBBLE;
                break;
            // ペナルティエリアライン付近でのファウル
            case 102:
                name = SceneChanger.SceneName.FOULNEARPENALTYAREA;
                break;
            // シュートへと打ち切る
            case 19:
                name = SceneChanger.SceneName.LTOC_CUTINSHOT;
                break;
            // シュートへと打ち切る
            case 20:
                name = SceneChanger.SceneName.LTOC_CUTINSHOT;
                break;
            // 自陣からワンツーカウンター
            case 21:
                name = SceneChanger.SceneName.LTOL_SIDEBACKATTACK;
                break;
            // 自陣からワンツーカウンター
            case 22:
                name = SceneChanger.SceneName.LTOL_SIDEBACKATTACK;
                break;
            // 敵陣ショートコーナーからクロス
            case 25:
                name = SceneChanger.SceneName.R_SHORTCORNER;
                break;
            // 敵陣ショートコーナーからクロス
            case 26:
                name = SceneChanger.SceneName.R_SHORTCORNER;
                break;
            // サイド抜けシュート
            case 27:
                name = SceneChanger.SceneName.LTOR_FARSIDE_VOLLEY;
                break;
            // サイド抜けシュート
            case 28:
                name = SceneChanger.SceneName.LTOR_FARSIDE_VOLLEY;
                break;
            // グラウンダークロス
            case 29:
                name = SceneChanger.SceneName.LTOC_GROUNDER_CROSS;
                break;
            // グラウンダークロス
            case 30:
                name = SceneChanger.SceneName.LTOC_GROUNDER_CROSS;
                break;
            case 31:
                name = SceneChanger.SceneName.LTOC_VOLLEY;
                break;
            case 32:
                name = SceneChanger.SceneName.LTOC_VOLLEY;
                break;
            case 33:
                name = SceneChanger.SceneName.LTOL_ONETWOTHREE;
                break;
            case 34:
                name = SceneChanger.SceneName.LTOL_ONETWOTHREE;
                break;
            case 35:
                name = SceneChanger.SceneName.CTOL_TWOTOP_COUNTER;
                break;
            case 36:
                name = SceneChanger.SceneName.CTOL_TWOTOP_COUNTER;
                break;
            case 37:
                name = SceneChanger.SceneName.LTOC_TIKITAKA;
                break;
            case 38:
                name = SceneChanger.SceneName.LTOC_TIKITAKA;
                break;
            case 39:
                name = SceneChanger.SceneName.LTOC_DECOY;
                break;
            case 40:
                name = SceneChanger.SceneName.LTOC_DECOY;
                break;
            case 104:
                name = SceneChanger.SceneName.L_INDIRECT_FREEKICK;
                break;
            case 105:
                name = SceneChanger.SceneName.L_INDIRECT_FREEKICK;
                break;
        }
        return name;
    }
    /// <summary>
    /// Static so it can be started from code that holds no cut scene. It deletes the current scene
    /// but, unlike the instance transitions, does not deactivate it first.
    /// </summary>
    static public IEnumerator PlayTheScene(int sceneID)
    {
        SceneChanger.Instance.DeleteScene(mScene);
        mScene = GetSceneName(sceneID);

        sceneChange(mScene);
        yield return true;
    }

    /// <summary>
    /// Switches to the scene for the ID without deleting the previous one, as the counterpart of
    /// LoadScene.
    /// </summary>
    static public void PlayLoadedScene(int sceneID)
    {
        mScene = GetSceneName(sceneID);
        sceneChange(mScene);
    }

    /// <summary>
    /// Loads the scene for the ID without switching to it, and records it in mScene so a later
    /// delete or switch acts on it.
    /// </summary>
    static public void LoadScene(int sceneID)
    {
        // 前回までのシーン情報を消す
        SceneChanger.Instance.DeleteScene(mScene);

        // チュートリアル等で使用するフラグ
        mChangeOutOfGame = false;

        mScene = GetSceneName(sceneID);
        SceneChanger.Instance.SceneLoad(mScene);
    }

    static public void DeleteLoadScene()
    {
        SceneChanger.Instance.DeleteScene(mScene);
    }

    /// <summary>
    /// Builds the debug setup from objects found by name. It copies the DebugResult pattern, then
    /// replaces most roles with the named dummy players, hides the second free kicker when the
    /// pattern has none, recolours the attacking team, loads the pattern and skill position data,
    /// and turns the stadium.
    /// </summary>
    public void UseDummy()
    {
        theResult = GameObject.Find("DebugResult").GetComponent<FinishPattern>();

        initiator = theResult.initiator;
        initiatorOpponent = theResult.initiatorOpponent;
        lastPasser = theResult.lastPasser;
        lastPasserOpponent = theResult.lastPasserOpponent;

        shooter = theResult.shooter;
        shooter_PK = theResult.shooter_PK;
        shooterOpponent = theResult.shooterOpponent;

        theKeeper = theResult.TheGoalKeeper;

        levelOfSuccess = theResult.LevelOfSuccess;

        shotType = theResult.whichTypeOfShot;

        secondFreeKickersShot = theResult.secondKickersShot;

        shooter = GameObject.Find("DebugShooter");
        theKeeper = GameObject.Find("DebugKeeper");

        shooterOpponent = GameObject.Find("Debug Shooter Opponent");
        lastPasserOpponent = GameObject.Find("Debug Last Passer Opponent");
        otherDefenderB = GameObject.Find("Debug Last Passer");
        initiatorOpponent = GameObject.Find("Debug Initiator Opponent");
        initiator = GameObject.Find("Debug Initiator");

        team = theResult.team;
        playerTeam = theResult.playerTeam;
        opposingTeam = theResult.opposingTeam;

        otherAttackerA = GameObject.Find("Debug Attacker A");
        otherAttackerB = GameObject.Find("Debug Attacker B");
        otherAttackerC = GameObject.Find("Debug Attacker C");
        otherAttackerD = GameObject.Find("Debug Attacker D");
        otherDefenderA = GameObject.Find("Debug Defender A");
        otherDefenderB = GameObject.Find("Debug Defender B");
        otherDefenderC = GameObject.Find("Debug Defender C");
        otherDefenderD = GameObject.Find("Debug Defender D");

        secondFreeKicker = GameObject.Find("DebugSecondFreeKicker");
        team = theResult.team;

        if (theResult.secondFreeKicker == null && secondFreeKicker != null)
        {
            secondFreeKicker.SetActive(false);
        }


        ChangeUniform();

        ShowWhenItHappend();

        // hack to make the shadow appear
        PlaneShadow.changeLight();
        PlaneShadow.setReceiver("Field 1");
        PlaneShadow.setBallCaster("Ball");

        DataBase.ManagerBase<FinishPatternsDataManager, FinishPatternsData>.GetInstance().Load(-1);
        DataBase.ManagerBase<SkillEmitPositionsDataManager, SkillEmitPositionsData>.GetInstance().Load(-1);

        GameObject stadium = GameObject.Find("stadium8");
        if (stadium != null)
        {
            // The same rule as SetStadium. In the first half the stadium turns 180 degrees when
            // the opponent attacks, and in the second half when the player's team attacks.
            float angle = 0.0f;
            if (!is2ndHalf)
            {
                if (theResult.team == opposingTeam)
                {
                    angle = 180.0f;
                }
            }
            else
            {
                if (theResult.team == playerTeam)
                {
                    angle = 180.0f;
                }
            }
            stadium.transform.localRotation = Quaternion.Euler(0, angle, 0);
        }
    }

    public void SetStadium()
    {
        // The ID is passed by ref, so the instantiate call may change it, and the fog and ambient
        // light calls read it only after that.
        StadiumManager.InstantiateStadium(ref gameMaster.stadiumID);
        FogManager.mInstance.SetFogFromStadiumID(gameMaster.stadiumID);
        AmbientLightManager.mInstance.SetAmbientLightFromStadiumID(gameMaster.stadiumID);

        if (gameMaster.stadiumID == 1 || gameMaster.stadiumID == 12)
        {
            isBigStadium = false;
        }
        else
        {
            isBigStadium = true;
        }

        // Ends swap at half time. In the first half the player's team attacks at 0 degrees and the
        // opponent at 180. In the second half it is the other way round, so each side keeps
        // attacking toward the same end of the screen within a half.
        if (theResult != null)
        {
            if (!gameMaster.is2ndHalf)
            {
                if (theResult.team == opposingTeam)
                {
                    StadiumManager.GetStadiumObj().transform.localRotation = Quaternion.Euler(0, 180, 0);
                }
                else
                {
                    StadiumManager.GetStadiumObj().transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else
            {
                if (theResult.team == playerTeam)
                {
                    StadiumManager.GetStadiumObj().transform.localRotation = Quaternion.Euler(0, 180, 0);
                }
                else
                {
                    StadiumManager.GetStadiumObj().transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Removes the debug pattern and debug players, found by name. Either may be missing.
    /// </summary>
    public void DestroyDummies()
    {
        GameObject dummiesOfResult = GameObject.Find("DebugResult");

        if (dummiesOfResult)
        {
            Destroy(dummiesOfResult);
        }

        GameObject dummiesOfPlayers = GameObject.Find("Debug Players");

        if (dummiesOfPlayers)
        {
            Destroy(dummiesOfPlayers);
        }
    }

    /// <summary>
    /// Resets every Player, moves it to (0, 180, 0), puts it back on the field-player layer and
    /// hides it, then stops the plane shadows. The quarter-second wait lets these changes settle
    /// before the next scene is switched in.
    /// </summary>
    public static IEnumerator HideAllPlayers()
    {
        Player[] players = FindObjectsOfType(typeof(Player)) as Player[];

        foreach (Player player in players)
        {
            CleanAvatarComponent(player);
            player.gameObject.transform.position = new Vector3(0f, 180f, 0f);
            player.ChangeLayerTo(player.transform, DEFAULT_FIELD_PLAYER_LAYER);

            player.ShowOrHide(false);
        }

        PlaneShadow.terminate();

        yield return new WaitForSeconds(0.25f);

        yield return true;
    }

    // When resetting a player (in a Player object), 
    // use this function to make sure all animators and animations get reset
    public static void CleanAvatarComponent(Player player_)
    {
        // Stops the player's tweens and snaps the model child to the root's position. It then
        // removes the animator controller so no animation keeps playing, destroys the tween and
        // tween-event components, and destroys the whole object of each effect emitter.
        iTween.Stop(player_.gameObject);

        if (player_.gameObject.transform.childCount > 0)
        {
            player_.gameObject.transform.GetChild(0).position = player_.gameObject.transform.position;
            player_.gameObject.GetComponentInChildren<Animator>().runtimeAnimatorController = null;
        }

        iTween[] itweens = player_.GetComponentsInChildren<iTween>();
        if (itweens.Length > 0)
        {
            for (int i = 0; i < itweens.Length; i++)
            {
                Destroy(itweens[i]);
            }
        }

        iTweenEvent[] vents = player_.GetComponentsInChildren<iTweenEvent>();
        if (vents.Length > 0)
        {
            for (int i = 0; i < vents.Length; i++)
            {
                Destroy(vents[i]);
            }
        }


        EffectEmitter[] emitters = player_.GetComponentsInChildren<EffectEmitter>();
        if (emitters.Length > 0)
        {
            for (int i = 0; i < emitters.Length; i++)
            {
                Destroy(emitters[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Puts the screen sleep timeout back to the system setting and removes the dummies before
    /// going to the formation screen.
    /// </summary>
    public IEnumerator EndCutScene()
    {
        UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;

        DestroyDummies();

        sceneChange(SceneChanger.SceneName.FORMATION);
        yield return true;
    }

	/// <summary>
	/// Thirteen members, the same count as the commentaryTexts array.
	/// </summary>
	public enum Commentary
	{
		Initiate, Intercept, Receive1stPass, LastPass,LastPassCut, ReceiveLastPass, Shot, ShotFailed, Fauled, ShotSaved, ShotCleared, Get2ndBall, Goaled,
	}

	public enum SE
	{
		BALL_KICK_HIGH,
		BALL_KICK_MIDDLE,
		BALL_KICK_LOW,
		PUNCHING,
		SAVE,
		WHISTLE,
        BOOING_OR_CHEERING_FOR_GOAL,
        BOOING_OR_CHEERING_FOR_SAVING,
        CHEERING_FOR_PROMOTION,
	}

    /// <summary>
    /// Awake starts every scene at Level1.
    /// </summary>
    public enum Progress
    {
        Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9, Level10
    }

    /// <summary>
    /// Copies the final scores into the goal counters, so a replay that later resets and raises
    /// them starts from the saved totals. It then picks the win, lose or draw scene.
    /// </summary>
    public IEnumerator StartResultScene()
    {
        // リプレイ用にチームデータをコピーしておく
        MatchData.mPlayerTeamCountGoal = MatchData.PlayerScore;
        MatchData.mOpponentCountGoal = MatchData.OpponentScore;

        SceneChanger.Instance.DeleteScene(mScene);
        SceneChanger.Instance.SceneSetActive(mScene, false);

        // とりあえず勝ち負け分ける
        switch (MatchData.MatchResult)
        {
            case MatchData.ResultType.WIN:
                mScene = SceneChanger.SceneName.RESULT_WIN;
                break;

            case MatchData.ResultType.LOSE:
                mScene = SceneChanger.SceneName.RESULT_LOSE;
                break;

            case MatchData.ResultType.DRAW:
                mScene = SceneChanger.SceneName.RESULT_DRAW;
                break;
    		
			// A surrender skips the result scene and its sound and goes straight to EndGame.
			case MatchData.ResultType.SURRENDER: 
				yield return StartCoroutine(EndGame());
				yield break;
        }

        sceneChange(mScene);
        Sound.Play(Sound.SE.ID_013);
        yield return true;
    }

    /// <summary>
    /// Ends the match: it restores the sleep timeout, clears bench players in a replay and hides
    /// the stadium. In a tutorial it then either returns to the match scene or waits for the asset
    /// download before starting the opening demo. Outside a tutorial nothing more happens here.
    /// </summary>
    public IEnumerator EndGame()
    {
        UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // リプレイ時の昇格問題への対応
        if (gameMaster.replay)
        {
            TeamManager.mInstance.mPlayerTeam.CleanBenchPlayer();
        }

        StadiumManager.SetActive(false);

        bool bTutorial = MatchData.IsTutorial();
        if (bTutorial)
        {
            MatchData.FinishTutorial();

            // サインアップチュートリアルが終了しているか・・・
            if (GameStateManager.mUserData.mValue.tutorial_status >= STATUS_SIGNUP)
            {
                sceneChange(SceneChanger.SceneName.MATCH);
                FogManager.mInstance.SetDefault();
                AmbientLightManager.mInstance.SetDefault();

                Player[] players = FindObjectsOfType(typeof(Player)) as Player[];
                foreach (Player player in players)
                {
                    CleanAvatarComponent(player);
                }
            }
            else
            {
                // Waits for the tutorial download a frame at a time, resuming it when paused. A
                // failure hides the result scene's GUI camera, shows the error dialog, waits until
                // the dialog closes and then waits for the download again.
                while (true)
                {
                    // ダウンロード完了待ち
                    while (AsyncAssetBundleDownload.mInstance.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.GAME &&
                           !AsyncAssetBundleDownload.mInstance.IsLoadEnd() &&
                           !AsyncAssetBundleDownload.mInstance.IsDownloadFail())
                    {
                        if (AsyncAssetBundleDownload.mInstance.IsPause())
                        {
                            AsyncAssetBundleDownload.mInstance.EndIntroductionGame();
                        }
                        yield return false;
                    }

                    // ダウンロード失敗時はエラーダイアログを出して再度待つ
                    if (AsyncAssetBundleDownload.mInstance.GetStartTutorialState() == AsyncAssetBundleDownload.TUTORIAL.GAME &&
                        AsyncAssetBundleDownload.mInstance.IsDownloadFail())
                    {
                        GameObject resultScene = SceneChanger.Instance.GetScene(SceneChanger.SceneName.RESULT_WIN);
                        if (resultScene != null)
                        {
                            Result_Win resultWin = resultScene.GetComponentInChildren<Result_Win>();
                            if (resultWin != null && resultWin.GUICamera != null)
                            {
                                resultWin.GUICamera.SetActive(false);
                            }
                        }

                        AsyncAssetBundleDownload.mInstance.ErrorMessageDialog();

                        while (AsyncAssetBundleDownload.mInstance.IsErrorDialog())
                        {
                            yield return false;
                        }
                        continue;
                    }

                    break;
                }

                AsyncAssetBundleDownload.mInstance.DLStart(AsyncAssetBundleDownload.TUTORIAL.DEMO_02A);
                sceneChange(SceneChanger.SceneName.OPENING_DEMO_02A);
                FogManager.mInstance.SetDefault();
                AmbientLightManager.mInstance.SetDefault();
                // Destroys the game master object before leaving for the demo.
                Destroy(gameMaster.gameObject);
                yield break;
            }
        }

        yield return true;
    }

    /// <summary>
    /// Fills each configured role that is still empty. The first time a scene type plays, it draws
    /// players from the rosters and stores their IDs on the pattern. When the pattern already holds
    /// players for this type, as in a replay, it restores those players so the same faces appear
    /// again.
    /// </summary>
    public void SelectMobPlayer(CutSceneType type = CutSceneType.Normal)
    {
        if (isDebug == false)
        {
            bool bExist = false;
            if (theResult != null)
            {
                bExist = theResult.IsExistMobPlayerArray(type);
            }

            if (eOutherPlayerSelection.Count > 1)
            {
                foreach (OutherPlayerSelection selection in eOutherPlayerSelection)
                {
                    // Rebuilt for each selection and indexed by the role's enum value, so roles
                    // filled earlier in the loop count as taken. Slot 0 is null, so a role of
                    // value 0 is never skipped as taken.
                    GameObject[] table = { null, theKeeper, initiator, initiatorOpponent, lastPasser, lastPasserOpponent, shooter, shooterOpponent, secondFreeKicker,
                        otherAttackerA, otherDefenderA, otherAttackerB, otherDefenderB, otherAttackerC, otherDefenderC, otherAttackerD, otherDefenderD };
                    if (table[(int)selection.playerRole] != null)
                    {
                        continue;
                    }

                    if (!bExist)
                    {
                        if (reverseFlag)
                        {
                            FinishPattern.PlayerRole role = selection.playerRole;
                            GameObject player;

                            if (selection.isOffenceTeam)
                            {
                                player = SelectAttacker((int)selection.revPositionRole, selection.revOrder);
                            }
                            else
                            {
                                player = SelectDefender((int)selection.revPositionRole, selection.revOrder);
                            }

                            SetMobPlayer(role, player);
                        }
                        else
                        {
                            FinishPattern.PlayerRole role = selection.playerRole;
                            GameObject player;

                            if (selection.isOffenceTeam)
                            {
                                player = SelectAttacker((int)selection.positionRole, selection.order);
                            }
                            else
                            {
                                player = SelectDefender((int)selection.positionRole, selection.order);
                            }

                            SetMobPlayer(role, player);
                        }

                        if (theResult != null)
                        {
                            theResult.SetMobPlayerMemberID(type, (int)selection.playerRole, GetMobPlayer(selection.playerRole));
                        }
                    }
                    // 既に決まっているものをセットする
                    else
                    {
                        SetMobPlayer( selection.playerRole, theResult.GetMobPlayerMemberObject(type, (int)selection.playerRole) );
                    }
                }
            }
        }
    }

    /// <summary>
    /// The result screen keeps its crowd in gameMaster. A replay restores roles Initiator to 16
    /// from there, and a normal match picks them and then saves them for the replay.
    /// </summary>
    public void SelectResultMobPlayer()
    {
        // リプレイならゲームマスターに記載の情報を使う
        if (gameMaster.replay)
        {
            for (int i = (int)FinishPattern.PlayerRole.Initiator; i < 17; i++)
            {
                SetMobPlayer((FinishPattern.PlayerRole)i, gameMaster.m_ResultSceneMemberArray[i]);
            }
        }
        else
        {
            // 通常の試合なら普通に選抜
            SelectMobPlayer(CutSceneType.Result);

            // 表示された情報を保存しておく
            for (int i = (int)FinishPattern.PlayerRole.Initiator; i < 17; i++)
            {
                gameMaster.m_ResultSceneMemberArray[i] = GetMobPlayer((FinishPattern.PlayerRole)i);
            }
        }
    }

    /// <summary>
    /// Writes one role field. Roles without a case are ignored, and GetMobPlayer returns null for
    /// them.
    /// </summary>
    public void SetMobPlayer(FinishPattern.PlayerRole role, GameObject mob_player)
    {
        switch (role)
        {
            case FinishPattern.PlayerRole.Initiator:
                initiator = mob_player;
                break;
            case FinishPattern.PlayerRole.InitiatorOpponent:
                initiatorOpponent = mob_player;
                break;
            case FinishPattern.PlayerRole.LastPasser:
                lastPasser = mob_player;
                break;
            case FinishPattern.PlayerRole.LastPasserOpponent:
                lastPasserOpponent = mob_player;
                break;
            case FinishPattern.PlayerRole.Shooter:
                shooter = mob_player;
                break;
            case FinishPattern.PlayerRole.ShooterOpponent:
                shooterOpponent = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherAttackerA:
                otherAttackerA = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherAttackerB:
                otherAttackerB = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherAttackerC:
                otherAttackerC = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherAttackerD:
                otherAttackerD = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherOpponentA:
                otherDefenderA = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherOpponentB:
                otherDefenderB = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherOpponentC:
                otherDefenderC = mob_player;
                break;
            case FinishPattern.PlayerRole.OtherOpponentD:
                otherDefenderD = mob_player;
                break;
            case FinishPattern.PlayerRole.SecondFreeKicker:
                secondFreeKicker = mob_player;
                break;
            default:
                break;
        }
    }

    public GameObject GetMobPlayer(FinishPattern.PlayerRole role)
    {
        switch (role)
        {
            case FinishPattern.PlayerRole.Initiator:
                return initiator;
            case FinishPattern.PlayerRole.InitiatorOpponent:
                return initiatorOpponent;
            case FinishPattern.PlayerRole.LastPasser:
                return lastPasser;
            case FinishPattern.PlayerRole.LastPasserOpponent:
                return lastPasserOpponent;
            case FinishPattern.PlayerRole.Shooter:
                return shooter;
            case FinishPattern.PlayerRole.ShooterOpponent:
                return shooterOpponent;
            case FinishPattern.PlayerRole.OtherAttackerA:
                return otherAttackerA;
            case FinishPattern.PlayerRole.OtherAttackerB:
                return otherAttackerB;
            case FinishPattern.PlayerRole.OtherAttackerC:
                return otherAttackerC;
            case FinishPattern.PlayerRole.OtherAttackerD:
                return otherAttackerD;
            case FinishPattern.PlayerRole.OtherOpponentA:
                return otherDefenderA;
            case FinishPattern.PlayerRole.OtherOpponentB:
                return otherDefenderB;
            case FinishPattern.PlayerRole.OtherOpponentC:
                return otherDefenderC;
            case FinishPattern.PlayerRole.OtherOpponentD:
                return otherDefenderD;
            case FinishPattern.PlayerRole.SecondFreeKicker:
                return secondFreeKicker;
        }

        return null;
    }

    /// <summary>
    /// For each role that has both a player and a start transform, it shows the player, moves it to
    /// the role's layer and start position, resets its rotation and registers it as a shadow
    /// caster. With _rot set, the start transform's rotation is copied as well. The ball is only
    /// moved, never shown or layered.
    /// </summary>
    public void Positioning(bool _rot = false)
    {
        if (startPosBall)
        {
            theBall.transform.position = startPosBall.position;
            if (_rot)
            {
                theBall.transform.rotation = startPosBall.rotation;
            }
        }

        if (initiator && startPosInitiator)
        {
            initiator.GetComponent<Player>().ShowOrHide(true);
            initiator.GetComponent<Player>().ChangeLayerTo(initiator.transform, INITIATOR_PLAYER_LAYER);
            initiator.transform.position = startPosInitiator.position;
            initiator.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(initiator);

            if (_rot)
            {
                initiator.transform.rotation = startPosInitiator.rotation;
            }
        }

        if (initiatorOpponent && startPosInitiatorOpponent)
        {
            initiatorOpponent.GetComponent<Player>().ShowOrHide(true);
            initiatorOpponent.GetComponent<Player>().ChangeLayerTo(initiatorOpponent.transform, INITIATOR_OPPONENT_PLAYER_LAYER);

            initiatorOpponent.transform.position = startPosInitiatorOpponent.position;
            initiatorOpponent.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(initiatorOpponent);

            if (_rot)
            {
                initiatorOpponent.transform.rotation = startPosInitiatorOpponent.rotation;
            }
        }


        if (lastPasser && startPosLastPasser)
        {
            lastPasser.GetComponent<Player>().ShowOrHide(true);
            lastPasser.GetComponent<Player>().ChangeLayerTo(lastPasser.transform, LAST_PASSER_PLAYER_LAYER);

            lastPasser.transform.position = startPosLastPasser.position;
            lastPasser.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(lastPasser);

            if (_rot)
            {
                lastPasser.transform.rotation = startPosLastPasser.localRotation;
            }
        }

        if (lastPasserOpponent && startPosLastPasserOpponent)
        {
            lastPasserOpponent.GetComponent<Player>().ShowOrHide(true);
            lastPasserOpponent.GetComponent<Player>().ChangeLayerTo(lastPasserOpponent.transform, LAST_PASSER_OPPONENT_PLAYER_LAYER);
            lastPasserOpponent.transform.position = startPosLastPasserOpponent.position;
            lastPasserOpponent.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(lastPasserOpponent);

            if (_rot)
            {
                lastPasserOpponent.transform.rotation = startPosLastPasserOpponent.rotation;
            }
        }

        if (shooter && startPosShooter)
        {
            shooter.GetComponent<Player>().ShowOrHide(true);
            shooter.GetComponent<Player>().ChangeLayerTo(shooter.transform, SHOOTER_PLAYER_LAYER);

            shooter.transform.position = startPosShooter.position;
            shooter.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(shooter);

            if (_rot)
            {
                shooter.transform.rotation = startPosShooter.rotation;
            }
        }

        if (shooterOpponent && startPosShooterOpponent)
        {
            shooterOpponent.GetComponent<Player>().ShowOrHide(true);
            shooterOpponent.GetComponent<Player>().ChangeLayerTo(shooterOpponent.transform, SHOOTER_OPPONENT_PLAYER_LAYER);

            shooterOpponent.transform.position = startPosShooterOpponent.position;
            shooterOpponent.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(shooterOpponent);

            if (_rot)
            {
                shooterOpponent.transform.rotation = startPosShooterOpponent.rotation;
            }
        }

        if (theKeeper && startPosKeeper)
        {
            theKeeper.GetComponent<Player>().ShowOrHide(true);
            theKeeper.GetComponent<Player>().ChangeLayerTo(theKeeper.transform, GOAL_KEEPER_LAYER);

            theKeeper.transform.position = startPosKeeper.position;
            theKeeper.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(theKeeper);

            if (_rot)
            {
                theKeeper.transform.rotation = startPosKeeper.rotation;
            }
        }

        if (otherAttackerA && startPosAttackerA)
        {
            otherAttackerA.GetComponent<Player>().ShowOrHide(true);
            otherAttackerA.GetComponent<Player>().ChangeLayerTo(otherAttackerA.transform, ATTACKER_A_PLAYER_LAYER);

            otherAttackerA.transform.position = startPosAttackerA.position;
            otherAttackerA.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherAttackerA);

            if (_rot)
            {
                otherAttackerA.transform.rotation = startPosAttackerA.rotation;
            }
        }

        if (otherAttackerB && startPosAttackerB)
        {
            otherAttackerB.GetComponent<Player>().ShowOrHide(true);
            otherAttackerB.GetComponent<Player>().ChangeLayerTo(otherAttackerB.transform, ATTACKER_B_PLAYER_LAYER);

            otherAttackerB.transform.position = startPosAttackerB.position;
            otherAttackerB.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherAttackerB);

            if (_rot)
            {
                otherAttackerB.transform.rotation = startPosAttackerB.rotation;
            }
        }

        if (otherAttackerC && startPosAttackerC)
        {
            otherAttackerC.GetComponent<Player>().ShowOrHide(true);
            otherAttackerC.GetComponent<Player>().ChangeLayerTo(otherAttackerC.transform, ATTACKER_C_PLAYER_LAYER);

            otherAttackerC.transform.position = startPosAttackerC.position;
            otherAttackerC.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherAttackerC);

            if (_rot)
            {
                otherAttackerC.transform.rotation = startPosAttackerC.rotation;
            }
        }

        if (otherAttackerD && startPosAttackerD)
        {
            otherAttackerD.GetComponent<Player>().ShowOrHide(true);
            otherAttackerD.GetComponent<Player>().ChangeLayerTo(otherAttackerD.transform, ATTACKER_D_PLAYER_LAYER);

            otherAttackerD.transform.position = startPosAttackerD.position;
            otherAttackerD.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherAttackerD);

            if (_rot)
            {
                otherAttackerD.transform.rotation = startPosAttackerD.rotation;
            }
        }

        if (otherDefenderA && startPosDefenderA)
        {
            otherDefenderA.GetComponent<Player>().ShowOrHide(true);
            otherDefenderA.GetComponent<Player>().ChangeLayerTo(otherDefenderA.transform, DEFENDER_A_PLAYER_LAYER);

            otherDefenderA.transform.position = startPosDefenderA.position;
            otherDefenderA.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherDefenderA);

            if (_rot)
            {
                otherDefenderA.transform.rotation = startPosDefenderA.rotation;
            }
        }

        if (otherDefenderB && startPosDefenderB)
        {
            otherDefenderB.GetComponent<Player>().ShowOrHide(true);
            otherDefenderB.GetComponent<Player>().ChangeLayerTo(otherDefenderB.transform, DEFENDER_B_PLAYER_LAYER);

            otherDefenderB.transform.position = startPosDefenderB.position;
            otherDefenderB.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherDefenderB);

            if (_rot)
            {
                otherDefenderB.transform.rotation = startPosDefenderB.rotation;
            }
        }

        if (otherDefenderC && startPosDefenderC)
        {
            otherDefenderC.GetComponent<Player>().ShowOrHide(true);
            otherDefenderC.GetComponent<Player>().ChangeLayerTo(otherDefenderC.transform, DEFENDER_C_PLAYER_LAYER);

            otherDefenderC.transform.position = startPosDefenderC.position;
            otherDefenderC.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherDefenderC);

            if (_rot)
            {
                otherDefenderC.transform.rotation = startPosDefenderC.rotation;
            }
        }

        if (otherDefenderD && startPosDefenderD)
        {
            otherDefenderD.GetComponent<Player>().ShowOrHide(true);
            otherDefenderD.GetComponent<Player>().ChangeLayerTo(otherDefenderD.transform, DEFENDER_D_PLAYER_LAYER);

            otherDefenderD.transform.position = startPosDefenderD.position;
            otherDefenderD.transform.rotation = Quaternion.identity;
            PlaneShadow.setCaster(otherDefenderD);

            if (_rot)
            {
                otherDefenderD.transform.rotation = startPosDefenderD.rotation;
            }
        }
    }

    /// <summary>
    /// Loads 18 localised labels. PrecacheFont formats each of them so the glyphs exist before a
    /// parameter board shows.
    /// </summary>
    public void GetParameterName()
    {
        paramTypeLabels = new string[18];

        paramTypeLabels[0] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_01");
        paramTypeLabels[1] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_02");
        paramTypeLabels[2] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_03");
        paramTypeLabels[3] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_04");
        paramTypeLabels[4] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_05");
        paramTypeLabels[5] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_06");
        paramTypeLabels[6] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_07");
        paramTypeLabels[7] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_08");

        paramTypeLabels[8] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_09");
        paramTypeLabels[9] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_10");
        paramTypeLabels[10] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_11");
        paramTypeLabels[11] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_12");

        paramTypeLabels[12] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_15");
        paramTypeLabels[13] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_16");
        paramTypeLabels[14] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_17");
        paramTypeLabels[15] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_18");
        paramTypeLabels[16] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_19");
        paramTypeLabels[17] = TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_20");
    }

    /// <summary>
    /// Used only on the debug path. Each player of the attacking team gets a body texture loaded
    /// from Resources on the first material of its first skinned mesh.
    /// </summary>
    private void ChangeUniform()
    {
        Player[] players = FindObjectsOfType(typeof(Player)) as Player[];

        foreach (Player player in players)
        {
            if (player.mHisTeam == team)
            {
                player.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].mainTexture = Resources.Load("Debug/Materials/Texture/Opponent_body_top") as Texture;
            }
        }
    }

    /// <summary>
    /// Adds one goal to the attacking side's counter. A team that matches neither side adds
    /// nothing.
    /// </summary>
    private void AddScore()
    {
        if (team == playerTeam)
        {
            MatchData.mPlayerTeamCountGoal++;
        }
        if (team == opposingTeam)
        {
            MatchData.mOpponentCountGoal++;
        }
    }

    /// <summary>
    /// Destroys SkillEffect components, not their objects, before the result scene opens.
    /// </summary>
    public IEnumerator DestroyEffect()
    {
        SkillEffect[] skill_effects = FindObjectsOfType(typeof(SkillEffect)) as SkillEffect[];

        foreach (SkillEffect skill_effect in skill_effects)
        {
            Destroy(skill_effect);
        }

        yield return true;
    }

    /// <summary>
    /// Replays the match from the first chance of the first half, with both counters at zero. The
    /// first scene is started without waiting for it to finish.
    /// </summary>
    public IEnumerator Replay()
    {
        yield return StartCoroutine(HideAllPlayers()); isGoalScene = false;

        gameMaster.replay = true;
        gameMaster.CutSceneIndex = 0;

        MatchData.mPlayerTeamCountGoal = 0;
        MatchData.mOpponentCountGoal = 0;

        Sound.Play(Sound.BGM.ID_003, true);

        gameMaster.is2ndHalf = false;
        StartCoroutine(PlayTheScene(MatchData.FirstHalfChances[0].FinishPatternID));
        yield return true;
    }

    /// <summary>
    /// Reads the goal list at the current count minus one. For example, a count of 2 reads entry 1,
    /// and a count of 0 returns null, as does any count past the end of the list.
    /// </summary>
    public GameObject GetScoredPlayer()
    {
        GameObject scoredPlayer = null;

        // 得点者を表示する予定なら該当スコアを取得
        if (team == playerTeam)
        {
            int index = MatchData.mPlayerTeamCountGoal - 1;
            //スコアが0なのに(-1となり)得点者情報取得をしようとして処理ダウン20160624
            if (index >= 0 && index < MatchData.PlayerGoals.Length)
            {
                scoredPlayer = MatchData.PlayerGoals[MatchData.mPlayerTeamCountGoal - 1];
            }
        }
        else
        {
            int index = MatchData.mOpponentCountGoal - 1;
            if (index >= 0 && index < MatchData.OpponentGoals.Length)
            { 
                scoredPlayer = MatchData.OpponentGoals[MatchData.mOpponentCountGoal - 1];
            }
        }

        return scoredPlayer;
    }

    /// <summary>
    /// Makes the recorded scorer the shooter. If the scorer already holds another role, that role
    /// takes the old shooter so nobody appears twice. For example, when attacker B scored, attacker
    /// B becomes the shooter and the old shooter moves into attacker B's slot. A null scorer leaves
    /// shooter null.
    /// </summary>
    public void SetScoredShooterAndSwapRole()
    {
        // ゴールを決めたのが指定シーンでのshooterではない場合、shooter情報を上書き
        GameObject currentShooter = shooter;
        GameObject scoredPlayer = GetScoredPlayer();
        if (currentShooter != null && scoredPlayer != null && currentShooter != scoredPlayer)
        {
            for (int i = 0; i < 17; i++)
            {
                GameObject member = GetMobPlayer((FinishPattern.PlayerRole)i);
                if (member != null && member == scoredPlayer)
                {
                    // 得点者情報が得点者フィールドにいた場合入れ替え
                    SetMobPlayer((FinishPattern.PlayerRole)i, currentShooter);
                    break;
                }
            }
        }

        shooter = scoredPlayer;
    }

    /// <summary>
    /// Adds a new board for its side and returns false when the board is destroyed instead. A board
    /// raised while the skip button is pressed is dropped. At the limit, a board matching the
    /// newest one only restarts that board's timer, and a differing board removes the oldest.
    /// </summary>
    public bool AddParamBoard(ShowingParameter board)
    {
        if (board != null)
        {
            List<ShowingParameter> param_boards;

            if (board.IsPlayerTeam)
            {
                param_boards = mPlayerParamBoards;
            }
            else
            {
                param_boards = mOpponentParamBoards;
            }

            // カメラ切替タイミングのシーンスキップで立ってしまったフィールドを削除
            if (SceneSkipButton.pushed == true)
            {
                board.DestroyAll();
                return false;
            }

            if (param_boards.Count >= eParamBoardValidCount)
            {
                ShowingParameter parent_board = param_boards[param_boards.Count - 1];

                //同じボードだったら新規で表示しないで擬似リフレッシュ処理のみ20160620
                if (equalParamBoards(parent_board, board))
                {
                    parent_board.ElapsedTime = 0f;
                    board.DestroyAll();
                    return false;
                }

                parent_board = param_boards[0];
                param_boards.Remove(parent_board);

                parent_board.DestroyAll();
            }

            // Stacks the new board under the newest one. A parent at (0, -100) with a height of 60
            // places the new board at (0, -160).
            if (param_boards.Count > 0)
            {
                RectTransform parent_rect = (RectTransform)param_boards[param_boards.Count - 1].gameObject.transform;

                RectTransform from_rect = (RectTransform)board.gameObject.transform;
                from_rect.anchoredPosition = new Vector2(parent_rect.anchoredPosition.x, parent_rect.anchoredPosition.y - parent_rect.sizeDelta.y);
            }

            param_boards.Add(board);
        }
        return true;
    }



    //成功率のUI更新
    public void UpdateSuccessRate(FinishPattern.SuccessRateType update_rate_type, int attack_step)
    {
        int rate_parameter = 0;

        //更新すべき種類のパラメータをゲット
        if (update_rate_type == FinishPattern.SuccessRateType.ATTACK_PARAM)
        {
            //フラグが立っていたら加算しない
            if (m_isUpdateAttackParam[attack_step] == false)
            {
                m_isUpdateAttackParam[attack_step] = true;
                rate_parameter = theResult.m_SuccessRateLog[attack_step].m_AttackPower;
            }
        }
        else if (update_rate_type == FinishPattern.SuccessRateType.ATTACK_SKILL)
        {
            if (m_isUpdateAttackSkill[attack_step] == false)
            {
                m_isUpdateAttackSkill[attack_step] = true;
                rate_parameter = theResult.m_SuccessRateLog[attack_step].m_AttackSkillIntensity;
            }
        }
        else if (update_rate_type == FinishPattern.SuccessRateType.DEFENSE_PARAM)
        {
            if (m_isUpdateDifenseParam[attack_step] == false)
            {
                m_isUpdateDifenseParam[attack_step] = true;
                rate_parameter = (-theResult.m_SuccessRateLog[attack_step].m_DefensePower);
            }
        }

        //値が0だったら特に処理は行わない
        if (rate_parameter == 0)
        {
            return;
        }

        //前回のゲージに加算
        m_nowSuccessRate += rate_parameter;

        UpdateSuccessRate(m_nowSuccessRate);
    }

    /// <summary>
    /// Shows the value on the attacking side's gauge, and only when both gauges are set.
    /// </summary>
    public void UpdateSuccessRate(int new_rate)
    {
        if (e_PlayerSuccessRate != null && e_OpponentSuccessRate != null)
        {
            if (team == playerTeam)
            {
                e_PlayerSuccessRate.UpdateTheNumber(new_rate);
            }
            else
            {
                e_OpponentSuccessRate.UpdateTheNumber(new_rate);
            }
        }
    }

    //来たボードと保存しておいたボードの比較を行う
    private bool equalParamBoards(ShowingParameter board_a, ShowingParameter board_b)
    {
        if(board_a.ePlayerName.text != board_b.ePlayerName.text)
        {
            return false;
        }

        for (int i = 0; i < board_a.eParamType.Length;++i)
        {
            if (board_a.eParamType[i].text != board_b.eParamType[i].text)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Takes the board out of its side's list without destroying it. The caller handles that.
    /// </summary>
    public void RemoveParamBoard(ShowingParameter board)
    {
        if (board != null)
        {
            List<ShowingParameter> param_boards;

            if (board.IsPlayerTeam)
            {
                param_boards = mPlayerParamBoards;
            }
            else
            {
                param_boards = mOpponentParamBoards;
            }

            if (param_boards.Contains(board))
            {
                param_boards.Remove(board);
            }
        }
    }

    public void ClearParamBoardsAtCameraChange()
    {
        clearParamBoardsAtCameraChangeDetail(mPlayerParamBoards);
        clearParamBoardsAtCameraChangeDetail(mOpponentParamBoards);
    }

    /// <summary>
    /// Walks the list backwards because RemoveParamBoard deletes from this same list, so the
    /// indexes still to be visited do not move.
    /// </summary>
    private void clearParamBoardsAtCameraChangeDetail(List<ShowingParameter> param_boards)
    {
        for (int i = param_boards.Count - 1; i >= 0; --i)
        {
            ShowingParameter board = param_boards[i];

            if (board.ElapsedTime > PARAM_BOARD_ELAPSED_TIME_THRESHOLD)
            {
                RemoveParamBoard(board);

                board.DestroyAll();
            }
        }
    }

    /// <summary>
    /// Destroys every board on both sides, then empties both lists.
    /// </summary>
    public void ClearParamBoards()
    {
        foreach (ShowingParameter board in mPlayerParamBoards)
        {
            board.DestroyAll();
        }

        foreach (ShowingParameter board in mOpponentParamBoards)
        {
            board.DestroyAll();
        }

        mPlayerParamBoards.Clear();
        mOpponentParamBoards.Clear();
    }

    /// <summary>
    /// Goes through the pattern database to turn the pattern ID into a cut scene ID, and returns -1
    /// when there is no pattern.
    /// </summary>
    public virtual int GetCutSceneID()
    {
        if (theResult != null)
        {
            // ファインディングパターンに登録されているIDをファインディングパターンのデータベース経由で取得
            return FinishPatternUtil.FinishPatternIDtoCutSceneID(theResult.FinishPatternID);
        }
        else
        {
            return -1;
        }
    }

    protected virtual bool GetReverseFlag()
    {
        return theResult.reverseFlag;
    }

    /// <summary>
    /// Stores the ball effect so DestroyBallEffect and GetBallEffect can reach it.
    /// </summary>
    public void SetBallEffectObj( GameObject ball_effect )
    {
        m_ballEffect = ball_effect;
    }

    public void DestroyBallEffect()
    {
        if (m_ballEffect != null)
        {
            Destroy(m_ballEffect);
        }
    }

    public GameObject GetBallEffect()
    {
        return m_ballEffect;
    }

    /// <summary>
    /// Writes every string a board may show into hidden text fields, so the font glyphs are built
    /// before the real boards appear. These are the team's player names, each formatted type label
    /// and the digits 0 to 9.
    /// </summary>
    private void precacheParameterBoardFont(ref Text names_, ref Text types_, ref Text parameters_, Team team_)
    {
        // 名前・種別・数値は同じフォントなので、比較的封入文字が少ない名前で代表しても問題ない
        if (names_ != null)
        {
            foreach (GameObject player in team_.mFieldPlayers)
            {
                names_.text += player.name + "\n";
            }
        }

        // 種別は単純に数と最小文字数とPARAMから導き出せるのでここでは即値や最小文字数指定は廃止
        if (types_ != null)
        {
            foreach (string label in paramTypeLabels)
            {
                types_.text += string.Format(TextDataManager.Change("MSG_MATCH_NOW_T_PARAMETER_02"), label) + "\n";
            }
        }

        // 数値は暫定値
        if (parameters_ != null)
        {
            for (int i = 0; i < 10; i++)
            {
                parameters_.text += i + "\n";
            }
        }
    }

    /// <summary>
    /// Spreads the caching over separate frames, player side first, then opponents, then the
    /// commentary lines, so no single frame builds every glyph.
    /// </summary>
    protected IEnumerator PrecacheFont()
    {
        precacheParameterBoardFont(ref e_PlayerNamesCache, ref e_PlayerParameterTypesCache, ref e_PlayerParametersCache, playerTeam);
        yield return null; // wait for at least 1 frame to give the GPU the chance to load
        precacheParameterBoardFont(ref e_OpposingPlayerNamesCache, ref e_OpposingParameterTypesCache, ref e_OpposingParametersCache, opposingTeam);
        yield return null; // wait for at least 1 frame to give the GPU the chance to load

        // コメントボードもフォント負担をかけるため、同じ様に先読みさせておく
        if (commentaryCache != null && commentaryTexts != null)
        {
            foreach (string command in commentaryTexts)
            {
                commentaryCache.text += string.Format( TextDataManager.Change("MSG_MATCH_NOW_T_COMMENTARY"), command ) + "\n";
            }
        }

        yield return null; // wait for at least 1 frame to give the GPU the chance to load
    }
	protected static void sceneChange(SceneChanger.SceneName name)
    {
        // For example, scene value 45 sets mChangeOutOfGame to false and value 82 sets it to true.
        int sceneName = (int)name;

        // シーン番号の範囲でチュートリアルシーンか 45 - 81
        if (sceneName >= 45 && sceneName <= 81)
        {
            mChangeOutOfGame = false;
        }
        // それ以外はチュートリアルシーンから抜ける
        else
        {
            mChangeOutOfGame = true;
        }

        SceneChanger.Instance.SceneChange(name, true);
    }
}
