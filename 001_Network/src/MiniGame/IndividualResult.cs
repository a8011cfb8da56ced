/*
 * Result screen for individual training. Init shows the object, keeps the ResultParam for the
 * caller and writes its values into whichever Text fields are set. The caller then polls IsEnd and
 * IsContinue, which the two buttons set. Continue also hides the screen; End leaves it shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame
{
	/// <summary>
	/// 個人練のリザルト。獲得経験値などを表示し、終了かコンティニューが選ばれるまで待つ。
	/// </summary>
	public class IndividualResult : MonoBehaviour
	{
		/// <summary>
		/// 表示する結果
		/// </summary>
		public class ResultParam
		{
			public int m_Score;
			public OwnedFootballerData m_UserFootballerOld;	// トレーニング前の選手
			public OwnedFootballerData m_UserFootballer;	// トレーニング後の選手
			public int m_Cost;
			public int m_TrainingNum;
			public float m_LevelRate;
			public float m_Rate;
			public int m_FootballerExp;
			public int m_ClubExp;
			public int m_GuildPoint;
		}

		public Text eScore;
		public Text eFootballerExp;
		public Text eClubExp;
		public Text eGuildPoint;
		public Text eRate;
		public Text eCost;

		private bool m_isEnd;
		private bool m_isContinue;

		/// <summary>
		/// Kept so the caller can still read the before and after footballers once a button has
		/// been pressed.
		/// </summary>
		public ResultParam mParam { get; private set; }

		public void Init(ResultParam param)
		{
			gameObject.SetActive(true);
			mParam = param;
			// The flags are cleared on each Init so a reused screen does not report the previous
			// choice.
			m_isEnd = false;
			m_isContinue = false;

			if (eScore != null) eScore.text = param.m_Score.ToString();
			if (eFootballerExp != null) eFootballerExp.text = param.m_FootballerExp.ToString();
			if (eClubExp != null) eClubExp.text = param.m_ClubExp.ToString();
			if (eGuildPoint != null) eGuildPoint.text = param.m_GuildPoint.ToString();
			// One decimal place: a rate of 2 shows as "2.0" and 1.5 as "1.5".
			if (eRate != null) eRate.text = param.m_Rate.ToString("F1");
			if (eCost != null) eCost.text = param.m_Cost.ToString();
		}

		public bool IsEnd()
		{
			return m_isEnd;
		}

		public bool IsContinue()
		{
			return m_isContinue;
		}

		// 終了ボタン (インスペクターで登録)
		public void OnClickEnd()
		{
			m_isEnd = true;
		}

		// コンティニューボタン (インスペクターで登録)
		public void OnClickContinue()
		{
			m_isContinue = true;
			// Hiding here means the screen is already gone when the caller sees IsContinue.
			gameObject.SetActive(false);
		}
	}
}
