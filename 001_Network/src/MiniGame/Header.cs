using UnityEngine;
using UnityEngine.UI;

namespace MiniGame
{
	/// <summary>
	/// ミニゲームのヘッダー。スコア、合計ポイント、残り時間、ライフ、獲得ポイントの演出を表示する。
	/// The timer counts down from e_TimeLimit (lifting uses the gauge time instead); the game is over
	/// when the time is up or the lives are gone.
	/// </summary>
	public class Header : MonoBehaviour
	{
		public Text eScore;				///< 今回のスコア
		public Text eTotal;				///< 合計ポイント
		public Text eTime;				///< 残り時間
		public Text eLife;				///< ライフ
		public Text eGradePoint;		///< 獲得ポイントの演出
		public GameObject eTimeRoot;	///< 時間表示 (リフティングでは出さない)
		public float e_TimeLimit = 60f;	///< 制限時間 (秒)
		public int e_LifeMax = 3;		///< ライフの初期値

		private int m_score;
		private int m_total;
		private int m_life;
		private float m_time;
		private float m_timeLimit;
		private bool m_isTimerRun;
		private bool m_useLife;

		public int Score { get { return m_score; } }
		public int Total { get { return m_total; } }

		/// <summary>
		/// ゲームの種類ごとの初期化
		/// </summary>
		/// <param name="total">これまでの合計ポイント</param>
		/// <param name="is_lifting">リフティングか</param>
		/// <param name="gauge_time">リフティングの制限時間 (0なら e_TimeLimit)</param>
		/// <param name="show_time">時間を表示するか</param>
		/// <param name="use_life">ライフ制か (フリーキックは1球ごとにライフを減らす)</param>
		public void Init(int total, bool is_lifting, float gauge_time, bool show_time, bool use_life)
		{
			m_total = total;
			m_useLife = use_life;
			m_timeLimit = (gauge_time <= 0f) ? e_TimeLimit : gauge_time;
			if (eTimeRoot != null)
			{
				eTimeRoot.SetActive(show_time);
			}
			Reset(true);
		}

		/// <summary>
		/// スコア、時間、ライフを戻して表示する
		/// </summary>
		public void Reset(bool is_update)
		{
			m_score = 0;
			m_time = m_timeLimit;
			m_life = e_LifeMax;
			m_isTimerRun = false;
			UpdateView();
		}

		public void AddScorePoint(int point, float rate)
		{
			int add = (int)(point * rate);
			m_score += add;
			m_total += add;
			UpdateView();
		}

		public void StartGradePoint(int point, float rate)
		{
			if (eGradePoint != null)
			{
				eGradePoint.gameObject.SetActive(true);
				eGradePoint.text = ((int)(point * rate)).ToString();
			}
		}

		public void ResetGradePoint()
		{
			if (eGradePoint != null)
			{
				eGradePoint.gameObject.SetActive(false);
			}
		}

		public void AddLife(int add)
		{
			SetLife(m_life + add);
		}

		public void SetLife(int num)
		{
			m_life = Mathf.Max(num, 0);
			UpdateView();
		}

		public void TimerStart()
		{
			m_isTimerRun = true;
		}

		public void TimerStop()
		{
			m_isTimerRun = false;
		}

		public bool IsTimeUp()
		{
			return m_time <= 0f;
		}

		public bool IsGameOver()
		{
			return IsTimeUp() || (m_useLife && m_life <= 0);
		}

		void Update()
		{
			if (!m_isTimerRun)
			{
				return;
			}
			m_time = Mathf.Max(m_time - Time.deltaTime, 0f);
			if (m_time <= 0f)
			{
				m_isTimerRun = false;
			}
			UpdateView();
		}

		private void UpdateView()
		{
			if (eScore != null) eScore.text = m_score.ToString();
			if (eTotal != null) eTotal.text = m_total.ToString();
			if (eTime != null) eTime.text = ((int)System.Math.Ceiling(m_time)).ToString();
			if (eLife != null) eLife.text = m_life.ToString();
		}
	}
}
