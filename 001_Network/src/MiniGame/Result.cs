/*
 * Daily training result screen. Init shows the score, best and total points, and a record marker.
 * It keeps the status and transaction status for the caller and offers the continue button only
 * when a status is given. The caller polls IsEnd and IsContinue. Reset hides the screen and clears
 * both flags for the next round.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame
{
	/// <summary>
	/// 日替わりトレーニングのリザルト。終了ボタンかコンティニューボタンが押されるまで表示する。
	/// </summary>
	public class Result : MonoBehaviour
	{
		public Text eScore;			///< 今回のスコア
		public Text eMaxPoint;		///< 最高ポイント
		public Text eTotalPoint;	///< 合計ポイント
		public GameObject eRecord;	///< 記録更新の表示
		public GameObject eContinueButton;	///< コンティニューボタン (挑戦できる間だけ)

		private bool m_isEnd;
		private bool m_isContinue;

		public DailyTrainingStatus mStatus { get; private set; }
		/// <summary>
		/// Nullable and stored exactly as passed. The screen does not read it itself.
		/// </summary>
		public int? mTransactionStatus { get; private set; }

		/// <summary>
		/// 結果を表示する
		/// </summary>
		public void Init(int score, int max_point, int total_point, bool is_change_record, DailyTrainingStatus status, int? transaction_status)
		{
			gameObject.SetActive(true);
			m_isEnd = false;
			m_isContinue = false;
			mStatus = status;
			mTransactionStatus = transaction_status;

			if (eScore != null) eScore.text = score.ToString();
			if (eMaxPoint != null) eMaxPoint.text = max_point.ToString();
			if (eTotalPoint != null) eTotalPoint.text = total_point.ToString();
			if (eRecord != null) eRecord.SetActive(is_change_record);
			// A null status hides the continue button, so only End can be pressed.
			if (eContinueButton != null) eContinueButton.SetActive(status != null);
		}

		public void Reset()
		{
			m_isEnd = false;
			m_isContinue = false;
			gameObject.SetActive(false);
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
			// End leaves the screen visible; it stays up until Reset is called.
			m_isEnd = true;
		}

		// コンティニューボタン (インスペクターで登録)
		public void OnClickContinue()
		{
			m_isContinue = true;
			gameObject.SetActive(false);
		}
	}
}
