/*
 * Simulates one half of a football match and reports it to the server. The two teams are taken
 * from TeamManager, ChanceTimes chance objects are cloned, and the chances are split between the
 * sides by a possession share computed from energy-scaled player stats. Each chance's pattern
 * coroutine is then run in turn, and scores, ratings, scorers, experience and helper data are
 * gathered into private fields. A first half sends a mode-specific start request, and its reply
 * (StartTheGameCallback) plays the first cutscene. A second half sends a save request, and its
 * reply (SaveCallbackMessage) plays the second cutscene. GiveUp forces a one-goal loss and sends
 * an end request instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using A;
using DataBase;
using PlayerAvatar;
using UnityEngine;
using UnityEngine.UI;

/**
 * @class TheGame
 * @brief ゲームモードのコントローラクラス
 *
 * ゲーム進行に関わる全体的な実行順序を統括する
 * 各チャンスの計算処理を行い、
 * その処理結果を取りまとめて次の実行プロセスへ渡す
 */
public class TheGame : MonoBehaviour
{
	/**
	 * @enum MatchType
	 * @brief マッチタイプ一覧
	 */
	public enum MatchType
	{
		/// <summary>
		/// No values are written for the members, so they count up from zero in this order;
		/// inserting a member shifts the value of every member after it.
		/// </summary>
		FriendlyMatch,  // フレンドマッチ
		RepresentationGame,  // 国際試合
		RegulationRepresentationGame,  // 規制試合
		CareerMatch,  // リーグ
		CareerRaidMatch,  // イベント
		GuildMatch  // 大会
	}

	/**
	 * @typedef StartGameCallback
	 * @brief ゲーム開始時要求のコールバック
	 */
	public delegate bool StartGameCallback(bool _result, Core.NetworkMessage _mes = null);

	/**
	 * @typedef GiveUpAfterCallback
	 * @brief 途中で諦める (試合を途中で試合停止させて負けにしてしまう) の際のコールバック
	 */
	public delegate bool GiveUpAfterCallback(Core.NetworkMessage message);

	/**
	 * @field m_startGame
	 * @brief コールバック : ゲーム開始要求
	 */
	private StartGameCallback m_startGame = null;

	/**
	 * @field m_giveupAfter
	 * @brief コールバック : ゲームを途中で終わる
	 */
	private GiveUpAfterCallback m_giveupAfter = null;

    public MatchType matchType;
    /// <summary>
    /// Prefab cloned ChanceTimes times by startingGameSetupChances. Each clone becomes one chance
    /// of the current half and receives its index, its name and both team references.
    /// </summary>
    public FinishPattern finishPatternPreafab;
    /// <summary>
    /// Filled from TeamManager in StartingGame and reassigned in DivideChances and
    /// StartDummyFirstHalfScene. Nearly every later step reads playerTeam and opposingTeam, so both
    /// must be set before PlayTheGame calculates anything.
    /// </summary>
    public Team playerTeam;
    public Team opposingTeam;

    public int CutSceneIndex;

    /// <summary>
    /// Selects which half PlayTheGame computes and which name prefix the chances get. It is set
    /// from outside before StartingGame, forced to true in half-game mode, and switched to false
    /// and back to true by SetGiveUpData.
    /// </summary>
    public bool is2ndHalf;

    /// <summary>
    /// Guards startingGameSetupChances so that chance objects are instantiated once per half.
    /// PlayTheGame clears it only after dispatching its request, so a later half clones a fresh
    /// set.
    /// </summary>
    private bool inGame;

    #region 勝敗報酬の経験値計算に使われるパラメータ
    /// <summary>
    /// The three reward values are written only from a raid-match start reply. saveRatings picks
    /// one of them by MatchData.MatchResult and passes it to EvaluationGrading. In other modes they
    /// keep whatever value they last held.
    /// </summary>
    public int award_win_exp;
    public int award_lose_exp;
    public int award_draw_exp;
    #endregion

    /// <summary>
    /// Sized from the static ChanceTimes, which is initialised before any instance field, so the
    /// array always has five entries.
    /// </summary>
    public int[] CutScenes = new int[ChanceTimes];

	/** 試合時間（前後半45分ずつ） */
	private readonly int m_HalfMinutes = 45;

    #region フィールドプレイヤーと選手控えの数を保持する
    /// <summary>
    /// Loop bounds for the field-player loops in DivideChances and in both rating savers. Those
    /// loops index mFieldPlayers directly, so each team's array must hold at least ten entries.
    /// </summary>
    private readonly int m_fieldPlayerNum = 10;
    /// <summary>
    /// Bench loop bound used by saveRatings. mSubPlayers must hold at least five entries, because
    /// slots 0-4 are read by index.
    /// </summary>
    private readonly int m_subPlayerNum = 5;
    #endregion

	/// <summary>
	/// Name prefixes for the cloned chances, chosen by is2ndHalf; the chance index is appended to
	/// the prefix. For example, the third chance of the second half gets the second prefix followed
	/// by 2.
	/// </summary>
	private readonly string[] m_chancesName = { "1st Half Chance ", "2nd Half Chance " };

    /**
     * @brief 保存通信でエラーが発生した場合に立つフラグ
     */
    private bool messageErrorFlag = false;

    // 試合で借りた助っ人一覧
    public List<CupHelper> cup_helpers = null;
    
    public string mLeagueName = string.Empty;
    /// <summary>
    /// DivideChances adds each half's player chance count to chanceCount on this object. A new
    /// instance is created only when a first half starts, so second-half coach grading sees the
    /// total over both halves.
    /// </summary>
    public PlayerEvaluationGrading mPlayerEvaluationGrading = new PlayerEvaluationGrading();

    // 試合結果シーンのメンバー
    public GameObject[] m_ResultSceneMemberArray = new GameObject[17];

    /**
     * @fn StartingGame
     * @brief ゲームを開始する
	 * @param[in] _cbb   == startGameコールバック
     */
    public void StartingGame(StartGameCallback _cbb)
    {

        // Both teams must already be resolved by TeamManager. If either one is missing, the method
        // returns silently and the callback is never stored or invoked.
        if (TeamManager.FindPlayerTeam != null)
        {
            playerTeam = TeamManager.FindPlayerTeam;
        }
        else
        {
            return;
        }
        if (TeamManager.FindOpposingTeam != null)
        {
            opposingTeam = TeamManager.FindOpposingTeam;
        }
        else
        {
            return;
        }

        // Blocks a second start while one is in progress. Of the code here, only the error
        // branches of the two reply handlers set isStarting back to false.
        if (isStarting)
        {
            return;
        }

        isStarting = true;
		m_startGame = _cbb;

        // A first half clears the scores, stats and evaluation grading. A second half instead
        // snapshots the current score as the first-half score before any second-half goals are
        // added.
        if (!is2ndHalf)
        {
            MatchData.ResetScore();
            MatchData.ResetStats();
			// 評価集計の初期化
			mPlayerEvaluationGrading = new PlayerEvaluationGrading();
        }
        else
        {
            // playerFirstScore and opponentFirstScore are also overwritten by SetGiveUpData, so
            // they hold the first-half score only until a give-up happens.
            playerFirstScore = MatchData.PlayerScore;
            opponentFirstScore = MatchData.OpponentScore;
            MatchData.PlayerFirstHalfScore = MatchData.PlayerScore;
            MatchData.OpponentFirstHalfScore = MatchData.OpponentScore;
        }

        //試合結果シーンのメンバー初期化
        initResultSceneMember();

        // After a failed save, messageErrorFlag skips creating chances here. PlayTheGame then also
        // skips the calculation block but still runs its half-specific branch on the existing
        // Chances.
        if (!messageErrorFlag)
        {
            startingGameSetupChances();
        }

        // The coroutine runs on this component, which survives scene loads, so the calculation
        // continues while cutscene scenes are loaded.
        StartCoroutine(PlayTheGame());
    }

	/// <summary>
	/// 試合開始通信のコールバック
	/// </summary>
	/// <param name="message">メッセージ情報</param>
	/// <returns>処理結果</returns>
	private bool StartTheGameCallback(Core.NetworkMessage message)
    {
        // エラー判定
        if (!message.IsSuccess || message.Status != 0)
        {
            // A transport failure or any non-zero status aborts the start: the start guard and
            // fade lock are released, the preloaded cutscene is dropped, and the caller's callback
            // decides the return value.
            isStarting = false;
            GameStateManager.isFadeLock = false;
            CutScene.DeleteLoadScene();

            return m_startGame.Invoke(false, message);
        }

        // 勝敗報酬の経験値を保持する
        switch (message.Api)
        {
            // Only raid starts carry win, lose and draw experience rewards. Friend starts return a
            // transaction key that SaveFriendlyMatch must send back later. The other APIs need
            // nothing from the reply.
            case Common.ApiType.StartCareerMatch:
                break;
            case Common.ApiType.StartCareerRaidMatch:
                // The Api value selects the concrete reply class, so the as-cast reads the three
                // reward fields from the matching message type.
                Network.MessageMatchResultDetail startAltMatch = message as Network.MessageMatchResultDetail;
                award_win_exp = startAltMatch.mResult1;
                award_lose_exp = startAltMatch.mResult2;
                award_draw_exp = startAltMatch.mResult3;
                break;
            case Common.ApiType.StartCupMatch:
                break;
            case Common.ApiType.StartGuildCupMatch:
                break;
            case Common.ApiType.StartFriendMatch:
                StartFriendMatch startFriendMatch = message as StartFriendMatch;
                // 発行されたトランザクションキーを保存時に渡す
                transaction_key = startFriendMatch.transaction_key;
                break;
            default:
                break;
        }

		// The caller is told of success before the cutscene coroutine starts; the value the
		// callback returns is ignored here.
		m_startGame.Invoke(true, null);

        // Clearing the rematch flag means that the next StartCareerMatch takes a fresh transaction
        // key from CareerDataManager, unless rematches are disabled.
        GameStateManager.mIsReMatch = false;

        // The cutscene named in PlayTheGame by CutScene.LoadScene is waited for and played by
        // startGame.
        StartCoroutine(startGame());
        return true;
    }

    /// <summary>
    /// 前半のカットシーンを読み込み、読み込み完了後に再生する
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator startGame()
    {
        // Waits for the loading-scene coroutine to finish before polling for the cutscene scene.
        yield return StartCoroutine(LoadMotionScene.PlayTheScene());

        // Polls once per frame until the scene for the first first-half chance's finish pattern
        // reports loaded. The name must match the one passed to CutScene.LoadScene in PlayTheGame.
        while (!SceneChanger.Instance.IsLoaded(CutScene.GetSceneName(MatchData.FirstHalfChances[0].FinishPatternID)))
        {
            yield return 0;
        }

        //ムービーオブジェクト描画前に外観更新させておく
        AvatarGenerator.Instance.ForceGenerateAll();
        // Avatars are regenerated and the stadium enabled before the scene plays, so that the
        // first frame shows the current appearances.
        StadiumManager.SetActive(true);
        CutScene.PlayLoadedScene(MatchData.FirstHalfChances[0].FinishPatternID);
    }

    /// <summary>
    /// シーン切り替えで破棄されないようにする
    /// </summary>
    private void Awake()
    {
        // Keeping the controller alive across scene loads lets its coroutines and the callbacks
        // held by pending network messages still reach this instance after cutscene scenes load.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// 試合結果シーンのメンバーを解放する
    /// </summary>
    private void OnDestroy()
    {
        // Drops the references to the result-scene members so that they are not held after the
        // controller goes away.
        ReleaseResultSceneMember();
    }

    /// <summary>
    /// ダミーシーンを再生する
    /// </summary>
    private void StartDummyFirstHalfScene()
    {
        // Reached as the default branch of the second-half save switch. It resets the score,
        // re-reads both teams and runs PlayTheGame again with is2ndHalf left as it is.
        MatchData.ResetScore();

        playerTeam = TeamManager.FindPlayerTeam;
        opposingTeam = TeamManager.FindOpposingTeam;

        // This call comes before PlayTheGame clears inGame, so startingGameSetupChances does
        // nothing here and the existing chance objects are used again.
        startingGameSetupChances();
        StartCoroutine(PlayTheGame());
    }

    /// <summary>
    /// ゲーム開始時のチャンス準備を行う
    /// </summary>
    private void startingGameSetupChances()
    {
        // Skipped while inGame is true, so repeated starts within the same half reuse the clones
        // already in Chances.
        if (!inGame)
        {
            inGame = true;

            // Index 1 names second-half clones and index 0 first-half clones; the name is used
            // only for identifying the object.
            string setupStr = is2ndHalf ? m_chancesName[1] : m_chancesName[0];

            for (int i = 0; i < ChanceTimes; i++)
            {
                // Each clone gets its slot index and both team references. DivideChances later
                // decides which side attacks in each one.
                Chances[i] = Instantiate(finishPatternPreafab, Vector3.zero, Quaternion.identity) as FinishPattern;
                Chances[i].ChanceIndex = i;
                Chances[i].name = setupStr + i;
                Chances[i].playerTeam = playerTeam;
                Chances[i].opposingTeam = opposingTeam;
            }
        }
    }

    /// <summary>
    /// ゲームを開始する
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator PlayTheGame()
    {
        // Keeps the device screen awake through the calculation and cutscenes. The loading circle
        // stays up until the end of this coroutine.
        UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameStateManager.GetInstance().SetProgressActive(false);
        GameStateManager.GetInstance().SetLoadingCircle(true, true);

        // Waits one frame at a time until TeamManager has finished building the team models that
        // the stat and rating reads below depend on.
        while (!TeamManager.mInstance.IsTeamManagerSettingFinishWithModel)
        {
            yield return false;
        }

        //念のため
        RenderPlayer.mInstance.ClearRequest();

        // Half-game mode always plays only a second half. It forces is2ndHalf and a fixed starting
        // score whatever the caller set.
        if (mIsHalfGame)
        {
            is2ndHalf = true;
            MatchData.PlayerScore = 0;
            MatchData.OpponentScore = 2;
            MatchData.OpponentFirstHalfScore = 2;   // 0-2の状態から後半スタートである事にする
        }

        if (!messageErrorFlag)
        {
            // In a normal first half, league, cup and guild modes hand the teams and rented
            // helpers to MatchInfoStocker. The yield then waits one frame before the calculation.
            if (!mIsHalfGame)
            {
                switch (GameStateManager.mGameMode)
                {
                    case GameStateManager.GameMode.Career:
                    case GameStateManager.GameMode.Cup:
                    case GameStateManager.GameMode.Guild:
                        MatchInfoStocker.GetInstance().SetPlayerTeam(playerTeam);
                        MatchInfoStocker.GetInstance().SetOpposingTeam(opposingTeam);
                        MatchInfoStocker.GetInstance().SetHelperResultData(cup_helpers);
                        break;
                    default:
                        break;
                }

                yield return true;
            }

            // Team assignment must come before ResetRatings and the per-chance calculation,
            // because each chance reads the attacking team and the goalkeeper it faces.
            DivideChances(playerTeam, opposingTeam);

            // Attaches evaluation logs to players that lack one, with the starter flag set from
            // the current half.
            ResetRatings();

            // 各チャンスの結果を計算する
            for (int i = 0; i < ChanceTimes; ++i)
            {
                // Chances run one after another, and each waits for its pattern coroutine.
                // Anything one chance writes to MatchData is in place before the next chance
                // begins.
                yield return StartCoroutine(CalculateTheResult(i));
            }
        }

        if (!is2ndHalf)  // Calculate First Half
        {
            // First-half branch: it prepares the cutscene, stores the results for the result
            // screen, and then sends the mode's start request.
            TeamManager.mInstance.ResetAnimationState();
            TeamManager.mInstance.ReadyForCutScene();

            //　渡す情報は準備が終わった段階で退避しておく
            for (int j = 0; j < ChanceTimes; j++)
            {
                // Copying the references into MatchData keeps the first-half chances available
                // after the next half's clones overwrite the Chances slots.
                MatchData.FirstHalfChances[j] = Chances[j];
            }
            // Loading begins here; startGame later waits for this same scene name before playing
            // it.
            CutScene.LoadScene(MatchData.FirstHalfChances[0].FinishPatternID);

            // ゴールシーンかどうかの判定用ステート
            CutScene.isGoalScene = false;

            // BGMを再生する
            Sound.Play(Sound.BGM.ID_003, true);

            // フェードロックを解除する
            GameStateManager.isFadeLock = false;

            //　リザルト画面へ渡すステータス情報を整形・ストックする
            MatchData.MatchResult = MatchData.JudgeResult();
            // MatchResult must be judged before saveRatings, which picks the reward experience
            // from it.
            SaveRatings();
            SaveRatingsOpponent();
            // The scorer lists built here are sent with the start request; the second half
            // rebuilds them with the final goals.
            SetSendingPlayerScorerData();
            SetSendingOpposingScorerData();

            //　アニメーションの行われたチャンスでポゼッションに関する情報処理
            foreach (FinishPattern item in MatchData.FirstHalfChances)
            {
                if (item.team == playerTeam)
                {
                    MatchData.PlayerStats.possessionCount++;
                }
                else
                {
                    MatchData.OpponentStats.possessionCount++;
                }
            }

            // 試合結果の計算の為にデータ整形を行う
            setSendingMatchResultData(is2ndHalf);

            //　対戦経過情報としてまとめられたデータを送信する
            switch (GameStateManager.mGameMode)
            {
                case GameStateManager.GameMode.Career:
                    StartCareerMatch(playerTeam);
                    break;
                case GameStateManager.GameMode.Cup:
                    StartCupMatch(playerTeam);
                    break;
                case GameStateManager.GameMode.Guild:
                    StartGuildCupMatch(playerTeam);
                    break;
                case GameStateManager.GameMode.FriendlyMatch:
                    StartFriendlyMatch();
                    break;
                default:
                    break;
            }
        }
        else  // Calculate Second Half
        {
            //　渡す情報は準備が終わった段階で退避しておく
            for (int j = 0; j < ChanceTimes; j++)
            {
                // Kept in MatchData for PlayTheGameSecondHalf, which waits for the scene of
                // SecondHalfChances[0].
                MatchData.SecondHalfChances[j] = Chances[j];
            }
            CutScene.LoadScene(MatchData.SecondHalfChances[0].FinishPatternID);

            //　リザルトへ渡す情報
            MatchData.OpponentTeamName = opposingTeam.mTeamName;
            MatchData.MatchResult = MatchData.JudgeResult();

            // Half-game mode skips coach grading and both rating saves, so the MatchData ratings
            // keep their earlier values.
            if(!mIsHalfGame)
            {
                // 監督評価
                CoachEvaluationGrading playerCoachGarding = new CoachEvaluationGrading(mPlayerEvaluationGrading.chanceCount);
                // 選手個人の評価を行う
                playerCoachGarding.Grading(playerTeam);
                //　リザルトへわたす試合内容の情報を整形しておく(SecondHalf)
                SaveRatings();
                SaveRatingsOpponent();
            }
            // Experience, helper and scorer lists are rebuilt from the final player state.
            // SetupStatsInfo then adds the second-half possessions to the first-half counts.
            SetSendingExpData();
            SetHelperResultData();
            SetSendingPlayerScorerData();
            SetSendingOpposingScorerData();
            SetupStatsInfo();

            // Passes true, so the final ratings and experience go to MatchInfoStocker; this must
            // follow SaveRatings and SetSendingExpData.
            setSendingMatchResultData(is2ndHalf);

            // リザルトシーンで選手に関するデータ渡しと初期化に使われるテーブル
            MatchData.SetupResultTable();

            // The player team's evaluation logs are removed only after ratings and stats have been
            // read. The next match's ResetRatings then attaches fresh logs with new starter flags.
            RemovePlayersEvaluationLog();
             
            // 各モードによって、保存の通信を行う
            switch (GameStateManager.mGameMode)
            {
                case GameStateManager.GameMode.Career:
                    SaveDummyCareerMatch(playerTeam);
                    break;
                case GameStateManager.GameMode.Cup:
                    SaveCupMatch(playerTeam);
                    break;
                case GameStateManager.GameMode.Guild:
                    SaveGuildCupMatch(playerTeam);
                    break;
                case GameStateManager.GameMode.FriendlyMatch:
                    SaveFriendlyMatch();
                    break;
                // Opening mode saves nothing and plays the second-half cutscene straight away.
                case GameStateManager.GameMode.Opening:
                    StartCoroutine(PlayTheGameSecondHalf());
                    break;
                default:
                    StartDummyFirstHalfScene();
                    break;
            }
        }

        // Cleared after the request is dispatched, so the next half clones a new set of chances.
        inGame = false;

		yield return true;

        // One frame passes after the dispatch before the loading circle is hidden.
        GameStateManager.GetInstance().SetLoadingCircle(false, true);
    }

    /// <summary>
    /// 送信用の試合結果情報をセットアップする
    /// </summary>
    private void setSendingMatchResultData(bool is_2nd_half, bool is_giveup = false)
    {
        // League, cup and guild modes record the teams, rented helpers and helper user ids.
        // Friendly and opening modes need nothing, and any other mode falls through the switch.
        switch(GameStateManager.mGameMode)
        {
            case GameStateManager.GameMode.Career:
            case GameStateManager.GameMode.Cup:
            case GameStateManager.GameMode.Guild:
                var helperUserIds = getUseFrienduserIds(playerTeam);
                MatchInfoStocker.GetInstance().
                    SetMatchTeamData(playerTeam, opposingTeam, cup_helpers, helperUserIds);
                break;
            case GameStateManager.GameMode.FriendlyMatch: break;  // 特別な処理は不要
            case GameStateManager.GameMode.Opening: break;  // 特別な処理は不要
        }

        // Copies the scores, formations and counters into private fields. The start, save and
        // give-up request builders read these fields afterwards.
        playerScore = MatchData.PlayerScore;
        opponentScore = MatchData.OpponentScore;
        playerFormation = playerTeam.mOriginalFormationID;
        opponentFormation = opposingTeam.mOriginalFormationID;
        playerPossessionCnt = MatchData.PlayerStats.possessionCount;
        opponentPossessionCnt = MatchData.OpponentStats.possessionCount;
        playerSkillCnt = MatchData.PlayerStats.skillCount;
        opponentSkillCnt = MatchData.OpponentStats.skillCount;
        playerShootCnt = MatchData.PlayerStats.shootCount;
        opponentShootCnt = MatchData.OpponentStats.shootCount;
        playerSetPlayCnt = MatchData.PlayerStats.setPlayCount;
        opponentSetPlayCnt = MatchData.OpponentStats.setPlayCount;

        // Possession goes to MatchInfoStocker only for guild matches and stays null for other
        // modes. The private count fields still hold the real values that the request messages
        // send.
        int? sendPlayerPossessionCnt = null;
        int? sendOpponnetPossessionCnt = null;

        // ギルド大会の場合のみポゼッションを送信する
        if(GameStateManager.mGameMode ==  GameStateManager.GameMode.Guild)
        {
            // On a guild give-up both possession counts are zeroed. The zeroes also land in the
            // private fields that GiveUpGuild sends.
            if (is_giveup)
            {
                // 放棄時はポゼッションを0にする
                playerPossessionCnt = 0;
                opponentPossessionCnt = 0;
            }

            sendPlayerPossessionCnt = playerPossessionCnt;
            sendOpponnetPossessionCnt = opponentPossessionCnt;
        }

        // 試合結果の計算の為にデータ整形を行う
        if (mIsHalfGame)
        {
        }
        else if (is_giveup)
        {
            // Outside half-game mode, which records nothing here, a give-up passes the cleared
            // ratings and experience with the give-up flag set to true.
            MatchInfoStocker.GetInstance().SetMatchParamData(
                playerScore, opponentScore,
                sendPlayerPossessionCnt, sendOpponnetPossessionCnt,
                MatchData.PlayerRatings, sendingExpData, true);
        }
        else if (!is_2nd_half)
        {
            // In a first half, ratings and experience are not final yet, so null is passed for
            // both.
            MatchInfoStocker.GetInstance().SetMatchParamData(
                playerScore, opponentScore,
                sendPlayerPossessionCnt, sendOpponnetPossessionCnt,
                null, null, false);
        }
        else
        {
            // A completed second half passes the final player ratings and experience with the
            // give-up flag false.
            MatchInfoStocker.GetInstance().SetMatchParamData(
                playerScore, opponentScore,
                sendPlayerPossessionCnt, sendOpponnetPossessionCnt,
                MatchData.PlayerRatings, sendingExpData, false);
        }

        // Rebuilt on every call, holding one entry: the footballer master's database name mapped
        // to its version. League, cup and guild requests send it.
        checkMasterVersions = new Dictionary<string, int>();
        // 選手データ
        checkMasterVersions.Add(
            DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.GetDatabaseName(),
            DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.GetMasterVersion());
    }

    /// <summary>
    /// リザルト用のスタッツ情報を設定する
    /// </summary>
    private void SetupStatsInfo()
    {
        // Fills the result-screen fields of each side's TeamStats from MatchData, first the
        // player's side and then, through the same local, the opponent's.
        MatchData.TeamStats stats = MatchData.PlayerStats;
        stats.score = MatchData.PlayerScore;
        stats.formationId = playerTeam.mOriginalFormationID;
        stats.ratings = MatchData.PlayerRatings;
        stats.goals = MatchData.PlayerGoals;
        stats.goalTimes = MatchData.PlayerGoalTimes;
        stats = MatchData.OpponentStats;
        stats.score = MatchData.OpponentScore;
        stats.formationId = opposingTeam.mOriginalFormationID;
        stats.ratings = MatchData.OpponentRatings;
        stats.goals = MatchData.OpponentGoals;
        stats.goalTimes = MatchData.OpponentGoalTimes;

        // Second-half possessions are added on top of the first-half counts. For example, 3
        // first-half and 2 second-half player chances give a player total of 5 out of 10.
        foreach (FinishPattern item in MatchData.SecondHalfChances)
        {
            if (item.team == playerTeam)
            {
                MatchData.PlayerStats.possessionCount++;
            }
            else
            {
                MatchData.OpponentStats.possessionCount++;
            }
        }
    }

    /// <summary>
    /// リーグ戦の試合開始を通知する
    /// </summary>
    private void StartCareerMatch(Team _playerTeam)
    {
        // A new key is taken from CareerDataManager unless this is an allowed rematch. In that
        // case the key already held in transaction_key is reused.
        if (GameStateManager.IsDisableRematch || !GameStateManager.mIsReMatch)
        {
            transaction_key = CareerDataManager.Instance.mTransactionKey;
        }
        // Official and friend league matches send MessageMatchResult with the league id. Raid
        // matches send MessageMatchResultDetail with the raid league id, and its reply carries the
        // reward experience. Any other type sends nothing.
        switch (GameStateManager.mIsCareerMatchType)
        {
            case GameStateManager.CareerMatchType.Official:
            case GameStateManager.CareerMatchType.Friend:
                // A fresh MatchRecord is passed with each request.
                match_status_obj = new MatchRecord();
                // Line-up ids come from getMatchRequest; helpers and empty slots are sent as null.
                MatchRequest id_data = getMatchRequest(_playerTeam);
                new Network.MessageMatchResult(
					StartTheGameCallback,
					transaction_key,
					CareerDataManager.Instance.GetLeagueId(),
					TeamManager.mInstance.GetNewMainDeckNum(),
					playerScore,
					opponentScore,
					sendingPlayerScorerData,
					sendingOpposingScorerData,
					playerFormation,
					opponentFormation,
					playerPossessionCnt,
					opponentPossessionCnt,
					playerSkillCnt,
					opponentSkillCnt,
					playerShootCnt,
					opponentShootCnt,
					playerSetPlayCnt,
					opponentSetPlayCnt,
					MatchData.PlayerRatings,
					MatchData.OpponentRatings,
					match_status_obj,
					checkMasterVersions,
					id_data.id_1,
					id_data.id_2,
					id_data.id_3,
					id_data.id_4,
					id_data.id_5,
					id_data.id_6,
					id_data.id_7,
					id_data.id_8,
					id_data.id_9,
					id_data.id_10,
					id_data.keeper_id,
					id_data.id_bench_1,
					id_data.id_bench_2,
					id_data.id_bench_3,
					id_data.id_bench_4,
					id_data.id_bench_5
				).Send();
				break;
            case GameStateManager.CareerMatchType.Raid:
                match_status_obj = new MatchRecord();
                id_data = getMatchRequest(_playerTeam);
                // Same fields as the official request; only the message class and the raid league
                // id differ.
                new Network.MessageMatchResultDetail(
					StartTheGameCallback,
					transaction_key,
					CareerDataManager.Instance.GetLeagueRaidId(),
					TeamManager.mInstance.GetNewMainDeckNum(),
					playerScore,
					opponentScore,
					sendingPlayerScorerData,
					sendingOpposingScorerData,
					playerFormation,
					opponentFormation,
					playerPossessionCnt,
					opponentPossessionCnt,
					playerSkillCnt,
					opponentSkillCnt,
					playerShootCnt,
					opponentShootCnt,
					playerSetPlayCnt,
					opponentSetPlayCnt,
					MatchData.PlayerRatings,
					MatchData.OpponentRatings,
					match_status_obj,
					checkMasterVersions,
					id_data.id_1,
					id_data.id_2,
					id_data.id_3,
					id_data.id_4,
					id_data.id_5,
					id_data.id_6,
					id_data.id_7,
					id_data.id_8,
					id_data.id_9,
					id_data.id_10,
					id_data.keeper_id,
					id_data.id_bench_1,
					id_data.id_bench_2,
					id_data.id_bench_3,
					id_data.id_bench_4,
					id_data.id_bench_5
				).Send();
				break;
			default:
				break;
		}
    }

    /// <summary>
    /// 大会の試合開始を通知する
    /// </summary>
    private void StartCupMatch(Team _playerTeam)
    {
        // Tutorial cups skip the network entirely. The success path of StartTheGameCallback is
        // mirrored by hand: the callback is invoked, the rematch flag cleared and the cutscene
        // started.
        if (GameStateManager.mCurrentCupData.cup_type == CupType.TUTORIAL)
        {
            // 通信を行わずコールバックを直接呼ぶ
            m_startGame.Invoke(true);
            GameStateManager.mIsReMatch = false;

            StartCoroutine(startGame());
            return;
        }

        // The entry cup for the current cup type supplies the cup type, schedule value and phase
        // id for the request. Only the four listed types send a request; any other sends nothing.
        CurrentCup entryCup = GameStateManager.mCurrentCupData.possibilityCupInfo.GetEntryCup((int)GameStateManager.mCurrentCupData.cup_type);

        switch((CupType)entryCup.cup_type)
        {
            case CupType.CUP:
            case CupType.REGULATION:
            case CupType.CHALLENGE:
            case CupType.BEGINNER:
                // The cup transaction key is stored in the field so that SaveCupMatch and
                // GiveUpCup can send it back later.
                transaction_key = GameStateManager.mCurrentCupData.transactionKey;

                match_status_obj = new MatchRecord();
                MatchRequest id_data = getMatchRequest(_playerTeam);
                // The helper owners' user ids, or null when no rented player is in the team.
                List<int> id_data_help_ids = getUseFrienduserIds(_playerTeam);
                // The lambda forwards the reply to StartTheGameCallback, which handles errors and
                // plays the first-half cutscene.
                new MessageContestLineupPenaltyMiss(
					(Core.NetworkMessage message) =>
					{
						return StartTheGameCallback(message);
					},
					entryCup.cup_type, // CupType union_type,

					entryCup.target_schedule_value, // long? target_schedule_value,
					entryCup.target_phase_id, // long? target_phase_id,
					transaction_key, // string trans_key,
					playerScore, // long? my_score,
					opponentScore, // long? enemy_score,
					sendingPlayerScorerData, // List<ScorerFootballer> my_scorer_footballer,
					sendingOpposingScorerData, // List<ScorerFootballer> enemy_scorer_footballer,
					playerFormation, // long? my_formation_id,
					opponentFormation, // long? enemy_formation_id,
					playerPossessionCnt, // long? my_possession_time,
					opponentPossessionCnt, // long? enemy_possession_time,
					playerSkillCnt, // long? my_skill_count,
					opponentSkillCnt, // long? enemy_skill_count,
					playerShootCnt, // long? my_shot_count,
					opponentShootCnt, // long? enemy_shot_count,
					playerSetPlayCnt, // long? my_setplay_count,
					opponentSetPlayCnt, // long? enemy_setplay_count,
					MatchData.PlayerRatings, // List<Rating> match_result_rating_list,
					MatchData.OpponentRatings, // List<Rating> cup_enemy_rating_list,
					match_status_obj, // match_status match_status,
					checkMasterVersions, // Dictionary<string, int> check_master_versions,
					id_data.id_1, // long? main_userfootball_id_1,
					id_data.id_2, // long? main_userfootball_id_2,
					id_data.id_3, // long? main_userfootball_id_3,
					id_data.id_4, // long? main_userfootball_id_4,
					id_data.id_5, // long? main_userfootball_id_5,
					id_data.id_6, // long? main_userfootball_id_6,
					id_data.id_7, // long? main_userfootball_id_7,
					id_data.id_8, // long? main_userfootball_id_8,
					id_data.id_9, // long? main_userfootball_id_9,
					id_data.id_10, // long? main_userfootball_id_10,
					id_data.keeper_id, // long? main_userfootball_id_11,
					id_data.id_bench_1, // long? main_userfootball_id_12,
					id_data.id_bench_2, // long? main_userfootball_id_13,
					id_data.id_bench_3, // long? main_userfootball_id_14,
					id_data.id_bench_4, // long? main_userfootball_id_15,
					id_data.id_bench_5, // long? main_userfootball_id_16,

					id_data_help_ids // List<int> use_frienduser_ids
				).Send();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ギルド大会の試合開始を通知する
    /// </summary>
    private void StartGuildCupMatch(Team _playerTeam)
    {
        // The guild key is stored in the field so that SaveGuildCupMatch and GiveUpGuild send the
        // same key.
        transaction_key = UnionCupDataManager.mTransactionKey;

        match_status_obj = new MatchRecord();
        MatchRequest id_data = getMatchRequest(_playerTeam);
        List<int> id_data_help_ids = getUseFrienduserIds(_playerTeam);
        // Same line-up and stat payload as the cup start, keyed by the guild cup day instead of
        // the cup schedule and phase.
        new MessageContestLineupPenaltyResult(
			(Core.NetworkMessage message) =>
			{
				return StartTheGameCallback(message);
			},
			UnionCupDataManager.mGuildCupDay, // long guild_cup_date,
			transaction_key, // string trans_key,
			playerScore, // long? my_score,
			opponentScore, // long? enemy_score,
			sendingPlayerScorerData, // List<ScorerFootballer> my_scorer_footballer,
			sendingOpposingScorerData, // List<ScorerFootballer> enemy_scorer_footballer,
			playerFormation, // long? my_formation_id,
			opponentFormation, // long? enemy_formation_id,
			playerPossessionCnt, // long? my_possession_time,
			opponentPossessionCnt, // long? enemy_possession_time,
			playerSkillCnt, // long? my_skill_count,
			opponentSkillCnt, // long? enemy_skill_count,
			playerShootCnt, // long? my_shot_count,
			opponentShootCnt, // long? enemy_shot_count,
			playerSetPlayCnt, // long? my_setplay_count,
			opponentSetPlayCnt, // long? enemy_setplay_count,
			MatchData.PlayerRatings, // List<Rating> match_result_rating_list,
			MatchData.OpponentRatings, // List<Rating> cup_enemy_rating_list,
			match_status_obj, // match_status match_status,
			checkMasterVersions, // Dictionary<string, int> check_master_versions,
			id_data.id_1, // long? main_userfootball_id_1,
			id_data.id_2, // long? main_userfootball_id_2,
			id_data.id_3, // long? main_userfootball_id_3,
			id_data.id_4, // long? main_userfootball_id_4,
			id_data.id_5, // long? main_userfootball_id_5,
			id_data.id_6, // long? main_userfootball_id_6,
			id_data.id_7, // long? main_userfootball_id_7,
			id_data.id_8, // long? main_userfootball_id_8,
			id_data.id_9, // long? main_userfootball_id_9,
			id_data.id_10, // long? main_userfootball_id_10,
			id_data.keeper_id, // long? main_userfootball_id_11,
			id_data.id_bench_1, // long? main_userfootball_id_12,
			id_data.id_bench_2, // long? main_userfootball_id_13,
			id_data.id_bench_3, // long? main_userfootball_id_14,
			id_data.id_bench_4, // long? main_userfootball_id_15,
			id_data.id_bench_5, // long? main_userfootball_id_16,

			id_data_help_ids // List<int> use_frienduser_ids
		).Send();
    }

    /// <summary>
    /// フレンド試合のマッチ情報開始時設定
    /// </summary>
    private void StartFriendlyMatch()
    {
        // Only the opponent's user id is sent. The reply's transaction key is stored by
        // StartTheGameCallback for the later save.
        int user_id = MatchSceneData.GetInstance().m_FriendlyMatchOpponentData.user.user_id;

        new StartFriendMatch((Core.NetworkMessage message) =>
            {
                return StartTheGameCallback(message);
            }, user_id).Send();
    }

    /// <summary>
    /// リーグ戦の試合結果を保存する
    /// </summary>
    private void SaveDummyCareerMatch(Team _playerTeam)
    {
        // Both league ids are read up front; the switch below decides which one is sent.
        int leagueID = CareerDataManager.Instance.GetLeagueId();
        int raidLeagueID = CareerDataManager.Instance.GetLeagueRaidId();
        int matchtype = (int)CareerDataManager.Instance.mOpponentType;
        // For an NPC opponent with a source record, exid is that NPC id; otherwise it is the
        // opposing team's user id.
        int exid = 0;
        if (opposingTeam.mUserOrNPC == OpponentType.NPC && opposingTeam.mNpcTeamSource != null)
        {
            exid = opposingTeam.mNpcTeamSource.id;
        }
        else
        {
            exid = opposingTeam.mTeamSource.user.user_id;
        }
        // Line-up ids are taken after the match, so substitutions made during play are reflected.
        MatchRequest id_data = getMatchRequest(_playerTeam);
        switch (GameStateManager.mIsCareerMatchType)
        {
            case GameStateManager.CareerMatchType.Official:
            case GameStateManager.CareerMatchType.Friend:
                match_status_obj = new MatchRecord();
                // The official and friend save sends the league id, opponent type and exid
                // together with the experience data. Its reply is handled under
                // SaveDummyCareerMatch.
                new WEB05_API_CampaignEndGradeup(
					SaveCallbackMessage,
					this.transaction_key,
					leagueID,
					matchtype,
					exid,
					playerScore,
					opponentScore,
                    sendingPlayerScorerData,
                    sendingOpposingScorerData,
					playerFormation,
					opponentFormation,
					playerPossessionCnt,
					opponentPossessionCnt,
					playerSkillCnt,
					opponentSkillCnt,
					playerShootCnt,
					opponentShootCnt,
					playerSetPlayCnt,
					opponentSetPlayCnt,
					MatchData.PlayerRatings,
					MatchData.OpponentRatings,
					sendingExpData,
					match_status_obj,
					checkMasterVersions,
					id_data.id_1,
					id_data.id_2,
					id_data.id_3,
					id_data.id_4,
					id_data.id_5,
					id_data.id_6,
					id_data.id_7,
					id_data.id_8,
					id_data.id_9,
					id_data.id_10,
					id_data.keeper_id,
					id_data.id_bench_1,
					id_data.id_bench_2,
					id_data.id_bench_3,
					id_data.id_bench_4,
					id_data.id_bench_5
				).Send();
				break;
            case GameStateManager.CareerMatchType.Raid:
                match_status_obj = new MatchRecord();
                // The raid save sends the raid league id and no opponent type or exid.
                new WEB05_API_CampaignEndInfinity(
					SaveCallbackMessage,
					this.transaction_key,
					raidLeagueID,
					playerScore,
					opponentScore,
					sendingPlayerScorerData,
					sendingOpposingScorerData,
					playerFormation,
					opponentFormation,
					playerPossessionCnt,
					opponentPossessionCnt,
					playerSkillCnt,
					opponentSkillCnt,
					playerShootCnt,
					opponentShootCnt,
					playerSetPlayCnt,
					opponentSetPlayCnt,
					MatchData.PlayerRatings,
					MatchData.OpponentRatings,
					sendingExpData,
					match_status_obj,
					checkMasterVersions,
					id_data.id_1,
					id_data.id_2,
					id_data.id_3,
					id_data.id_4,
					id_data.id_5,
					id_data.id_6,
					id_data.id_7,
					id_data.id_8,
					id_data.id_9,
					id_data.id_10,
					id_data.keeper_id,
					id_data.id_bench_1,
					id_data.id_bench_2,
					id_data.id_bench_3,
					id_data.id_bench_4,
					id_data.id_bench_5
				).Send();
				break;
			default:
				break;
		}
    }

    /// <summary>
    /// 大会の試合結果を保存する
    /// </summary>
    private void SaveCupMatch(Team _playerTeam)
    {
        // Tutorial cups update the locally held cup result instead of saving to the server, then
        // report success and play the second half.
        if (GameStateManager.mCurrentCupData.cup_type == CupType.TUTORIAL)
        {
            // チュートリアル制御
            setTutorialCupResult();

            //登録を行わずコールバック
            m_startGame.Invoke(true);

            StartCoroutine(PlayTheGameSecondHalf());
            return;
        }

        // Resolves the same entry cup as StartCupMatch, so the cup type, schedule and phase match
        // the start request.
        CurrentCup entryCup = GameStateManager.mCurrentCupData.possibilityCupInfo.GetEntryCup((int)GameStateManager.mCurrentCupData.cup_type);

        switch ((CupType)entryCup.cup_type)
        {
            case CupType.CUP:
            case CupType.REGULATION:
            case CupType.CHALLENGE:
            case CupType.BEGINNER:
                match_status_obj = new MatchRecord();
                MatchRequest id_data = getMatchRequest(_playerTeam);
                // Unlike the start request, the save also sends helperResultData and
                // sendingExpData. transaction_key is the value stored when this cup match was
                // started.
                new WEB05_API_CampaignEnd(
					SaveCallbackMessage,
					transaction_key,
					entryCup.cup_type,
					entryCup.target_schedule_value,
					entryCup.target_phase_id,
					playerScore,
					opponentScore,
					sendingPlayerScorerData,
					sendingOpposingScorerData,
					playerFormation,
					opponentFormation,
					playerPossessionCnt,
					opponentPossessionCnt,
					playerSkillCnt,
					opponentSkillCnt,
					playerShootCnt,
					opponentShootCnt,
					playerSetPlayCnt,
					opponentSetPlayCnt,
					MatchData.PlayerRatings,
					MatchData.OpponentRatings,
					helperResultData,
					sendingExpData,
					match_status_obj,
					checkMasterVersions,
					id_data.id_1,
					id_data.id_2,
					id_data.id_3,
					id_data.id_4,
					id_data.id_5,
					id_data.id_6,
					id_data.id_7,
					id_data.id_8,
					id_data.id_9,
					id_data.id_10,
					id_data.keeper_id,
					id_data.id_bench_1,
					id_data.id_bench_2,
					id_data.id_bench_3,
					id_data.id_bench_4,
					id_data.id_bench_5
				).Send();
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// ギルド大会の試合結果を保存する
    /// </summary>
    private void SaveGuildCupMatch(Team _playerTeam)
    {
        // Same payload as the cup save, keyed by the guild cup day; the reply is handled under
        // SaveGuildCupMatch.
        match_status_obj = new MatchRecord();
        MatchRequest id_data = getMatchRequest(_playerTeam);
        new Network.MessageEndGuildCupMatch(
			SaveCallbackMessage,
			transaction_key,
			UnionCupDataManager.mGuildCupDay,
			playerScore,
			opponentScore,
			sendingPlayerScorerData,
			sendingOpposingScorerData,
			playerFormation,
			opponentFormation,
			playerPossessionCnt,
			opponentPossessionCnt,
			playerSkillCnt,
			opponentSkillCnt,
			playerShootCnt,
			opponentShootCnt,
			playerSetPlayCnt,
			opponentSetPlayCnt,
			MatchData.PlayerRatings,
			MatchData.OpponentRatings,
			helperResultData,
			sendingExpData,
			match_status_obj,
			checkMasterVersions,
			id_data.id_1,
			id_data.id_2,
			id_data.id_3,
			id_data.id_4,
			id_data.id_5,
			id_data.id_6,
			id_data.id_7,
			id_data.id_8,
			id_data.id_9,
			id_data.id_10,
			id_data.keeper_id,
			id_data.id_bench_1,
			id_data.id_bench_2,
			id_data.id_bench_3,
			id_data.id_bench_4,
			id_data.id_bench_5
		).Send();
    }

    /// <summary>
    /// フレンド試合の試合結果を保存する
    /// </summary>
    private void SaveFriendlyMatch()
    {
        // Friendly saves send the opponent id and match figures but no line-up ids, helper data or
        // master versions.
        int user_id = MatchSceneData.GetInstance().m_FriendlyMatchOpponentData.user.user_id;

        // transaction_key here is the one returned by the friend-match start reply.
        new Network.MessageEndCupMatch(
            (Core.NetworkMessage message) => {
                return SaveCallbackMessage(message);
            },
            transaction_key,
            user_id,
            playerScore,
            opponentScore,
            sendingPlayerScorerData,
            sendingOpposingScorerData,
            playerFormation,
            opponentFormation,
            playerPossessionCnt,
            opponentPossessionCnt,
            playerSkillCnt,
            opponentSkillCnt,
            playerShootCnt,
            opponentShootCnt,
            playerSetPlayCnt,
            opponentSetPlayCnt,
            MatchData.PlayerRatings,
            MatchData.OpponentRatings,
            sendingExpData
        ).Send();
    }

    /// <summary>
    /// 試合結果保存に対するコールバックを処理するメソッド
    /// </summary>
    /// <param name="message">外部から受信したメッセージ情報</param>
    /// <returns>処理の結果成否</returns>
    private bool SaveCallbackMessage(Core.NetworkMessage message)
    {
        // エラーチェックを先に行う
        if (!message.IsSuccess || message.Status != 0)
        {
            // The error path also sets messageErrorFlag. A following StartingGame then skips
            // creating chances, and PlayTheGame skips the calculation.
            isStarting = false;

            messageErrorFlag = true;
            GameStateManager.isFadeLock = false;
            CutScene.DeleteLoadScene();
            return m_startGame.Invoke(false, message);
        }

        // A successful save clears the flag so that the next half calculates normally.
        messageErrorFlag = false;

        MatchSceneData data = MatchSceneData.GetInstance();
        // False marks a normal finish; the give-up reply handlers set it to true.
        data.mSurrender = false;

        switch (message.Api)
        {
            case Common.ApiType.SaveCupMatch:
                {
                    // The Api value selects the reply class. Each case copies the updated user,
                    // the rewards and any newly obtained footballers into MatchSceneData for the
                    // result scene.
                    WEB05_API_CampaignEnd save = message as WEB05_API_CampaignEnd ;
                    data.mNewUserData = save.User;
                    data.mGetCampaignItems = save.rewardDetectData;

                    // 大会で取得した選手一覧
                    if (save.footballerDetectDatas != null && save.footballerDetectDatas.Count > 0)
                    {
                        // ToDictionary is keyed by footballer id and throws if two entries share
                        // an id.
                        data.mUser_footballers = save.footballerDetectDatas.ToDictionary(ownedFootballerData => ownedFootballerData.id);
                    }

                    // 大会結果を退避する
                    GameStateManager.mCurrentCupData.mResult = save.cupResult;
                }
                break;
            case Common.ApiType.SaveGuildCupMatch:
                {
                    // Guild replies also carry weekly total-point awards and earned points. The
                    // union cup result is passed on to the UnionCupDataManager messenger.
                    Network.MessageEndGuildCupMatch save = message as Network.MessageEndGuildCupMatch;
                    data.mNewUserData = save.User;
                    data.mGuildCupGetItems = save.mAwards;
                    data.mGuildCupWeekTotalPointAwards = save.mTotalPointAwardItems;
                    data.mGuildCupResultGetPoint = save.mResultGetPoint;
                    // 各大会の結果
                    UnionCupDataManager.GetInstance().mMessanger.SetUnionCupResult(save);
                    // 大会で取得した選手一覧
                    if (save.mGetUserFootballers != null && save.mGetUserFootballers.Count > 0)
                    {
                        data.mUser_footballers = save.mGetUserFootballers.ToDictionary(ownedFootballerData => ownedFootballerData.id);
                    }
                }
                break;
            case Common.ApiType.SaveDummyCareerMatch:
                {
                    // League saves store a card item stack instead of campaign rewards.
                    WEB05_API_CampaignEndGradeup save = message as WEB05_API_CampaignEndGradeup;

                    data.mNewUserData = save.User;
                    data.mUserItemStack = save.cardDetects;

                    // 取得した選手一覧
                    if (save.footballerDetectDatas != null && save.footballerDetectDatas.Count > 0)
                    {
                        data.mUser_footballers = save.footballerDetectDatas.ToDictionary(ownedFootballerData => ownedFootballerData.id);
                    }
                }
                break;
            case Common.ApiType.SaveDummyRaidMatch:
                {
                    // Handled the same way as a league save, using the raid reply class.
                    WEB05_API_CampaignEndInfinity save = message as WEB05_API_CampaignEndInfinity;

                    data.mNewUserData = save.User;
                    data.mUserItemStack = save.cardDetects;

                    // 取得した選手一覧
                    if (save.footballerDetectDatas != null && save.footballerDetectDatas.Count > 0)
                    {
                        data.mUser_footballers = save.footballerDetectDatas.ToDictionary(ownedFootballerData => ownedFootballerData.id);
                    }
                }
                break;
            case Common.ApiType.SaveFriendMatch:
                {
                    // Friendly saves store only newly obtained footballers; the updated user is
                    // not copied.
                    Network.MessageEndCupMatch save = message as Network.MessageEndCupMatch;

                    if (!save.IsSuccess)
                    {
                        switch (save.Status)
                        {
                            case Network.StatusCode.TRANSACTION_NOT_FOUND:         // transaction key が存在しない
                            case Network.StatusCode.TRANSACTION_ALREADY_COMMITTED: // 既にcommitが通ってる
                            case Network.StatusCode.INVALID_TRANSACTION_STATE:     // commitが通らない
                                return false;
                        }
                    }

                    // 取得した選手一覧
                    if (save.mGetUserFootballers != null && save.mGetUserFootballers.Count > 0)
                    {
                        data.mUser_footballers = save.mGetUserFootballers.ToDictionary(ownedFootballerData => ownedFootballerData.id);
                    }
                }
                break;
            default:
                break;
        }

		// On success the start callback is told, and the second-half cutscene is loaded and
		// played.
		m_startGame.Invoke(true);
        StartCoroutine(PlayTheGameSecondHalf());

        return true;
    }

    /// <summary>
    /// 後半のカットシーンを読み込み、読み込み完了後に再生する
    /// </summary>
    private IEnumerator PlayTheGameSecondHalf()
    {
        // Does the same work as startGame for the second half. It also does the animation reset,
        // goal flag, music and fade unlock that the first half did in PlayTheGame before loading.
        TeamManager.mInstance.ResetAnimationState();
        TeamManager.mInstance.ReadyForCutScene();

		// ゴールシーンかどうかの判定用ステート
		CutScene.isGoalScene = false;

		// BGMを再生する
		Sound.Play(Sound.BGM.ID_003, true);

		// フェードロックを解除する
		GameStateManager.isFadeLock = false;

		yield return StartCoroutine(LoadMotionScene.PlayTheScene());

        // Polls once per frame until the scene for the first second-half chance's pattern is
        // loaded.
        while (!SceneChanger.Instance.IsLoaded(CutScene.GetSceneName(MatchData.SecondHalfChances[0].FinishPatternID)))
        {
            yield return 0;
        }

        //ムービーオブジェクト描画前に外観更新させておく
        AvatarGenerator.Instance.ForceGenerateAll();
        StadiumManager.SetActive(true);
        CutScene.PlayLoadedScene(MatchData.SecondHalfChances[0].FinishPatternID);
    }

    /// <summary>
    /// 各チャンスの配分計算を行う
    /// </summary>
    /// <param name="_playerTeam">プレイヤーチーム</param>
    /// <param name="_opposingTeam">敵チーム</param>
    private void DivideChances(Team _playerTeam, Team _opposingTeam)
    {
        // The number of the half's chances given to the player; the opponent gets the rest.
        int chanceTimes = 1;  // 試合での決定機回数
        float possession = 0;

        //ポゼッション計算用のパラメータ
        playerTeamPower = 0;
        playerTeamDefense = 0;
        playerTeamControl = 0;
        opposingTeamPower = 0;
        opposingTeamDefense = 0;
        opposingTeamControl = 0;

        playerTeam = _playerTeam;
        opposingTeam = _opposingTeam;

        #region チーム力の計算

        // Each side's power is the control plus defense of its ten field players, each scaled by
        // energy, plus the goalkeeper's coaching value scaled by energy and counted as defense.
        // Ids 9 and 8 select defense and control in getParameter.
        for (int i = 0; i < m_fieldPlayerNum; i++)
        {
            FieldPlayer opponentPlayer = opposingTeam.mFieldPlayers[i].GetComponent<FieldPlayer>();
            opposingTeamDefense = opposingTeamDefense + getParameter(opponentPlayer, 9);
            opposingTeamControl = opposingTeamControl + getParameter(opponentPlayer, 8);
        }

        GoalKeeper goalKeeper = opposingTeam.mGoalKeeper.GetComponent<GoalKeeper>();
        // The goalkeeper's mCoarching value is passed as the parameter and scaled by that keeper's
        // energy.
        opposingTeamDefense = opposingTeamDefense + getGKParam(goalKeeper, goalKeeper.mCoarching);
        opposingTeamPower = opposingTeamControl + opposingTeamDefense;

        for (int i = 0; i < m_fieldPlayerNum; i++)
        {
            FieldPlayer playerPlayer = playerTeam.mFieldPlayers[i].GetComponent<FieldPlayer>();
            playerTeamDefense = playerTeamDefense + getParameter(playerPlayer, 9);
            playerTeamControl = playerTeamControl + getParameter(playerPlayer, 8);
        }

        goalKeeper = playerTeam.mGoalKeeper.GetComponent<GoalKeeper>();
        playerTeamDefense = playerTeamDefense + getGKParam(goalKeeper, goalKeeper.mCoarching);
        playerTeamPower = playerTeamControl + playerTeamDefense;

        //最終ラインの人数が5バックの場合、ポゼッション計算用のチーム力を下げる
        int lastlineplayer = playerTeam.mRoleIndex[(int)Team.Roles.BACK_LAST_LINE].Length;
        // A side whose last-line count equals the configured five-back number has its power scaled
        // by the reducer percentage. For example, power 1000 with reducer 80 becomes 800, and the
        // int cast truncates.
        if (lastlineplayer == MatchConstantDataManager.Get("5_BACK_LAST_LINE_NUMBER").intValue)
        {
            playerTeamPower = (int)(playerTeamPower * (MatchConstantDataManager.Get("5_BACK_POSSESION_REDUCER").floatValue / 100.0f));
        }
        lastlineplayer = opposingTeam.mRoleIndex[(int)Team.Roles.BACK_LAST_LINE].Length;
        if (lastlineplayer == MatchConstantDataManager.Get("5_BACK_LAST_LINE_NUMBER").intValue)
        {
            opposingTeamPower = (int)(opposingTeamPower * (MatchConstantDataManager.Get("5_BACK_POSSESION_REDUCER").floatValue / 100.0f));
        }

        // The player's share of the combined power; for example, 800 against 1200 gives 0.4. If
        // both powers are zero the division gives NaN, every comparison below fails, and the
        // level-1 count is used.
        possession = (float)playerTeamPower / (playerTeamPower + opposingTeamPower);

        // Thresholds are checked from the highest level down, and the first one exceeded decides
        // the chance count. A share exactly equal to a threshold drops to the level below.
        if (possession > MatchConstantDataManager.Get("POSSESSION_LEVEL_7").floatValue)
        {
            chanceTimes = MatchConstantDataManager.Get("LEVEL_7_MAX_CHANCES_HALF").intValue;
        }
        else if (possession > MatchConstantDataManager.Get("POSSESSION_LEVEL_6").floatValue)
        {
            chanceTimes = MatchConstantDataManager.Get("LEVEL_6_MAX_CHANCES_HALF").intValue;
        }
        else if (possession > MatchConstantDataManager.Get("POSSESSION_LEVEL_5").floatValue)
        {
            chanceTimes = MatchConstantDataManager.Get("LEVEL_5_MAX_CHANCES_HALF").intValue;
        }
        else if (possession > MatchConstantDataManager.Get("POSSESSION_LEVEL_4").floatValue)
        {
            chanceTimes = MatchConstantDataManager.Get("LEVEL_4_MAX_CHANCES_HALF").intValue;
        }
        else if (possession > MatchConstantDataManager.Get("POSSESSION_LEVEL_3").floatValue)
        {
            chanceTimes = MatchConstantDataManager.Get("LEVEL_3_MAX_CHANCES_HALF").intValue;
        }
        else if (possession > MatchConstantDataManager.Get("POSSESSION_LEVEL_2").floatValue)
        {
            chanceTimes = MatchConstantDataManager.Get("LEVEL_2_MAX_CHANCES_HALF").intValue;
        }
        else
        {
            chanceTimes = MatchConstantDataManager.Get("LEVEL_1_MAX_CHANCES_HALF").intValue;
        }

        //0が出た場合は、必ず1回以上のチャンスを確保
        if (chanceTimes == 0)
        {
            chanceTimes = 1;
        }

        if (mIsHalfGame)
        {
            // Half-game mode fixes the player's share at three chances, which leaves two for the
            // opponent.
            chanceTimes = 3;
        }

        //Rating計算に使う
        mPlayerEvaluationGrading.chanceCount += chanceTimes;

        // The player gets chanceTimes of the five chances and the opponent the remainder; for
        // example, 3 leaves 2.
        int playerChanceTimesTemp = chanceTimes;
        int enemyChanceTimesTemp = ChanceTimes - playerChanceTimesTemp;

        #endregion

        // Each slot goes to the player on a draw below 0.5, or whenever the opponent's quota is
        // used up, as long as the player still has quota; otherwise it goes to the opponent. With
        // quotas 3 and 2 and draws 0.7 and 0.8, slots 0 and 1 go to the opponent, and slots 2-4
        // then go to the player.
        for (int i = 0; i < ChanceTimes; i++)
        {
            float temp = UnityEngine.Random.value;

            if (temp < 0.5f || enemyChanceTimesTemp == 0)
            {
                if (playerChanceTimesTemp != 0)
                {
                    Chances[i].team = playerTeam;
                    // The goalkeeper faced in a chance is always the other side's keeper.
                    Chances[i].TheGoalKeeper = opposingTeam.mGoalKeeper;
                    playerChanceTimesTemp--;
                    continue;
                }
            }

            Chances[i].team = opposingTeam;
            Chances[i].TheGoalKeeper = playerTeam.mGoalKeeper;
            enemyChanceTimesTemp--;
        }
    }

    /// <summary>
    /// チャンスの結果を計算する
    /// </summary>
    /// <param name="index">計算を行うチャンス</param>
    /// <returns>コルーチン</returns>
    private IEnumerator CalculateTheResult(int index)
    {
        int segventx10000 = 0;
        int num = 0;
        int EmitSkillIndex = 0;
        // Splits the 45 minutes into equal windows: 45 / 5 = 9, so chance i occurs in minutes 9i
        // to 9i+8, because the int Random.Range excludes its maximum. For example, index 2 gets
        // 18-26, and 63-71 in the second half.
        int forTicks = m_HalfMinutes / ChanceTimes;
        Team currentMatchTeam = Chances[index].team;
        Team currentAnotherMatchTeam = Chances[index].team == Chances[index].playerTeam ? Chances[index].opposingTeam : Chances[index].playerTeam;
        Chances[index].whenItHappend = UnityEngine.Random.Range(forTicks * index, forTicks * (index + 1));

        // 後半
        if (is2ndHalf)
        {
            Chances[index].whenItHappend = Chances[index].whenItHappend + m_HalfMinutes;
        }
        // 前半
        else
        {
            // In the first half, each chance saves both teams' parameters and tactical points
            // again, so the last save reflects the state before the final chance.
            playerTeam.SaveParametersAndTacticalPointsInFirstHalf();
            opposingTeam.SaveParametersAndTacticalPointsInFirstHalf();
        }

        // Only the first chance of the first half can draw minute 0, and it is moved to minute 1.
        if (Chances[index].whenItHappend == 0)
        {
            Chances[index].whenItHappend = 1;
        }

        // ---- ここから、決定機のパターンを決める
        var OffensePriorityLength = Formation.mOffensePriority[currentMatchTeam.mSelectedFormationID].Length;
        // Pattern weight j is the attacking formation's offense priority plus the defending
        // formation's adjustment for the same j, raised to the configured minimum. Both tables
        // must index patterns in the same order.
        int[] OffenseDefenseRatio = new int[OffensePriorityLength];
        for (int j = 0; j < OffensePriorityLength; j++)
        {
            OffenseDefenseRatio[j] = Formation.mOffensePriority[currentMatchTeam.mSelectedFormationID][j] + Formation.mDefenseAdjustment[currentAnotherMatchTeam.mSelectedFormationID][j];
            if (OffenseDefenseRatio[j] < MatchConstantDataManager.Get("SCENE_SELECT_PROB_MIN").intValue)
            {
                OffenseDefenseRatio[j] = MatchConstantDataManager.Get("SCENE_SELECT_PROB_MIN").intValue;
            }
        }

        for (int j = 0; j < OffensePriorityLength; j++)
        {
            segventx10000 += OffenseDefenseRatio[j];
        }

        // The int Random.Range excludes its maximum, so the draw lies from 1 to the total weight
        // inclusive.
        segventx10000 = UnityEngine.Random.Range(1, segventx10000 + 1);

        // Picks the first pattern whose running total reaches the draw. For example, weights 3, 5,
        // 2 and a draw of 7 give running totals 3 then 8, so index 1 is chosen.
        for (int i = 0; i < OffensePriorityLength; ++i)
        {
            num += OffenseDefenseRatio[i];
            if (num >= segventx10000)
            {
                EmitSkillIndex = i;
                Chances[index].FinishPatternID = i;
                break;
            }
        }

        // 無得点の間はプレイヤーチームのチャンスを最初のパターンに固定する
        if (mIsEmitShotAndGoal && currentMatchTeam == playerTeam && MatchData.PlayerScore == 0)
        {
            // Overrides the weighted pick while the player has not scored yet, for every player
            // chance until the first goal.
            EmitSkillIndex = 0;
            Chances[index].FinishPatternID = EmitSkillIndex;
        }

        // Dispatch assumes that the pattern index equals the FinishPatternId value. Any index
        // without a case resets the id to 0 and runs CtoC_Counter.
        switch (EmitSkillIndex)
        {
            case (int)FinishPatternsData.FinishPatternId.CtoL_OneTwo:
                yield return StartCoroutine(Chances[index].CtoL_OneTwo());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoR_OneTwo:
                yield return StartCoroutine(Chances[index].CtoR_OneTwo());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_Cross:
                yield return StartCoroutine(Chances[index].LtoC_Cross());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_Cross:
                yield return StartCoroutine(Chances[index].RtoC_Cross());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_EarlyCross:
                yield return StartCoroutine(Chances[index].LtoC_EarlyCross());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_EarlyCross:
                yield return StartCoroutine(Chances[index].RtoC_EarlyCross());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoL_ShortPass:
                yield return StartCoroutine(Chances[index].LtoL_ShortPass());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoR_ShortPass:
                yield return StartCoroutine(Chances[index].RtoR_ShortPass());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoC_Counter:
                yield return StartCoroutine(Chances[index].CtoC_Counter());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoC_Through:
                yield return StartCoroutine(Chances[index].CtoC_Through());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoC_Middle:
                yield return StartCoroutine(Chances[index].CtoC_Middle());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoC_PostPlay:
                yield return StartCoroutine(Chances[index].CtoC_PostPlay());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoC_Dribble:
                yield return StartCoroutine(Chances[index].CtoC_Dribble());
                break;
            case (int)FinishPatternsData.FinishPatternId.L_CornerKick:
                yield return StartCoroutine(Chances[index].L_CornerKick());
                break;
            case (int)FinishPatternsData.FinishPatternId.R_CornerKick:
                yield return StartCoroutine(Chances[index].R_CornerKick());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoL_PostPlay:
                yield return StartCoroutine(Chances[index].CtoL_PostPlay());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoR_PostPlay:
                yield return StartCoroutine(Chances[index].CtoR_PostPlay());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_CutInShot:
                yield return StartCoroutine(Chances[index].LtoC_CutInShot());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_CutInShot:
                yield return StartCoroutine(Chances[index].RtoC_CutInShot());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoL_SideBackAttack:
                yield return StartCoroutine(Chances[index].LtoL_SideBackAttack());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoR_SideBackAttack:
                yield return StartCoroutine(Chances[index].RtoR_SideBackAttack());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_CutInDribble:
                yield return StartCoroutine(Chances[index].LtoC_CutInDribble());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_CutInDribble:
                yield return StartCoroutine(Chances[index].RtoC_CutInDribble());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_Cross_backpass:
                yield return StartCoroutine(Chances[index].LtoC_Cross_backpass());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_Cross_backpass:
                yield return StartCoroutine(Chances[index].RtoC_Cross_backpass());
                break;
            case (int)FinishPatternsData.FinishPatternId.L_ShortCorner:
                yield return StartCoroutine(Chances[index].L_ShortCorner());
                break;
            case (int)FinishPatternsData.FinishPatternId.R_ShortCorner:
                yield return StartCoroutine(Chances[index].R_ShortCorner());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoR_FarSideVolley:
                yield return StartCoroutine(Chances[index].LtoR_FarSideVolley());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoL_FarSideVolley:
                yield return StartCoroutine(Chances[index].RtoL_FarSideVolley());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_GrounderCross:
                yield return StartCoroutine(Chances[index].LtoC_GrounderCross());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_GrounderCross:
                yield return StartCoroutine(Chances[index].RtoC_GrounderCross());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_Volley:
                yield return StartCoroutine(Chances[index].LtoC_Volley());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_Volley:
                yield return StartCoroutine(Chances[index].RtoC_Volley());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoL_OneTwoThree:
                yield return StartCoroutine(Chances[index].LtoL_OneTwoThree());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoR_OneTwoThree:
                yield return StartCoroutine(Chances[index].RtoR_OneTwoThree());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoL_TwoTopCounter:
                yield return StartCoroutine(Chances[index].CtoL_TwoTopCounter());
                break;
            case (int)FinishPatternsData.FinishPatternId.CtoR_TwoTopCounter:
                yield return StartCoroutine(Chances[index].CtoR_TwoTopCounter());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_TikiTaka:
                yield return StartCoroutine(Chances[index].LtoC_TikiTaka());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_TikiTaka:
                yield return StartCoroutine(Chances[index].RtoC_TikiTaka());
                break;
            case (int)FinishPatternsData.FinishPatternId.LtoC_Decoy:
                yield return StartCoroutine(Chances[index].LtoC_Decoy());
                break;
            case (int)FinishPatternsData.FinishPatternId.RtoC_Decoy:
                yield return StartCoroutine(Chances[index].RtoC_Decoy());
                break;
            default:
                EmitSkillIndex = 0;
                Chances[index].FinishPatternID = EmitSkillIndex;
                yield return StartCoroutine(Chances[index].CtoC_Counter());
                break;
        }

        // 決定機の試合ログを出力
        Chances[index].mChanceResultLog.mResult = Chances[index].LevelOfSuccess;
        // The log records the chance outcome, and the penalty and indirect free-kick results,
        // before the skill logs are built.
        Chances[index].mChanceResultLog.mPKResult = Chances[index].result_PK;
        Chances[index].mChanceResultLog.m_IndirectResult = Chances[index].result_IndirectFK;

        //スキルログを生成する
        Chances[index].CreateEmitSkillLog();
        // The skill logs are created before the skill count below, which reads mUseSkill and
        // mUseSkillIntercept from the same log.
        Chances[index].AddEmitSkillLogUnbreakable();

        // スキル使用数の集計
        ChanceResultLog data = Chances[index].mChanceResultLog;
        // Both sides' stats receive the same used-skill lists, each together with its own Team
        // reference.
        MatchData.PlayerStats.CountSkill(data.mUseSkill, data.mUseSkillIntercept, playerTeam);
        MatchData.OpponentStats.CountSkill(data.mUseSkill, data.mUseSkillIntercept, opposingTeam);

        // ログを更新する
        Chances[index].mChanceResultLog.LogUpdate();
        // The flag tells the log whether the attacking side in this chance was the player's team.
        Chances[index].mChanceResultLog.AddGroup1Players(Chances[index].team == playerTeam);
    }

    /// <summary>
    /// 送信用のプレイヤーチームの得点者データを作成する
    /// </summary>
    private void SetSendingPlayerScorerData()
    {
        // The wrapper passes false, so the list is built from the recorded scorers.
        setSendingPlayerScorerData(false);
    }

    /// <summary>
    /// 送信用のプレイヤーチームの得点者データを作成する
    /// </summary>
    /// <param name="giveup">試合放棄かどうか</param>
    private void setSendingPlayerScorerData(bool giveup = false)
    {
        List<ScorerFootballer> playerScorers = new List<ScorerFootballer>();

        // Scorer ids and goal times are paired by position. The n-th scorer gets
        // PlayerGoalTimes[n] while n is below PlayerGoals.Length; any later scorer is sent without
        // a time.
        foreach (int scorerPlayerNumber in MatchData.PlayerScorerIds)
        {
            ScorerFootballer scorerPlayer;
            scorerPlayer = new ScorerFootballer();
            scorerPlayer.scorer_footballer_id = scorerPlayerNumber;

            //得点した時間の情報
            if ((int)playerScorers.Count < MatchData.PlayerGoals.Length)
            {
                scorerPlayer.scorer_footballer_time = MatchData.PlayerGoalTimes[playerScorers.Count];
            }

            playerScorers.Add(scorerPlayer);
        }

        // An empty list is replaced by null, and a give-up also forces null, so requests carry
        // either scorers or nothing.
        sendingPlayerScorerData = new List<ScorerFootballer>(playerScorers);

        // スコアラーがいない場合は送らなくて良い
        if (sendingPlayerScorerData.Count == 0)
        {
            sendingPlayerScorerData = null;
        }

        if (giveup)
        {
            sendingPlayerScorerData = null;
        }
    }

    /// <summary>
    /// 送信用の対戦チームの得点者データを作成する
    /// </summary>
    private void SetSendingOpposingScorerData()
    {
        setSendingOpposingScorerData(false);
    }

    /// <summary>
    /// 送信用の対戦チームの得点者データを作成する
    /// </summary>
    private void setSendingOpposingScorerData(bool giveup = false)
    {
        List<ScorerFootballer> opposingScorers = new List<ScorerFootballer>();

        // Built in the same way as the player scorer list, using the opponent's ids, goal count
        // and goal times.
        foreach (int scorerPlayerNumber in MatchData.OpponentScorerIds)
        {
            ScorerFootballer scorerPlayer;
            scorerPlayer = new ScorerFootballer();
            scorerPlayer.scorer_footballer_id = scorerPlayerNumber;
            // The n-th opposing scorer gets OpponentGoalTimes[n] only while n is below
            // OpponentGoals.Length.
            if ((int)opposingScorers.Count < MatchData.OpponentGoals.Length)
            {
                scorerPlayer.scorer_footballer_time = MatchData.OpponentGoalTimes[opposingScorers.Count];
            }
            opposingScorers.Add(scorerPlayer);
        }

        sendingOpposingScorerData = new List<ScorerFootballer>(opposingScorers);

        // スコアラーがいない場合は送らなくて良い
        if (sendingOpposingScorerData.Count == 0)
        {
            // null when nobody scored; a give-up forces null as well.
            sendingOpposingScorerData = null;
        }

        if (giveup)
        {
            sendingOpposingScorerData = null;
        }
    }

    /// <summary>
    /// 送信用の経験値データを作成する
    /// </summary>
    private void SetSendingExpData()
    {
        setSendingExpData(false);
    }

    /// <summary>
    /// 送信用の経験値データを作成する
    /// </summary>
    private void setSendingExpData(bool giveup = false)
    {
        List<Experience> experienceDatas = new List<Experience>();

        // A give-up sends an empty list, whereas a normal match with no entries sends null.
        if (giveup)
        {
            sendingExpData = new List<Experience>(experienceDatas);
            return;
        }

        Experience exp;

        GoalKeeper player;
        // Rented goalkeepers are skipped, so only the user's own keeper gets an experience entry.
        player = playerTeam.mGoalKeeper.GetComponent<GoalKeeper>();
        if (player.IsHelper)
        {
        }
        else
        {
            exp = new Experience();
            exp.user_footballer_id = (int)player.mNumberInTheClub;
            exp.experience = player.mEXPinTheGame;
            experienceDatas.Add(exp);
        }

        FieldPlayer fieldPlayer;
        // Null slots and rented field players are skipped; each remaining player adds its club
        // number and the experience earned in the match.
        foreach (GameObject item in playerTeam.mFieldPlayers)
        {
            if (item != null)
            {
                fieldPlayer = item.GetComponent<FieldPlayer>();

                if (fieldPlayer.IsHelper)
                {
                    continue;
                }

                exp = new Experience();
                exp.user_footballer_id = (int)fieldPlayer.mNumberInTheClub;
                exp.experience = fieldPlayer.mEXPinTheGame;
                experienceDatas.Add(exp);
            }
        }

        // A bench slot may hold a FieldPlayer or a GoalKeeper, and rented players of either kind
        // are skipped. If neither component is found, an Experience with default fields is still
        // added.
        foreach (GameObject item in playerTeam.mSubPlayers)
        {
            if (item != null)
            {
                exp = new Experience();

                fieldPlayer = item.GetComponent<FieldPlayer>();

                if (fieldPlayer != null)
                {
                    if (fieldPlayer.IsHelper)
                    {
                        continue;
                    }

                    exp.user_footballer_id = (int)fieldPlayer.mNumberInTheClub;
                    exp.experience = fieldPlayer.mEXPinTheGame;
                }
                else
                {
                    player = item.GetComponent<GoalKeeper>();
                    if (player != null)
                    {
                        if (player.IsHelper)
                        {
                            continue;
                        }

                        exp.user_footballer_id = (int)player.mNumberInTheClub;
                        exp.experience = player.mEXPinTheGame;
                    }
                }

                experienceDatas.Add(exp);
            }
        }

        // An empty list becomes null, so the save request omits experience.
        sendingExpData = new List<Experience>(experienceDatas);

        // 経験値データが無い場合は送らない
        if (sendingExpData.Count == 0)
        {
            sendingExpData = null;
        }
    }


    /// <summary>
    /// 送信用の助っ人データを作成する
    /// </summary>
    private void SetHelperResultData()
    {
        // The wrapper has no give-up flag; SetGiveUpData calls setHelperResultData as well.
        setHelperResultData();
    }

    /// <summary>
    /// 送信用の助っ人データを作成する
    /// </summary>
    private void setHelperResultData()
    {
        // Walks the keeper, the field players and the bench in that order; AddHelperResultData
        // decides which players are added.
        List<RentedHelper> helpers = new List<RentedHelper>();

        Player player;

        player = playerTeam.mGoalKeeper.GetComponent<Player>();
        AddHelperResultData(ref helpers, player);

        foreach (GameObject item in playerTeam.mFieldPlayers)
        {
            if (item != null)
            {
                player = item.GetComponent<Player>();
                AddHelperResultData(ref helpers, player);
            }
        }

        foreach (GameObject item in playerTeam.mSubPlayers)
        {
            if (item != null)
            {
                player = item.GetComponent<Player>();
                AddHelperResultData(ref helpers, player);
            }
        }

        // An empty list becomes null, so save requests omit helpers when none qualified.
        helperResultData = new List<RentedHelper>(helpers);

        // ヘルパーがいない場合は送らなくて良い
        if (helperResultData.Count == 0)
        {
            helperResultData = null;
        }
    }

    /// <summary>
    /// 試合で借りた選手の情報を追加する
    /// </summary>
    /// <param name="datas">データリスト</param>
    /// <param name="player">助っ人情報</param>
    private void AddHelperResultData(ref List<RentedHelper> datas, Player player)
    {
        // Only rented players with a match rating of at least 1 are reported. The entry is
        // appended to the caller's list.
        if (!player.IsHelper)
        {
            return;
        }

        if (player.mRatingOnThePlay < 1f)
        {
            return;
        }

        if (player.IsHelper)
        {
            CupHelper helperData = player.mHelperData;

            RentedHelper data = new RentedHelper();
            // The owner's user id, the footballer type and id, and the helper's match score go
            // into the entry.
            data.from_user_id = helperData.other_user.user_id;
            data.footballer_type = (int)helperData.footballer_type;
            data.footballer_id = helperData.footballer_id;
            data.score = player.mScore;
            datas.Add(data);
        }
    }

    /// <summary>
    /// プレイヤーチームの選手評価を保存する
    /// </summary>
    private void SaveRatings()
    {
        saveRatings();
    }

	/// <summary>
	/// プレイヤーチームの選手評価を計算して保存する
	/// </summary>
	/// <param name="giveup">試合放棄かどうか</param>
	private void saveRatings(bool giveup = false)
    {
        GameObject player;
        List<Rating> ratings = new List<Rating>();

        // A give-up leaves the player ratings empty.
        if (giveup)
        {
           MatchData.PlayerRatings = new List<Rating>(ratings);
            return;
        }

        Rating rating;
        string name;
        float num;

        // 試合結果に応じた報酬経験値
        int match_award_exp = 0;
        // Reward experience follows the judged result; any other result leaves it at 0.
        if(MatchData.MatchResult == MatchData.ResultType.WIN)
        {
            match_award_exp = award_win_exp;
        }
        else if(MatchData.MatchResult == MatchData.ResultType.LOSE)
        {
            match_award_exp = award_lose_exp;
        }
        else if(MatchData.MatchResult == MatchData.ResultType.DRAW)
        {
            match_award_exp = award_draw_exp;
        }

        // Grading runs first; the mRatingOnThePlay values read below are taken afterwards.
        mPlayerEvaluationGrading.EvaluationGrading(playerTeam, opposingTeam, match_award_exp, is2ndHalf);

        // The goalkeeper always takes slot 0 of the name and value arrays and the first Rating
        // entry.
        name = playerTeam.mGoalKeeper.gameObject.name;
        num = playerTeam.mGoalKeeper.GetComponent<GoalKeeper>().mRatingOnThePlay;
        var setplayer = playerTeam.mGoalKeeper.GetComponent<Player>();

        MatchData.PlayerNames[0] = name;
        MatchData.PlayerRatingValues[0] = num;
        rating = new Rating();
        rating.footballer_id = setplayer.mID;
        rating.rate = num;
        rating.is_starting = isStartingMember(setplayer);
        ratings.Add(rating);

        // Field players take slots 1-10; empty slots and objects without a Player component are
        // skipped.
        for (int i = 0; i < m_fieldPlayerNum; i++)
        {
            player = playerTeam.mFieldPlayers[i];
            if (player != null)
            {
                name = player.gameObject.name;
                setplayer = player.GetComponent<Player>();
                if (setplayer != null)
                {
                    num = setplayer.mRatingOnThePlay;
                    MatchData.PlayerNames[i + 1] = name;
                    MatchData.PlayerRatingValues[i + 1] = num;
                    rating = new Rating();
                    rating.footballer_id = setplayer.mID;
                    rating.rate = num;
                    rating.is_starting = isStartingMember(setplayer);
                    ratings.Add(rating);
                }
            }
        }

        // ベンチの評価情報を格納する
        for (int i = 0; i < m_subPlayerNum; i++)
        {
            // Bench players take slots 11-15. The name is written even when there is no Player
            // component, but a value and a Rating entry only when there is one.
            player = playerTeam.mSubPlayers[i];
            if (player != null)
            {
                name = player.gameObject.name;
                MatchData.PlayerNames[i + 11] = name;
                setplayer = player.GetComponent<Player>();
                if ((setplayer != null))
                {
                    num = setplayer.mRatingOnThePlay;
                    MatchData.PlayerRatingValues[i + 11] = num;
                    rating = new Rating();
                    rating.footballer_id = setplayer.mID;
                    rating.rate = num;
                    rating.is_starting = isStartingMember(setplayer);
                    ratings.Add(rating);
                }
            }
        }

        // 末尾に選手IDが0の評価情報を付与しておく
        rating = new Rating();
        // A trailing entry with footballer_id 0 carries MatchData.SummaryRate. With a full line-up
        // the list holds 1 + 10 + 5 + 1 = 17 entries.
        rating.footballer_id = 0;
        rating.rate = MatchData.SummaryRate;
        rating.is_starting = 0;
        ratings.Add(rating);

        // The list is copied into a new List before being stored in MatchData.PlayerRatings.
        MatchData.PlayerRatings = new List<Rating>(ratings);
    }

    /// <summary>
    /// 対戦チームの選手評価を保存する
    /// </summary>
    private void SaveRatingsOpponent()
    {
        saveRatingsOpponent();
    }

    /// <summary>
    /// 対戦チームの選手評価を保存する
    /// </summary>
    private void saveRatingsOpponent(bool giveup = false)
    {
        GameObject player;
        List<Rating> ratings = new List<Rating>();

        // A give-up leaves the opponent ratings empty.
        if (giveup)
        {
            MatchData.OpponentRatings = new List<Rating>(ratings);
            return;
        }

        Rating rating;
        string name;
        float num;

        // The opponent keeper takes slot 0, as in saveRatings.
        name = opposingTeam.mGoalKeeper.gameObject.name;
        num = opposingTeam.mGoalKeeper.GetComponent<GoalKeeper>().mRatingOnThePlay;
        var setplayer = opposingTeam.mGoalKeeper.GetComponent<Player>();

        MatchData.OpponentNames[0] = name;
        MatchData.OpponentRatingValues[0] = num;
        rating = new Rating();
        rating.footballer_id = setplayer.mID;
        rating.rate = num;
        rating.is_starting = isStartingMember(setplayer);
        ratings.Add(rating);

        // Only the keeper and the field players are rated for the opponent, with no bench and no
        // summary entry. The rating comes from FieldPlayer and the id from Player.
        for (int i = 0; i < m_fieldPlayerNum; i++)
        {
            player = opposingTeam.mFieldPlayers[i];
            if (player != null)
            {
                name = player.gameObject.name;
                var temp = player.GetComponent<FieldPlayer>();
                setplayer = player.GetComponent<Player>();
                if (temp != null)
                {
                    num = temp.mRatingOnThePlay;
                    MatchData.OpponentNames[i + 1] = name;
                    MatchData.OpponentRatingValues[i + 1] = num;
                    rating = new Rating();
                    rating.footballer_id = setplayer.mID;
                    rating.rate = num;
                    rating.is_starting = isStartingMember(setplayer);
                    ratings.Add(rating);
                }
            }
        }

        MatchData.OpponentRatings = new List<Rating>(ratings);
    }

    /// <summary>
    /// 選手情報からスターターかどうかを判定する関数
    /// </summary>
    /// <param name="player">選手情報</param>
    /// <returns>1:スターター, 0:それ以外</returns>
    private int isStartingMember(Player player)
    {
        // Returns 1 only when the player has an evaluation log flagged as a starter, and 0 for
        // null or unlogged players.
        if (player == null)
        {
            return 0;
        }

        var eval_logger = player.gameObject.GetComponent<PlayerEvaluationLog>();

        if(eval_logger == null)
        {
            return 0;
        }

        return eval_logger.mIsStartingMember == true ? 1 : 0;
    }

    /// <summary>
    /// 評価ログが無い選手に評価ログを付与する
    /// </summary>
    private void ResetRatings()
    {
        // Logs are attached only where missing. A player keeping a first-half log stays a starter,
        // while a player first seen in the second half is marked as a non-starter.
        if (playerTeam.mGoalKeeper.GetComponent<PlayerEvaluationLog>() == null)
        {
            playerTeam.mGoalKeeper.AddComponent<PlayerEvaluationLog>().mIsStartingMember = !is2ndHalf;
        }
        foreach (GameObject item in playerTeam.mFieldPlayers)
        {
            if (item != null && item.GetComponent<PlayerEvaluationLog>() == null)
            {
                item.AddComponent<PlayerEvaluationLog>().mIsStartingMember = !is2ndHalf;
            }
        }

        // The opponent's side is handled in the same way, including the null check on field slots.
        if (opposingTeam.mGoalKeeper.GetComponent<PlayerEvaluationLog>() == null)
        {
            opposingTeam.mGoalKeeper.AddComponent<PlayerEvaluationLog>().mIsStartingMember = !is2ndHalf;
        }
        foreach (GameObject item in opposingTeam.mFieldPlayers)
        {
            if (item != null && item.GetComponent<PlayerEvaluationLog>() == null)
            {
                item.AddComponent<PlayerEvaluationLog>().mIsStartingMember = !is2ndHalf;
            }
        }
    }

    /// <summary>
    /// プレイヤーチームの各選手から評価ログを削除する
    /// </summary>
    private void RemovePlayersEvaluationLog()
    {
        // Only the player team's logs are removed; the keeper, field and bench slots are all
        // passed through the null-safe helper.
        RemoveEvaluationLog(playerTeam.mGoalKeeper);
        for (int i = 0; i < playerTeam.mFieldPlayers.Length; i++)
        {
            RemoveEvaluationLog(playerTeam.mFieldPlayers[i]);
        }
        for (int i = 0; i < playerTeam.mSubPlayers.Length; i++)
        {
            RemoveEvaluationLog(playerTeam.mSubPlayers[i]);
        }
    }

    /// <summary>
    /// 評価ログが付いている場合は削除する
    /// </summary>
    /// <param name="player">対象の選手情報</param>
    private void RemoveEvaluationLog(GameObject player)
    {
        // Null slots are ignored, as are players without a log.
        if (null != player)
        {
            var item = player.GetComponent<PlayerEvaluationLog>();
            if (null != item)
            {
                // Unity's Destroy removes the component at the end of the frame, not immediately.
                GameObject.Destroy(item);
            }
        }
    }

    /// <summary>
    /// 試合を放棄する
    /// </summary>
    /// <param name="_callback">試合を放棄した時のコールバック</param>
    public bool GiveUp(GiveUpAfterCallback _callback)
    {
        // A null callback does nothing and returns false. Otherwise the give-up data is built and
        // the mode's end request is sent.
        m_giveupAfter = _callback;
        if (m_giveupAfter != null)
        {
            SetGiveUpData();

            switch (GameStateManager.mGameMode)
            {
                case GameStateManager.GameMode.Career:

                    // Official and friend league matches use the league give-up; raid matches use
                    // the raid give-up.
                    switch (GameStateManager.mIsCareerMatchType)
                    {
                        case GameStateManager.CareerMatchType.Official:
                        case GameStateManager.CareerMatchType.Friend:
                            GiveUpCareer();
                            break;

                        case GameStateManager.CareerMatchType.Raid:
                            GiveUpCareerRaid();
                            break;
                    }

                    break;

                case GameStateManager.GameMode.Cup:
                    GiveUpCup();
                    break;

                case GameStateManager.GameMode.Guild:
                    GiveUpGuild();
                    break;
                default:
                    // Modes without a server give-up invoke the callback at once with a null
                    // message.
                    m_giveupAfter.Invoke(null);
                    break;
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 試合放棄時の送信データを作成する
    /// </summary>
    private void SetGiveUpData()
    {
        //決定機を全て放棄して負けにする
        playerFirstScore = MatchData.PlayerScore;
        // Forces a one-goal loss. If the player leads or is level, the opponent's score becomes
        // the player's plus 1; otherwise the opponent gets one more goal. For example, 2-1 becomes
        // 2-3 and 1-3 becomes 1-4.
        opponentFirstScore = MatchData.OpponentScore;
        if (playerFirstScore >= opponentFirstScore)
        {
            MatchData.OpponentScore += playerFirstScore - opponentFirstScore + 1;
        }
        else
        {
            MatchData.OpponentScore++;
        }
        MatchData.MatchResult = MatchData.JudgeResult();
        // is2ndHalf is false while the give-up builders run and then set to true for
        // setSendingMatchResultData; it stays true afterwards.
        is2ndHalf = false;

        bool giveup = true;
        // With the give-up flag, ratings and experience become empty lists and both scorer lists
        // become null.
        saveRatings(giveup);
        saveRatingsOpponent(giveup);
        setSendingExpData(giveup);
        setSendingPlayerScorerData(giveup);
        setSendingOpposingScorerData(giveup);
        // Helper data is still built, but GiveUpCup and GiveUpGuild send null in its place.
        setHelperResultData();

        is2ndHalf = true;
        // Passes the give-up flag so that the cleared ratings and experience are recorded with it
        // set.
        setSendingMatchResultData(is2ndHalf, true);
    }

    /// <summary>
    /// 大会の試合を放棄する
    /// </summary>
    private void GiveUpCup()
    {
        // The cup scene is removed before the request is sent.
        SceneChanger.Instance.DeleteScene(SceneChanger.SceneName.CUP);

        CurrentCup entryCup = GameStateManager.mCurrentCupData.possibilityCupInfo.GetEntryCup((int)GameStateManager.mCurrentCupData.cup_type);

        // The line-up comes from TeamManager, not from the playerTeam field.
        match_status_obj = new MatchRecord();
        Team team = TeamManager.FindPlayerTeam;
        MatchRequest id_data = getMatchRequest(team);
        new WEB05_API_CampaignEnd(
            (Core.NetworkMessage message) => {
                // On success the rewards, obtained footballers and cup result are stored and the
                // surrender flag is set; the give-up callback is invoked in both cases.
                if (message.IsSuccess)
                {
                    MatchSceneData data = MatchSceneData.GetInstance();
                    WEB05_API_CampaignEnd save = (WEB05_API_CampaignEnd)message;

                    data.mSurrender = true;
                    data.mNewUserData = save.User;
                    data.mGetCampaignItems = save.rewardDetectData;

                    // 大会で取得した選手一覧
                    if (save.footballerDetectDatas != null && save.footballerDetectDatas.Count > 0)
                    {
                        data.mUser_footballers = save.footballerDetectDatas.ToDictionary(ownedFootballerData => ownedFootballerData.id);
                    }

                    GameStateManager.mCurrentCupData.mResult = save.cupResult;

                    return m_giveupAfter.Invoke(message);
                }

                return m_giveupAfter.Invoke(message);
            },
            this.transaction_key,
            entryCup.cup_type,
            entryCup.target_schedule_value,
            entryCup.target_phase_id,
            playerScore,
            opponentScore,
            sendingPlayerScorerData,
            sendingOpposingScorerData,
            playerFormation,
            opponentFormation,
            playerPossessionCnt,
            opponentPossessionCnt,
            playerSkillCnt,
            opponentSkillCnt,
            playerShootCnt,
            opponentShootCnt,
            playerSetPlayCnt,
            opponentSetPlayCnt,
            MatchData.PlayerRatings,
            MatchData.OpponentRatings,
            null,
            sendingExpData,
            match_status_obj,
            checkMasterVersions,
            id_data.id_1,
            id_data.id_2,
            id_data.id_3,
            id_data.id_4,
            id_data.id_5,
            id_data.id_6,
            id_data.id_7,
            id_data.id_8,
            id_data.id_9,
            id_data.id_10,
            id_data.keeper_id,
            id_data.id_bench_1,
            id_data.id_bench_2,
            id_data.id_bench_3,
            id_data.id_bench_4,
            id_data.id_bench_5
        ).Send();
    }

    /// <summary>
    /// ギルド大会の試合を放棄する
    /// </summary>
    private void GiveUpGuild()
    {
        // Sends the same guild end message as a normal save, with helper data null; the reply goes
        // to CallbackMessageGiveUpGuild.
        match_status_obj = new MatchRecord();
        Team team = TeamManager.FindPlayerTeam;
        MatchRequest id_data = getMatchRequest(team);
        new Network.MessageEndGuildCupMatch(
            CallbackMessageGiveUpGuild,
            transaction_key,
            UnionCupDataManager.mGuildCupDay,
            playerScore,
            opponentScore,
            sendingPlayerScorerData,
            sendingOpposingScorerData,
            playerFormation,
            opponentFormation,
            playerPossessionCnt,
            opponentPossessionCnt,
            playerSkillCnt,
            opponentSkillCnt,
            playerShootCnt,
            opponentShootCnt,
            playerSetPlayCnt,
            opponentSetPlayCnt,
            MatchData.PlayerRatings,
            MatchData.OpponentRatings,
            null,
            sendingExpData,
            match_status_obj,
            checkMasterVersions,
            id_data.id_1,
            id_data.id_2,
            id_data.id_3,
            id_data.id_4,
            id_data.id_5,
            id_data.id_6,
            id_data.id_7,
            id_data.id_8,
            id_data.id_9,
            id_data.id_10,
            id_data.keeper_id,
            id_data.id_bench_1,
            id_data.id_bench_2,
            id_data.id_bench_3,
            id_data.id_bench_4,
            id_data.id_bench_5
        ).Send();
    }

    /// <summary>
    /// ギルド大会の試合放棄のコールバック
    /// </summary>
    private bool CallbackMessageGiveUpGuild(Core.NetworkMessage message)
    {
        // On success the surrender flag, awards, points and union cup result are stored. The
        // give-up callback is invoked whether or not the request succeeded.
        if (message.IsSuccess)
        {
            MatchSceneData data = MatchSceneData.GetInstance();
            Network.MessageEndGuildCupMatch save = (Network.MessageEndGuildCupMatch)message;

            data.mSurrender = true;
            data.mNewUserData = save.User;
            data.mGuildCupGetItems = save.mAwards;
            data.mGuildCupWeekTotalPointAwards = save.mTotalPointAwardItems;
            data.mGuildCupResultGetPoint = save.mResultGetPoint;

            // 各大会の結果
            UnionCupDataManager.GetInstance().mMessanger.SetUnionCupResult(save);

            // 大会で取得した選手一覧
            if (save.mGetUserFootballers != null && save.mGetUserFootballers.Count > 0)
            {
                data.mUser_footballers = save.mGetUserFootballers.ToDictionary(ownedFootballerData => ownedFootballerData.id);
            }
        }

        return m_giveupAfter.Invoke(message);
    }

    /// <summary>
    /// リーグ戦の試合を放棄する
    /// </summary>
    private void GiveUpCareer()
    {
        // The league give-up sends the key, the league id, the constant 1, and the scores already
        // turned into a loss by SetGiveUpData.
        new ProposalNormalLeagueMatch((Core.NetworkMessage message) =>
        {
            if (message.IsSuccess)
            {
                ProposalNormalLeagueMatch mess = (ProposalNormalLeagueMatch)message;
                // On success the rewards, the updated user and the league response data are stored
                // before the callback runs.
                if (mess != null)
                {
                    MatchData.RewardsList = mess.rewards_list;

                    MatchSceneData data = MatchSceneData.GetInstance();
                    data.mNewUserData = mess.User;
                    // Owned footballers come from GameStateManager instead of from the reply.
                    data.mUser_footballers = GameStateManager.mOwnedFootballerData.mValue;

                    // The matchup, career, status, raid, present and tips data from the reply are
                    // handed to CareerDataManager.
                    CareerDataManager.Instance.SetSaveCareerMatchResponse(mess.matchup, mess.career, mess.careerstatus, mess.raid, mess.present, mess.tips_rewards);
                    return m_giveupAfter.Invoke(message);
                }
            }

            return m_giveupAfter.Invoke(message);
        }, this.transaction_key, CareerDataManager.Instance.GetLeagueId(), 1, MatchData.PlayerScore, MatchData.OpponentScore).Send();
    }

    /// <summary>
    /// イベントリーグの試合を放棄する
    /// </summary>
    private void GiveUpCareerRaid()
    {
        // The raid give-up is built like the league one but uses the raid league id; the reply may
        // start a further lookup.
        new ProposalRaidLeagueMatch((Core.NetworkMessage message) =>
        {
            if (message.IsSuccess)
            {
                ProposalRaidLeagueMatch mess = (ProposalRaidLeagueMatch)message;
                if (mess != null)
                {
                    MatchData.RewardsList = mess.rewards_list;

                    MatchSceneData data = MatchSceneData.GetInstance();
                    data.mNewUserData = mess.User;
                    data.mUser_footballers = GameStateManager.mOwnedFootballerData.mValue;

                    // The next-match ids, place and event clear rewards from the reply are stored
                    // in CareerDataManager.
                    CareerDataManager.Instance.SetCareerStatusResonse(mess.next_match_away_user_id, mess.next_match_home_user_id, mess.next_match_place, mess.event_clear_rewards_id, null);

                    // If the reply names a next opponent, the away id is preferred over the home
                    // id. A non-zero id starts CheckRaidEventMatch, and returning true here leaves
                    // the give-up callback to CallbackMessage.
                    if (mess.next_match_away_user_id != null || mess.next_match_home_user_id!= null)
                    {
                        int chkID;
                        if (mess.next_match_away_user_id != null)
                        {
                            chkID = mess.next_match_away_user_id.Value;
                        }
                        else if(mess.next_match_home_user_id!=null)
                        {
                            chkID = mess.next_match_home_user_id.Value;
                        }
                        else
                        {
                            chkID = 0;
                        }

                        if (chkID != 0)
                        {
                            new CheckRaidEventMatch(CallbackMessage, chkID).Send();
                            return true;
                        }
                    }

                    return m_giveupAfter.Invoke(message);
                }
            }
            else
            {
                // Raid expiry and the three transaction statuses fall through to the callback.
                // Stay-time-over invokes it directly, and event-area expiry marks the league
                // cleared and shows a dialog first. Any other status returns false without
                // invoking it.
                switch (message.Status)
                {
                    // シーズン切り替わり判定
                    case Network.StatusCode.CAREER_RAID_EXPIRED:
                        break;

                    // イベント参加期間終了
                    case Network.StatusCode.CAREER_RAID_STAY_TIME_OVER:
                        return m_giveupAfter.Invoke(message);

                    // イベントエリア終了
                    case Network.StatusCode.CAREER_EVENT_AREA_EXPIRED:
                        CareerDataManager.Instance.mIsLeagueClear = true;
                        // The message text is looked up by key through TextDataManager; the
                        // dialog's close handler does nothing.
                        string msg = TextDataManager.Change("MSG_GAME_D_FINISHEVENT");
                        DialogManager.mInstance.CallAppliDialogBase(msg, BaseDialog.ButtonType.Ok, (dialog, result) => { return; }, true, null, false);
                        return m_giveupAfter.Invoke(message);

                    // transaction key が存在しない
                    case Network.StatusCode.TRANSACTION_NOT_FOUND:

                    // 既にcommitが通ってる
                    case Network.StatusCode.TRANSACTION_ALREADY_COMMITTED:

                    // commitが通らない
                    case Network.StatusCode.INVALID_TRANSACTION_STATE:
                        break;

                    default:
                        return false;
                }

                return m_giveupAfter.Invoke(message);
            }

            return m_giveupAfter.Invoke(message);
        }, this.transaction_key, CareerDataManager.Instance.GetLeagueRaidId(), 1, MatchData.PlayerScore, MatchData.OpponentScore).Send();
    }

    /// <summary>
    /// イベントリーグの次の試合確認のコールバック
    /// </summary>
    private bool CallbackMessage(Core.NetworkMessage message)
    {
        // Handles the chain CheckRaidEventMatch, then ShowRaidLeaguePossibleMatchList, then the
        // give-up callback.
        bool conn = false;

        switch (message.Api)
        {
            case Common.ApiType.GetCareerRaidMatchOpponent:
                CheckRaidEventMatch set = (CheckRaidEventMatch)message;
                if (set.IsSuccess)
                {
                    if (set.next_match_away_user_id != null)
                    {
                        // A non-zero away id starts the results request with this same handler; a
                        // zero or missing id ends the chain at the callback.
                        int chkID = (int)set.next_match_away_user_id;
                        if (chkID != 0)
                        {
                            new ShowRaidLeaguePossibleMatchList(CallbackMessage, chkID).Send();
                        }
                        else
                        {
                            m_giveupAfter.Invoke(message);
                        }
                    }
                    else
                    {
                        m_giveupAfter.Invoke(message);
                    }

                    conn = true;
                }
                break;
            // The raid league result, the selected league number, the ranking and the next match
            // users are stored before the callback runs.
            case Common.ApiType.GetUserCareerRaidResults:
                ShowRaidLeaguePossibleMatchList result = (ShowRaidLeaguePossibleMatchList)message;
                if (result.IsSuccess)
                {
                    CareerDataManager.Instance.mUserCareerLeagueResult = result.user_raid_league_result;
                    CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = result.user_raid_league_result.career_league_id;
                    CareerDataManager.Instance.SetLeagueRanking(result.raid_league_overall_ranking);
                    CareerDataManager.Instance.mNextMatchUser = result.target_users;

                    m_giveupAfter.Invoke(message);

                    conn = true;
                }
                break;
        }

        // Returns true only for a successful reply of one of the two APIs. A failed reply returns
        // false without invoking the give-up callback.
        return conn;
    }

    /// <summary>
    /// ゴールキーパーのパラメータをスタミナで補正する
    /// </summary>
    /// <param name="keeper">対象のゴールキーパー</param>
    /// <param name="param">パラメータ</param>
    /// <returns>補正後のパラメータ</returns>
    private int getGKParam(GoalKeeper keeper, int param)
    {
        int result = param;

        // A null keeper returns the parameter unscaled.
        if (keeper != null)
        {
            // The parameter is multiplied by mEnergy / mMaxEnergy and then truncated to int.
            result = (int)(param * (keeper.mEnergy / keeper.mMaxEnergy));
        }

        return result;
    }

    /// <summary>
    /// 選手のパラメータをスタミナで補正して取得する
    /// </summary>
    /// <param name="player">対象選手情報</param>
    /// <param name="param_id">パラメータID</param>
    /// <returns>0 : playerがnullの場合, それ以外 : 算出された値</returns>
    private int getParameter(FieldPlayer player, int param_id)
    {
        // A missing FieldPlayer counts as 0 toward team power.
        if (player == null)
        {
            return 0;
        }

        int result = 0;

        // Ids 2-9 each return a base stat plus its bonus, id 10 returns Aptitude, and any other id
        // throws.
        switch (param_id)
        {
            case 6:
                result = player.mAgility + player.mAgilityBonus;
                break;
            case 7:
                result = player.mAssist + player.mAssistBonus;
                break;
            case 8:
                result = player.mControl + player.mControlBonus;
                break;
            case 9:
                result = player.mDefense + player.mDefenseBonus;
                break;
            case 3:
                result = player.mHeader + player.mHeaderBonus;
                break;
            case 2:
                result = player.mShotPower + player.mShotBonus;
                break;
            case 4:
                result = player.mSpeed + player.mSpeedBonus;
                break;
            case 5:
                result = player.mToughness + player.mToughnessBonus;
                break;
            case 10:
                result = player.Aptitude;
                break;
            default:
                throw new Exception("wrong paramID=" + param_id);
        }

        // The result is scaled by the player's energy ratio and truncated to int, as in
        // getGKParam.
        result = (int)(result * (player.mEnergy / player.mMaxEnergy));
        return result;
    }

    /// <summary>
    /// 試合で使用した選手IDのリクエスト情報を作成する
    /// </summary>
    /// <param name="_playerTeam">リクエストを生成するソースの元</param>
    /// <returns>生成されたリクエスト情報</returns>
    private MatchRequest getMatchRequest(Team _playerTeam)
    {
        // A null team returns an instance with every id null.
        MatchRequest request = new MatchRequest();

        if(_playerTeam != null)
        {
            // Field ids are filled only when the array exists and has at most ten entries; slots
            // 0-9 map to id_1 through id_10.
            if (_playerTeam.mFieldPlayers != null && 10 >= _playerTeam.mFieldPlayers.Length)
            {
                request.id_1 = getUserFootballerID(_playerTeam.mFieldPlayers[0].GetComponent<Player>());
                request.id_2 = getUserFootballerID(_playerTeam.mFieldPlayers[1].GetComponent<Player>());
                request.id_3 = getUserFootballerID(_playerTeam.mFieldPlayers[2].GetComponent<Player>());
                request.id_4 = getUserFootballerID(_playerTeam.mFieldPlayers[3].GetComponent<Player>());
                request.id_5 = getUserFootballerID(_playerTeam.mFieldPlayers[4].GetComponent<Player>());
                request.id_6 = getUserFootballerID(_playerTeam.mFieldPlayers[5].GetComponent<Player>());
                request.id_7 = getUserFootballerID(_playerTeam.mFieldPlayers[6].GetComponent<Player>());
                request.id_8 = getUserFootballerID(_playerTeam.mFieldPlayers[7].GetComponent<Player>());
                request.id_9 = getUserFootballerID(_playerTeam.mFieldPlayers[8].GetComponent<Player>());
                request.id_10 = getUserFootballerID(_playerTeam.mFieldPlayers[9].GetComponent<Player>());
            }

            // The keeper id stays null when there is no goalkeeper object.
            if (_playerTeam.mGoalKeeper != null)
            {
                request.keeper_id = getUserFootballerID(_playerTeam.mGoalKeeper.GetComponent<Player>());
            }

            // Bench ids are filled only when the array exists and has at most five entries; slots
            // 0-4 map to id_bench_1 through id_bench_5.
            if (_playerTeam.mSubPlayers != null && 5 >= _playerTeam.mSubPlayers.Length)
            {
                request.id_bench_1 = getUserFootballerID(_playerTeam.mSubPlayers[0].GetComponent<Player>());
                request.id_bench_2 = getUserFootballerID(_playerTeam.mSubPlayers[1].GetComponent<Player>());
                request.id_bench_3 = getUserFootballerID(_playerTeam.mSubPlayers[2].GetComponent<Player>());
                request.id_bench_4 = getUserFootballerID(_playerTeam.mSubPlayers[3].GetComponent<Player>());
                request.id_bench_5 = getUserFootballerID(_playerTeam.mSubPlayers[4].GetComponent<Player>());
            }
        }

        return request;
    }

    /// <summary>
    /// 試合で使用したフレンドのユーザーID一覧を取得する
    /// </summary>
    /// <param name="_playerTeam">ユーザーのチームを起点として選手情報を探索する</param>
    /// <returns>使用されているフレンド数分のユーザーID一覧</returns>
    private List<int> getUseFrienduserIds(Team _playerTeam)
    {
        // Collects helper owners' user ids in the order field players, keeper, bench. One id is
        // added per rented player, so duplicates are possible.
        List<int> result = new List<int>();

        if (_playerTeam != null)
        {
            if (_playerTeam.mFieldPlayers != null)
            {
                for (int idx = 0; idx < _playerTeam.mFieldPlayers.Length; idx++)
                {
                    if (_playerTeam.mFieldPlayers[idx] != null)
                    {
                        Player temp = _playerTeam.mFieldPlayers[idx].GetComponent<Player>();

                        if (temp != null && temp.mHelperData != null && temp.mHelperData.other_user != null)
                        {
                            result.Add(temp.mHelperData.other_user.user_id);
                        }
                    }
                }
            }

            if (_playerTeam.mGoalKeeper != null)
            {
                Player pGoalKeeper = _playerTeam.mGoalKeeper.GetComponent<Player>();

                if (pGoalKeeper != null && pGoalKeeper.mHelperData != null && pGoalKeeper.mHelperData.other_user != null)
                {
                    result.Add(pGoalKeeper.mHelperData.other_user.user_id);
                }
            }

            if (_playerTeam.mSubPlayers != null)
            {
                for (int idx = 0; idx < _playerTeam.mSubPlayers.Length; idx++)
                {
                    if (_playerTeam.mSubPlayers[idx] != null)
                    {
                        Player pSubPlayer = _playerTeam.mSubPlayers[idx].GetComponent<Player>();

                        if (pSubPlayer != null && pSubPlayer.mHelperData != null && pSubPlayer.mHelperData.other_user != null)
                        {
                            result.Add(pSubPlayer.mHelperData.other_user.user_id);
                        }
                    }
                }
            }
        }

        // Returns null instead of an empty list, so requests omit the field when no helper was
        // used.
        return result.Count > 0 ? result : null;
    }

    /// <summary>
    /// 試合で利用しているユーザー保有選手IDを取得する
    /// </summary>
    /// <param name="player">対象の選手情報</param>
    /// <returns>探索結果。助っ人または未設定の場合はnull</returns>
    private int? getUserFootballerID(Player player)
    {
        // Rented players and missing components give null; otherwise the club number is cast to
        // int.
        if (player != null && !player.IsHelper)
        {
            return (int)player.mNumberInTheClub;
        }

        return null;
    }

    /// <summary>
    /// チュートリアル大会の結果を設定する
    /// </summary>
    private void setTutorialCupResult()
    {
        // 対戦経過情報
        CupResult result = GameStateManager.mCurrentCupData.mResult;
        // Both cup results are updated in place on the current cup data, with no server request.
        OtherResult otherResult = GameStateManager.mCurrentCupData.mOtherResult;

        // 送信イベントIDを取得する
        int sendEvent = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
        // sendEvent and the ranking helper decide the tutorial ranking for the updated result.
        CupRankingBase cupRanking = new CupRankingBase();

        // 第1節
        if(result.target_phase_id.Value == 1)
        {
            // 得失点差を計算する
            result.phase_1_goal_diff = result.phase_1_goal_diff + (playerScore - opponentScore);

            // 勝敗を計算する
            if (playerScore > opponentScore)
            {
                // A win adds 3 points, a draw 1 and a loss none. Goal difference adds the margin,
                // so 2-1 adds +1 and 0-2 adds -2.
                result.phase_1_win = result.phase_1_win + 1;
                result.phase_1_point = result.phase_1_point + 3;
            }
            else if (playerScore < opponentScore)
            {
                result.phase_1_lose = result.phase_1_lose + 1;
            }
            else
            {
                result.phase_1_draw = result.phase_1_draw + 1;
                result.phase_1_point = result.phase_1_point + 1;
            }

            // ランクを設定する
            result.phase_1_ranking = cupRanking.SetupTutorial(result, sendEvent);

            // ランクを設定する
            otherResult.ranking = cupRanking.GetTutorialNextClubData().ranking;
        }
        else
        {
            // 得失点差を計算する
            result.phase_2_goal_diff = result.phase_2_goal_diff + (playerScore - opponentScore);

            // 勝敗を計算する
            if (playerScore > opponentScore)
            {
                // Any phase other than 1 is recorded as phase 2, with the same 3/1/0 point rule.
                result.phase_2_win = result.phase_2_win + 1;
                result.phase_2_point = result.phase_2_point + 3;
            }
            else if (playerScore < opponentScore)
            {
                result.phase_2_lose = result.phase_2_lose + 1;
            }
            else
            {
                result.phase_2_draw = result.phase_2_draw + 1;
                result.phase_2_point = result.phase_2_point + 1;
            }

            // ランクを設定する
            result.phase_2_ranking = cupRanking.SetupTutorial(result, sendEvent);

            // ランクを設定する
            otherResult.ranking = cupRanking.GetTutorialNextClubData().ranking;
        }
    }

    /// <summary>
    /// リザルトシーンのメンバー初期化
    /// </summary>
    private void initResultSceneMember()
    {
        //試合結果シーンのメンバー初期化
        if (null != m_ResultSceneMemberArray)
        {
            // Every slot is set to null at the start of each half; the array itself is kept.
            for (int i = 0; i < m_ResultSceneMemberArray.Length; i++)
            {
                m_ResultSceneMemberArray[i] = null;
            }
        }
    }

    /// <summary>
    /// リザルトシーンのメンバー解放
    /// </summary>
    private void ReleaseResultSceneMember()
    {
        //試合結果シーンのメンバー解放
        if (null != m_ResultSceneMemberArray)
        {
            // Slots are cleared and then the array reference itself is dropped, so later code sees
            // null.
            for (int i = 0; i < m_ResultSceneMemberArray.Length; i++)
            {
                m_ResultSceneMemberArray[i] = null;
            }
            m_ResultSceneMemberArray = null;
        }
    }

    /// <summary> 
    /// 試合で使用した選手IDの送信用情報
    /// </summary>
    private class MatchRequest
    {
        /// <summary>
        /// The fields are nullable so that rented players and missing slots are sent as null.
        /// </summary>
        public int? id_1;
        public int? id_2;
        public int? id_3;
        public int? id_4;
        public int? id_5;
        public int? id_6;
        public int? id_7;
        public int? id_8;
        public int? id_9;
        public int? id_10;
        public int? keeper_id;
        public int? id_bench_1;
        public int? id_bench_2;
        public int? id_bench_3;
        public int? id_bench_4;
        public int? id_bench_5;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public MatchRequest()
        {
            // Every id starts as null, and getMatchRequest fills only the slots it can read.
            id_1 = null;
            id_2 = null;
            id_3 = null;
            id_4 = null;
            id_5 = null;
            id_6 = null;
            id_7 = null;
            id_8 = null;
            id_9 = null;
            id_10 = null;
            keeper_id = null;
            id_bench_1 = null;
            id_bench_2 = null;
            id_bench_3 = null;
            id_bench_4 = null;
            id_bench_5 = null;
        }
    }

    #region 進行制御に関わるデータ

    /**
     * @brief チャンスの回数値
     */
    public static readonly int ChanceTimes = 5;    // 前後半それぞれの決定機の数

    /**
     * @brief 試合での決定機
     */
    public FinishPattern[] Chances = new FinishPattern[ChanceTimes];  // チャンスの結果を格納する．

    #endregion

    #region 対戦経過結果リザルトへ渡す情報

    /// <summary>
    /// Set by StartingGame. Of the code here, only the error branches of StartTheGameCallback and
    /// SaveCallbackMessage set it back to false.
    /// </summary>
    public bool isStarting;
    public bool mIsYaocho = false;
    /// <summary>
    /// When set, PlayTheGame plays only a second half, from a fixed score and with three player
    /// chances, and skips grading and the rating saves.
    /// </summary>
    public bool mIsHalfGame = false;
    public bool mIsNoneSkill = false;
    /// <summary>
    /// When set, every player chance takes pattern 0 until the player's score is above zero.
    /// </summary>
    public bool mIsEmitShotAndGoal = false;
    /// <summary>
    /// Written by each mode's start path or the friend start reply, and sent back by the matching
    /// save or give-up request.
    /// </summary>
    public string transaction_key;

    private MatchRecord match_status_obj;
    private Dictionary<string, int> checkMasterVersions;
    /// <summary>
    /// Snapshots taken when a second half starts, and overwritten by SetGiveUpData.
    /// </summary>
    private int playerFirstScore;
    private int opponentFirstScore;
    /// <summary>
    /// Copied from MatchData by setSendingMatchResultData; every start, save and give-up message
    /// reads these fields.
    /// </summary>
    private int playerScore;
    private int opponentScore;
    private int playerFormation;
    private int opponentFormation;
    private int playerPossessionCnt;
    private int opponentPossessionCnt;
    private int playerSkillCnt;
    private int opponentSkillCnt;
    private int playerShootCnt;
    private int opponentShootCnt;
    private int playerSetPlayCnt;
    private int opponentSetPlayCnt;
    private List<Experience> sendingExpData;        // 試合でユーザーが獲得した選手毎の獲得経験値まとめデータ
    private List<RentedHelper> helperResultData;    // 試合でユーザーが借りた助っ人データ
    private List<ScorerFootballer> sendingPlayerScorerData;       // 試合でユーザーチームによってゴールを決めた選手まとめデータ
    private List<ScorerFootballer> sendingOpposingScorerData;     // 試合で対戦者によってゴールを決められた対戦チーム選手まとめデータ

    #endregion

    public int stadiumID = 0;

    #region ポゼッション計算用のチーム力

    /// <summary>
    /// Written by DivideChances for each half. Power is control plus defense, possibly reduced for
    /// a five-back line.
    /// </summary>
    public int playerTeamPower;
    public int playerTeamDefense;
    public int playerTeamControl;

    public int opposingTeamPower;
    public int opposingTeamDefense;
    public int opposingTeamControl;

    #endregion

    public bool replay;
}
