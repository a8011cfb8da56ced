/*
 * Keeps one mini-game session as a singleton. InitGame sets the mode and clears the points and
 * result rows; the start reply's Apply*MasterHash clears them again while keeping the mode. Each
 * scoring event goes through CalcDailyTrainingScore or CalcIndividualTrainingScore, which returns
 * the points and appends a result row, and the running total grows only through AddScorePoint. The
 * Get* methods then give the total, the rows and short strings built from the mode for the save
 * request.
 */
using System.Collections.Generic;
using System.Text;

namespace MiniGame
{
	/// <summary>
	/// ミニゲームの進行データ。遊んでいるゲームの種類、獲得ポイント、コンボ、1回ごとの結果、
	/// キャンペーンのスケジュール、サーバーと照合するマスターのハッシュを持つ。
	/// Every scoring event is worked out by Calc*TrainingScore and kept as one result row for the
	/// save request. The master hash is the one the start reply gave; until then it is made from
	/// the versions of the masters the mode uses.
	/// </summary>
	public class GameManager
	{
		private static GameManager s_instance;

		private MenuType m_type = MenuType.NONE;
		private int m_totalPoint;
		private int m_comboCount;
		private List<int> m_scheduleIds = new List<int>();
		/// <summary>
		/// Both modes share this hash. InitGame does not clear it, so once it is set it carries
		/// over to later games.
		/// </summary>
		private string m_masterHash = string.Empty;
		private List<DailyTrainingResult> m_dailyResults = new List<DailyTrainingResult>();
		private List<IndividualTrainingResult> m_individualResults = new List<IndividualTrainingResult>();

		public static GameManager Instance()
		{
			if (s_instance == null)
			{
				s_instance = new GameManager();
			}
			return s_instance;
		}

		/// <summary>
		/// ゲームの開始 (ポイント、コンボ、結果を消す)
		/// </summary>
		public void InitGame(MenuType type)
		{
			m_type = type;
			m_totalPoint = 0;
			m_comboCount = 0;
			m_dailyResults = new List<DailyTrainingResult>();
			m_individualResults = new List<IndividualTrainingResult>();
		}

		public void SetSchduleIdList(List<int> schedule_ids)
		{
			m_scheduleIds = schedule_ids;
		}

		public void AddScorePoint(int point)
		{
			m_totalPoint += point;
		}

		public void SetComboCount(int count)
		{
			m_comboCount = count;
		}

		/// <summary>
		/// 日替わりの1回の得点 : (得点 + コンボボーナス) × チャンスボールの倍率。評価と回数は結果に残す。
		/// </summary>
		/// <param name="evaluation">評価の係数 (MiniGameManager.EVALUATION_TBL)</param>
		/// <param name="chance_ball">チャンスボールの係数 (CHANCE_BALL_TBL、1:通常 2:チャンスボール)</param>
		/// <param name="chance_ball_rate">チャンスボールの倍率</param>
		public int CalcDailyTrainingScore(int score, int combo_bonus, int combo, int evaluation, int chance_ball, int chance_ball_rate)
		{
			// The chance-ball rate applies only when chance_ball is above 1. Score 100 and bonus
			// 20 give 120, or 360 with chance_ball 2 and rate 3.
			int earn = (score + combo_bonus) * ((chance_ball > 1) ? chance_ball_rate : 1);

			DailyTrainingResult result = new DailyTrainingResult();
			result.earn_point = earn;
			result.combo_count = combo;
			result.evaluation = evaluation;
			result.chance_ball = (chance_ball > 1) ? 1 : 0;
			// The rate is stored even when it was not applied.
			result.chance_ball_rate = chance_ball_rate;
			m_dailyResults.Add(result);

			return earn;
		}

		/// <summary>
		/// 個人練の1回の得点 : (得点 + コンボボーナス) × チャンスボールの倍率 × トリック/キャンペーンの倍率。
		/// </summary>
		/// <param name="trick_mode">トリックの係数 (TRICK_MODE_TBL、1:通常 2:トリック)</param>
		/// <param name="campaign_rate">倍率 (1未満は1)</param>
		public int CalcIndividualTrainingScore(int score, int combo_bonus, int combo, int evaluation, int chance_ball, int trick_mode, int trick_gauge_progress, int chance_ball_rate, int campaign_rate)
		{
			// Campaign rates below 2 count as 1, but the raw value is still stored in the row.
			// Score 100, bonus 20, no chance ball and campaign rate 2 give 240.
			int rate = (campaign_rate > 1) ? campaign_rate : 1;
			int earn = (score + combo_bonus) * ((chance_ball > 1) ? chance_ball_rate : 1) * rate;

			IndividualTrainingResult result = new IndividualTrainingResult();
			result.earn_point = earn;
			result.combo_count = combo;
			result.evaluation = evaluation;
			result.chance_ball = (chance_ball > 1) ? 1 : 0;
			result.trick_mode = (trick_mode > 1) ? 1 : 0;
			result.trick_gauge_progress = trick_gauge_progress;
			result.chance_ball_rate = chance_ball_rate;
			result.campaign_rate = campaign_rate;
			m_individualResults.Add(result);

			return earn;
		}

		// 開始の返信のマスターハッシュ。返信でゲームが始まるので、前のゲーム (続けて遊ぶ前) の得点と結果は消す
		public void ApplyDailyTrainingMasterHash(string hash)
		{
			// Keeps m_type but drops the points and rows made before the reply.
			InitGame(m_type);
			m_masterHash = hash;
		}

		public void ApplyIndividualTrainingMasterHash(string hash)
		{
			InitGame(m_type);
			m_masterHash = hash;
		}

		// サーバーのハッシュが無ければマスターのバージョンから作る
		public void CalcDailyTrainingMasterHash()
		{
			// Fills only an empty hash, so a hash from a start reply is not replaced.
			if (string.IsNullOrEmpty(m_masterHash))
			{
				m_masterHash = makeHash(SceneDefine.GetMessageStartDailyTrainingMasterVersions());
			}
		}

		public void CalcIndividualTrainingMasterHash()
		{
			if (string.IsNullOrEmpty(m_masterHash))
			{
				m_masterHash = makeHash(SceneDefine.GetMessageStartIndividualTrainingMasterVersions());
			}
		}

		public string GetDailyTrainingMasterVersionString()
		{
			return m_masterHash;
		}

		public int GetDailyTrainingTotalPoint()
		{
			return m_totalPoint;
		}

		/// <summary>
		/// 遊んだゲーム (ゲームの種類と回数)
		/// </summary>
		public string GetDailyTrainingGames()
		{
			// The mode number and the count are joined without a separator: mode 2 with 4 rows
			// gives "24".
			return string.Format("{0}{1}", (int)m_type, m_dailyResults.Count);
		}

		/// <summary>
		/// 結果 (ゲームの種類と獲得ポイント)
		/// </summary>
		public string GetDailyTrainingResults()
		{
			// Uses the shared total, so it returns the same string as GetIndividualTrainingResults
			// for the same session.
			return string.Format("{0}{1}", (int)m_type, m_totalPoint);
		}

		public List<DailyTrainingResult> GetDailyTrainingResultList()
		{
			return m_dailyResults;
		}

		public string GetIndividualTrainingGames()
		{
			return string.Format("{0}{1}", (int)m_type, m_individualResults.Count);
		}

		public string GetIndividualTrainingResults()
		{
			return string.Format("{0}{1}", (int)m_type, m_totalPoint);
		}

		public List<IndividualTrainingResult> GetIndividualTrainingResultList()
		{
			return m_individualResults;
		}

		private static string makeHash(List<MasterVersion> versions)
		{
			StringBuilder builder = new StringBuilder();
			foreach (MasterVersion version in versions)
			{
				// Each master adds "name:version;". An empty list gives an empty string, which the
				// Calc*MasterHash methods build again on their next call.
				builder.Append(version.data_name).Append(':').Append(version.version).Append(';');
			}
			return builder.ToString();
		}
	}
}
