/*
 * Builds the reward rows of one consecutive-login step. Init clears the rows of an earlier call
 * and looks up entry index of LoginBonusScene.mLoginBonusAll.mContinue through getContinue. It
 * writes that entry's continue_day into eDayText, then clones the BonusItem template under eLayout
 * for each non-null item, marking every row received and today.
 */
namespace Login
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 継続ボーナス
	/// Shows the rewards of continuation step index, with its day count as BonusItem rows, all marked as received today.
	/// </summary>
	public class ContinuesBonus : MonoBehaviour
	{
		// ◆ [Member]

		/// <summary>アイテムのレイアウト</summary>
		public Transform eLayout;

		/// <summary>アイテムのテンプレート</summary>
		public BonusItem eBonusItem;

		/// <summary>継続日数</summary>
		public Text eDayText;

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
				m_items = null;
			}
		}


		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(int index, bool immediate = false)
		{
			Clear();

			LoginBonusContinue data = getContinue(index);
			if (eDayText != null)
			{
				// An index with no entry blanks the day text instead of keeping a stale count.
				eDayText.text = (data != null) ? data.continue_day.ToString() : string.Empty;
			}

			// Rows need both the entry's item list and a template; without either, m_items stays
			// null and a later Clear has nothing to do.
			List<LoginItem> items = (data != null) ? data.login_continue_items : null;
			if (items == null || eBonusItem == null)
			{
				return;
			}

			m_items = new List<BonusItem>();
			foreach (LoginItem item in items)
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
					tmp.Init(item, true, true, immediate);
					m_items.Add(tmp);
				}
			}
		}


		/// <summary>
		/// 継続ボーナスの index 番目 (なければ null)
		/// </summary>
		private static LoginBonusContinue getContinue(int index)
		{
			// Rejects a missing chain and any index outside 0 to Count-1; with three entries,
			// index 3 or -1 returns null.
			if (LoginBonusScene.mLoginBonusAll == null ||
				LoginBonusScene.mLoginBonusAll.mContinue == null ||
				LoginBonusScene.mLoginBonusAll.mContinue.login_continues == null ||
				index < 0 || index >= LoginBonusScene.mLoginBonusAll.mContinue.login_continues.Count)
			{
				return null;
			}
			return LoginBonusScene.mLoginBonusAll.mContinue.login_continues[index];
		}
	}
}
