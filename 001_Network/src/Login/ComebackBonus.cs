/*
 * Builds the comeback reward list. Init destroys the rows of any earlier call and reads the
 * comeback items from LoginBonusScene.mLoginBonusAll. It then clones the BonusItem template once
 * per non-null item under eLayout, marking each row as received and today.
 */
namespace Login
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// カムバックボーナス
	/// Shows the comeback rewards as BonusItem rows, all marked as received today.
	/// </summary>
	public class ComebackBonus : MonoBehaviour
	{
		// ◆ [Member]

		/// <summary>アイテムのレイアウト</summary>
		public Transform eLayout;

		/// <summary>アイテムのテンプレート</summary>
		public BonusItem eBonusItem;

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
						// Destroy removes only the clone, and the template eBonusItem is never put
						// in m_items, so it stays for the next Init.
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
		public void Init(bool immediate = false)
		{
			Clear();

			// A null link anywhere in this chain gives no rows rather than an exception.
			List<LoginItem> items = LoginBonusScene.mLoginBonusAll != null && LoginBonusScene.mLoginBonusAll.mComeback != null ? LoginBonusScene.mLoginBonusAll.mComeback.login_comeback_items : null;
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
	}
}
