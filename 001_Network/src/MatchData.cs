using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's results while it is computed and shown, kept between the halves and after the match
/// for the result and stats screens. TheGame fills it (scores, chances, ratings, stats), the finish
/// patterns add the goals, the cut scenes count the goals they show, CoachEvaluationGrading adds the
/// coach's rating and StatsWindowManager shows the last match.
/// </summary>
public static class MatchData
{
	/// <summary>
	/// 試合結果
	/// </summary>
	public enum ResultType
	{
		WIN,
		LOSE,
		DRAW,
		SURRENDER,
	}

	/// <summary>
	/// 前半/後半
	/// </summary>
	public enum Half
	{
		FIRST,
		SECOND,
	}

	/// <summary>
	/// 1チームの試合の記録 (リザルト用)
	/// </summary>
	public class TeamStats
	{
		public int score;
		public int formationId;
		public List<Rating> ratings;
		public GameObject[] goals;
		public int[] goalTimes;

		public int possessionCount;		// ポゼッション (攻撃したチャンスの数)
		public int setPlayCount;		// セットプレーのシュート数
		public int shootCount;			// シュート数
		public int skillCount;			// スキルの発動数

		/// <summary>
		/// Counts the skills of one chance's log that this team's players used: every player who
		/// used a skill counts once, and an interception skill counts once more.
		/// </summary>
		public void CountSkill(List<GameObject> use_skill, GameObject use_skill_intercept, Team team)
		{
			if (use_skill != null)
			{
				foreach (GameObject obj in use_skill)
				{
					if (IsTeamPlayer(obj, team))
					{
						skillCount++;
					}
				}
			}

			if (IsTeamPlayer(use_skill_intercept, team))
			{
				skillCount++;
			}
		}

		private static bool IsTeamPlayer(GameObject obj, Team team)
		{
			if (obj == null)
			{
				return false;
			}
			Player player = obj.GetComponent<Player>();
			return player != null && player.mHisTeam == team;
		}
	}

	/// <summary>
	/// 1チームが1試合で取れる得点の上限 (前後半のチャンスの数)
	/// </summary>
	private static readonly int GOAL_MAX = TheGame.ChanceTimes * 2;

	// スコア (試合の計算結果)
	public static int PlayerScore { get; set; }
	public static int OpponentScore { get; set; }
	public static int PlayerFirstHalfScore { get; set; }
	public static int OpponentFirstHalfScore { get; set; }

	// カットシーンで表示済みの得点 (演出用)
	public static int mPlayerTeamCountGoal { get; set; }
	public static int mOpponentCountGoal { get; set; }

	// PK戦か
	public static bool mIsPenalty { get; set; }

	public static ResultType MatchResult { get; set; }

	// 前半/後半のチャンス
	public static FinishPattern[] FirstHalfChances = new FinishPattern[TheGame.ChanceTimes];
	public static FinishPattern[] SecondHalfChances = new FinishPattern[TheGame.ChanceTimes];

	// 得点者と名前 (得点順、空きは null)、得点した選手のID、得点時間
	public static GameObject[] PlayerGoals = new GameObject[GOAL_MAX];
	public static GameObject[] OpponentGoals = new GameObject[GOAL_MAX];
	public static string[] PlayerGoalNames = new string[GOAL_MAX];
	public static string[] OpponentGoalNames = new string[GOAL_MAX];
	public static List<int> PlayerScorerIds = new List<int>();
	public static List<int> OpponentScorerIds = new List<int>();
	public static int[] PlayerGoalTimes = new int[GOAL_MAX];
	public static int[] OpponentGoalTimes = new int[GOAL_MAX];

	// 選手の評価 ([0]:GK [1～10]:フィールドプレイヤー [11～15]:控え)
	public static List<Rating> PlayerRatings { get; set; }
	public static List<Rating> OpponentRatings { get; set; }
	public static string[] PlayerNames = new string[16];
	public static float[] PlayerRatingValues = new float[16];
	public static string[] OpponentNames = new string[11];
	public static float[] OpponentRatingValues = new float[11];

	// 監督の評価点
	public static float SummaryRate { get; set; }

	// 対戦相手
	public static string OpponentTeamName { get; set; }
	public static int OpponentEmblemId { get; set; }
	public static int OpponentDivisionId { get; set; }

	// チームの記録
	public static TeamStats PlayerStats = new TeamStats();
	public static TeamStats OpponentStats = new TeamStats();

	// 試合後の報酬 (ドロップ、イベントの報酬)
	public static GetItem DropItem { get; set; }
	public static List<GetItem> RewardsList { get; set; }

	// ギルド大会で獲得予定のポイント
	public static int PlayerPointPlan { get; set; }
	public static int OpponentPointPlan { get; set; }

	/// <summary>
	/// The half whose chances are the latest: the second half once its chances are stored.
	/// </summary>
	public static Half CurrentHalf
	{
		get { return (SecondHalfChances[0] != null) ? Half.SECOND : Half.FIRST; }
	}

	/// <summary>
	/// The chances of CurrentHalf.
	/// </summary>
	public static FinishPattern[] CurrentHalfChances
	{
		get { return (CurrentHalf == Half.SECOND) ? SecondHalfChances : FirstHalfChances; }
	}

	/// <summary>
	/// 得点と得点者を 0 に戻す (前半開始時)
	/// </summary>
	public static void ResetScore()
	{
		PlayerScore = 0;
		OpponentScore = 0;
		PlayerFirstHalfScore = 0;
		OpponentFirstHalfScore = 0;
		mPlayerTeamCountGoal = 0;
		mOpponentCountGoal = 0;

		PlayerGoals = new GameObject[GOAL_MAX];
		OpponentGoals = new GameObject[GOAL_MAX];
		PlayerGoalNames = new string[GOAL_MAX];
		OpponentGoalNames = new string[GOAL_MAX];
		PlayerScorerIds = new List<int>();
		OpponentScorerIds = new List<int>();
		PlayerGoalTimes = new int[GOAL_MAX];
		OpponentGoalTimes = new int[GOAL_MAX];
	}

	/// <summary>
	/// 記録、チャンス、評価を消す (前半開始時)
	/// </summary>
	public static void ResetStats()
	{
		PlayerStats = new TeamStats();
		OpponentStats = new TeamStats();

		FirstHalfChances = new FinishPattern[TheGame.ChanceTimes];
		SecondHalfChances = new FinishPattern[TheGame.ChanceTimes];

		PlayerRatings = null;
		OpponentRatings = null;
		PlayerNames = new string[16];
		PlayerRatingValues = new float[16];
		OpponentNames = new string[11];
		OpponentRatingValues = new float[11];
		SummaryRate = 0f;
		ResetData();
	}

	/// <summary>
	/// リザルト画面の報酬と対戦相手の表示を消す
	/// </summary>
	public static void ResetData()
	{
		DropItem = null;
		RewardsList = null;
		PlayerPointPlan = 0;
		OpponentPointPlan = 0;
		OpponentEmblemId = 0;
		OpponentDivisionId = 0;
	}

	public static void ClearDropItem()
	{
		DropItem = null;
	}

	public static void ClearRaidDropItems()
	{
		RewardsList = null;
	}

	/// <summary>
	/// 試合のチャンスが作られているか
	/// </summary>
	public static bool IsBuild()
	{
		return FirstHalfChances[0] != null || SecondHalfChances[0] != null;
	}

	/// <summary>
	/// 試合のチャンス (FinishPattern) のオブジェクトを破棄する
	/// </summary>
	public static void Destroy()
	{
		foreach (FinishPattern chance in FirstHalfChances)
		{
			if (chance != null)
			{
				Object.Destroy(chance.gameObject);
			}
		}
		foreach (FinishPattern chance in SecondHalfChances)
		{
			if (chance != null)
			{
				Object.Destroy(chance.gameObject);
			}
		}
	}

	/// <summary>
	/// 試合の記録をすべて消す
	/// </summary>
	public static void DestroyMatchData()
	{
		ResetScore();
		ResetStats();
		MatchResult = ResultType.DRAW;
		OpponentTeamName = null;
		mIsPenalty = false;
	}

	/// <summary>
	/// スコアから勝敗を決める
	/// </summary>
	public static ResultType JudgeResult()
	{
		if (PlayerScore > OpponentScore)
		{
			return ResultType.WIN;
		}
		if (PlayerScore < OpponentScore)
		{
			return ResultType.LOSE;
		}
		return ResultType.DRAW;
	}

	/// <summary>
	/// Readies the counts that the second half's scenes and the result scene show: they start from
	/// the first-half score, also when first-half scenes were skipped.
	/// </summary>
	public static void SetupResultTable()
	{
		mPlayerTeamCountGoal = PlayerFirstHalfScore;
		mOpponentCountGoal = OpponentFirstHalfScore;
	}

	/// <summary>
	/// 試合がチュートリアルシーンの中か: the match is shown in its scenes (the cut scenes 45 - 81, which
	/// CutScene.sceneChange calls tutorial scenes), so its end leaves them for the match screen or, before
	/// the sign-up, for the opening's demo.
	/// </summary>
	public static bool IsTutorial()
	{
		return !CutScene.mChangeOutOfGame;
	}

	/// <summary>
	/// チュートリアルの試合を終える: the opening's match gives the game back (mode Top); a mode's match
	/// keeps its mode for the result screen.
	/// </summary>
	public static void FinishTutorial()
	{
		if (GameStateManager.mGameMode == GameStateManager.GameMode.Opening)
		{
			GameStateManager.mGameMode = GameStateManager.GameMode.Top;
		}
	}
}
