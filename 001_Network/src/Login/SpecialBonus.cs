/*
 * Lays out the reward items of one special login-bonus entry across up to two sub-layouts, cloning
 * the BonusItem template for each non-null item. Init chooses a per-row limit from the item count
 * and eNextLineThreshold, hides every sub-layout, then activates each one only when an item is
 * placed in it. Clear destroys the clones and drops the list.
 */
namespace Login
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using DataBase;

	/// <summary>
	/// 特別ログインボーナス
	/// </summary>
	public class SpecialBonus : MonoBehaviour
	{
		// ◆ [Constant]

		/// <summary>レイアウト数</summary>
		private static int LAYOUT_NUM;


		// ◆ [Member]

		/// <summary>ログインボーナスシーン（基底クラス）</summary>
		public LoginBonusScene eLoginBonusScene;

		/// <summary>ボーナスウィンドウ</summary>
		public LoginBonusWindow eLoginBonusWindow;

		/// <summary>ログインボーナスアイテム表示レイアウト</summary>
		public GridLayoutGroup eLayout;

		/// <summary>ログインボーナスアイテム表示サブレイアウト</summary>
		public GridLayoutGroup[] eSubLayout = new GridLayoutGroup[ 2 ];

		/// <summary>ログインボーナスの単一情報（子ノード）</summary>
		public GameObject eSubObject;

		/// <summary>ログインボーナスの単一情報</summary>
		public BonusItem eBonusItem;

		/// <summary>改行を実行するアイテム数</summary>
		[Range(1, 10)]
		public int eNextLineThreshold = 5;

		/// <summary>ボーナスのリスト</summary>
		private List<BonusItem> m_items;


		//-------------------------------------------------------------------------
		// [Local Function]
		//-------------------------------------------------------------------------

		void OnApplicationQuit()
		{
			Destroy(this);
		}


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
			// 情報あり
			if (LoginBonusScene.mLoginBonusAll != null &&
				LoginBonusScene.mLoginBonusAll.mSpecial != null &&
				LoginBonusScene.mLoginBonusAll.mSpecial.login_specials != null &&
				index < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials.Count &&
				LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index] != null &&
				LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_items != null)
			{
				// レイアウトを2つ使うので、const要素数を超えないように
				int items_num = LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_items.Count;

				// Below the threshold, all items share the first sub-layout; at or above it, the
				// first takes half the items rounded up, capped at the threshold. With threshold
				// 5, 4 items give 5 (one row) and 7 give 4 (rows of 4 and 3). With 12 items the
				// result is 5, so items 10 and 11 map to layout index 2, fail the length check and
				// are not placed. next_line is always at least 1 here.
				int next_line = eNextLineThreshold;

				// アイテム数が多い場合、一つ目の上限は半数にする
				if (eNextLineThreshold <= items_num)
				{
					next_line = (items_num + 1) / 2;

					if (eNextLineThreshold < next_line)
					{
						next_line = eNextLineThreshold;
					}
				}

				// 使うレイアウトのみ表示
				if (eSubLayout != null)
				{
					for (int i=0; i<eSubLayout.Length; i++)
					{
						if (eSubLayout[i] != null)
						{
							eSubLayout[i].gameObject.SetActive(false);
						}
					}
				}

				// ボーナスアイテムの作成
				m_items = new List<BonusItem>();

				for (int i=0; i<items_num; i++)
				{
					// Integer division sends items 0 to next_line−1 to the first sub-layout and
					// the next next_line items to the second.
					int layout_index = i / next_line;

					LoginItem li = LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_items[i];

					// テンプレートから作成
					if (li != null &&
						eBonusItem != null &&
						eSubLayout != null &&
						layout_index < eSubLayout.Length &&
						eSubLayout[ layout_index ] != null)
					{
						BonusItem tmp = Instantiate(eBonusItem) as BonusItem;

						if (tmp != null)
						{
							// 親ノードをセット
							eSubLayout[ layout_index ].gameObject.SetActive(true);
							// A sub-layout becomes visible only when it receives an item, so with
							// one row the second stays hidden.
							tmp.transform.SetParent(eSubLayout[ layout_index ].transform);

							// 表示
							tmp.gameObject.SetActive(true);

							// 初期化
							tmp.Init(li, true, true, immediate);

							// リストに追加
							m_items.Add(tmp);
						}
					}
				}
			}
		}
	}
}
