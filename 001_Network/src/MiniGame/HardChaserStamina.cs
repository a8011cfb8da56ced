/*
 * Stamina that counts down from e_StaminaMax to 0 and shows the fraction left as eGauge's fill.
 * Awake and Reset refill it, and SubStamina lowers it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame
{
	/// <summary>
	/// 鬼ドリのスタミナ
	/// </summary>
	public class HardChaserStamina : MonoBehaviour
	{
		public int e_StaminaMax = 100;	///< スタミナの最大
		public Image eGauge;			///< スタミナゲージ

		private int m_stamina;

		void Awake()
		{
			m_stamina = e_StaminaMax;
		}

		public void Reset()
		{
			m_stamina = e_StaminaMax;
			UpdateView();
		}

		public int GetStamina()
		{
			return m_stamina;
		}

		/// <summary>
		/// スタミナを減らして残りを返す
		/// </summary>
		public int SubStamina(int point)
		{
			// Clamped at 0. For example, with 10 left, SubStamina(30) returns 0.
			m_stamina = Mathf.Max(m_stamina - point, 0);
			UpdateView();
			return m_stamina;
		}

		private void UpdateView()
		{
			// The max check keeps the fill from dividing by zero.
			if (eGauge != null && e_StaminaMax > 0)
			{
				eGauge.fillAmount = (float)m_stamina / e_StaminaMax;
			}
		}
	}
}
