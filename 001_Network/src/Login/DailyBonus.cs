/*
 * Fills one day cell of the normal login bonus. Init clears the previous rows and sets the day
 * number and today's focus. It then clones the BonusItem template under eLayout for each non-null
 * item of daily.
 */
namespace Login
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 通常ログインボーナスの1日分
	/// Shows the day number and one BonusItem row per reward of the day.
	/// </summary>
	public class DailyBonus : MonoBehaviour
	{
		// ◆ [Member]

		/// <summary>日数</summary>
		public Text eDayText;

		/// <summary>アイテムのレイアウト</summary>
		public Transform eLayout;

		/// <summary>アイテムのテンプレート</summary>
		public BonusItem eBonusItem;

		/// <summary>本日のフォーカス</summary>
		public GameObject eFocus;

		/// <summary>アイテムのリスト</summary>
		private List<BonusItem> m_items;


		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			if (m_items != null)
			{
				for (int i=0; i<m_items.Count; i++)
				{
					if (m_items[i] != null)
					{
						m_items[i].Clear();
						Destroy(m_items[i].gameObject);
						m_items[i] = null;
					}
				}
				// Leaving m_items null makes a second Clear do nothing.
				m_items = null;
			}
		}


		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(LoginBonusDaily daily, int day, bool focus, bool get_check, bool today_check, bool immediate)
		{
			Clear();

			if (eDayText != null)
			{
				eDayText.text = day.ToString();
			}
			if (eFocus != null)
			{
				eFocus.SetActive(focus);
			}
			// The day text and focus are set before this check, so a day without items still shows
			// its number and focus.
			if (daily == null || daily.login_bonus_item == null || eBonusItem == null)
			{
				return;
			}

			m_items = new List<BonusItem>();
			foreach (LoginItem item in daily.login_bonus_item)
			{
				if (item == null)
				{
					continue;
				}
				BonusItem tmp = Instantiate(eBonusItem) as BonusItem;
				if (tmp != null)
				{
					if (eLayout != null)
					{
						tmp.transform.SetParent(eLayout);
					}
					tmp.gameObject.SetActive(true);
					// Unlike the comeback and continue lists, the received and today marks come
					// from the caller for this day.
					tmp.Init(item, get_check, today_check, immediate);
					m_items.Add(tmp);
				}
			}
		}
	}
}
