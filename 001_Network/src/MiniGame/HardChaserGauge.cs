/*
 * Timing gauge. StartGauge restarts a timer, and Update advances it by frame time while filling
 * eGauge from 0 to 1 over m_gaugeTime. StopGauge stops the timer and turns the elapsed time into a
 * value from ePoints: the closer to the middle of the gauge time, the higher the value. Stopping
 * after the gauge time has passed gives 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame
{
	/// <summary>
	/// 鬼ドリのタイミングゲージ。StartGauge から StopGauge までの時間でポイントが決まる
	/// (ゲージの時間 e_GaugeTime の中心に近いほど高い、外れたら 0)。
	/// </summary>
	public class HardChaserGauge : MonoBehaviour
	{
		public Image eGauge;			///< ゲージ
		public int[] ePoints = { 0, 1, 2, 3 };	///< 中心からの近さ (外側→中心) ごとのポイント

		private float m_gaugeTime = 1f;
		private float m_elapsed;
		private bool m_isRun;
		private int m_no;

		public void Reset()
		{
			m_isRun = false;
			m_elapsed = 0f;
			if (eGauge != null) eGauge.fillAmount = 0f;
		}

		public void StartGauge(int no)
		{
			m_no = no;
			m_elapsed = 0f;
			m_isRun = true;
		}

		/// <summary>
		/// ゲージを止めてポイントを返す
		/// </summary>
		public int StopGauge()
		{
			m_isRun = false;
			// The gauge keeps counting after it is full, so a late stop falls into this branch. A
			// zero or negative gauge time also gives 0.
			if (ePoints == null || ePoints.Length == 0 || m_gaugeTime <= 0f || m_elapsed > m_gaugeTime)
			{
				return 0;
			}
			float distance = Mathf.Abs(m_elapsed / m_gaugeTime - 0.5f) * 2f;	// 0:中心 1:端
			// Example with a gauge time of 1 and four points: 0.5 s gives distance 0 and index 4,
			// clamped to 3. 0.3 s gives distance 0.4, 0.6*4=2.4, index 2. 0.1 s gives distance
			// 0.8, index 0.
			int index = Mathf.Clamp((int)((1f - distance) * ePoints.Length), 0, ePoints.Length - 1);
			return ePoints[index];
		}

		public void SetGaugeTime(float sec)
		{
			m_gaugeTime = sec;
		}

		public void FadeSetting(bool is_fade)
		{
			if (eGauge != null)
			{
				Color color = eGauge.color;
				color.a = is_fade ? 0.5f : 1f;
				eGauge.color = color;
			}
		}

		void Update()
		{
			if (!m_isRun)
			{
				return;
			}
			m_elapsed += Time.deltaTime;
			if (eGauge != null) eGauge.fillAmount = (m_gaugeTime > 0f) ? Mathf.Clamp01(m_elapsed / m_gaugeTime) : 1f;
		}
	}
}
