/*
 * Toggles pause by setting Time.timeScale to 0 or 1 and showing eMenu. This freezes timers driven
 * by Time.deltaTime, such as those in HardChaserGauge and Header.
 */
using UnityEngine;

namespace MiniGame
{
	/// <summary>
	/// ミニゲームのポーズ。ポーズ中は時間を止める。
	/// </summary>
	public class Pause : MonoBehaviour
	{
		public GameObject eMenu;	///< ポーズ中の表示

		private bool m_isPause = false;

		public bool IsPause()
		{
			return m_isPause;
		}

		// ポーズボタン (ポーズの切り替え)
		public void OnClickPause()
		{
			m_isPause = !m_isPause;
			Time.timeScale = m_isPause ? 0f : 1f;
			if (eMenu != null)
			{
				eMenu.SetActive(m_isPause);
			}
		}
	}
}
