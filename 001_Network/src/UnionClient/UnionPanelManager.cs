using UnityEngine;
using UnityEngine.UI;

namespace UnionClient
{
	/// <summary>
	/// 横スクロールのパネル（未所属トップ：検索・勧誘・作成）．
	/// Brings one panel to the centre: at once (InitScrollForcus) or by scrolling over eScrollTime
	/// seconds (AutoScroll).
	/// </summary>
	public class UnionPanelManager : MonoBehaviour
	{
		public ScrollRect		e_ScrollRect;
		public RectTransform[]	e_Panels;
		public float			eScrollTime = 0.3f;

		private float	m_startPosition = 0f;
		private float	m_targetPosition = 0f;
		private float	m_time = -1f;		// -1 でスクロールなし

		/// <summary>
		/// パネルまでスクロールする
		/// </summary>
		public void AutoScroll(int panel_no)
		{
			m_startPosition = e_ScrollRect.horizontalNormalizedPosition;
			m_targetPosition = getPosition(panel_no);
			m_time = 0f;
		}

		/// <summary>
		/// パネルを表示した状態にする
		/// </summary>
		public void InitScrollForcus(int panel_no)
		{
			m_time = -1f;
			e_ScrollRect.horizontalNormalizedPosition = getPosition(panel_no);
		}

		void Update()
		{
			if (m_time < 0f)
			{
				return;
			}
			m_time += Time.deltaTime;
			float rate = (eScrollTime > 0f) ? Mathf.Clamp01(m_time / eScrollTime) : 1f;
			e_ScrollRect.horizontalNormalizedPosition = Mathf.Lerp(m_startPosition, m_targetPosition, rate);
			if (rate >= 1f)
			{
				m_time = -1f;
			}
		}

		// パネル番号 → スクロール位置（0～1）
		private float getPosition(int panel_no)
		{
			if (e_Panels.Length <= 1)
			{
				return 0f;
			}
			return Mathf.Clamp01((float)panel_no / (e_Panels.Length - 1));
		}
	}
}
