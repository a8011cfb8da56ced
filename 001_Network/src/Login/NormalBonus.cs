/*
 * Builds the daily-bonus row by cloning the DailyBonus template once for each non-null entry of
 * mNormal.login_bonus_five_days under eLayout. Entries up to today's claimed day are marked as
 * received, and today's entry is focused. Clear destroys the clones and drops the list;
 * LoginBonusWindow calls it through all_screen_off before every InitBonus.
 */
namespace Login
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using DataBase;

	/// <summary>
	/// 通常ログインボーナス
	/// </summary>
	public class NormalBonus : MonoBehaviour
	{
		// ◆ [Member]

		/// <summary>ログインボーナスシーン（基底クラス）</summary>
		public LoginBonusScene eLoginBonusScene;

		/// <summary>ボーナスウィンドウ</summary>
		public LoginBonusWindow eLoginBonusWindow;

		/// <summary>ログインボーナス表示レイアウト</summary>
		public GridLayoutGroup eLayout;

		/// <summary>デイリーボーナスのテンプレート</summary>
		public DailyBonus eDailyBonus;

		/// <summary>ボーナスのリスト</summary>
		private List<DailyBonus> m_daily;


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
			if (m_daily != null)
			{
				for (int i=0; i<m_daily.Count; i++)
				{
					if (m_daily[i] != null)
					{
						m_daily[i].Clear();
						Destroy(m_daily[i].gameObject);
						m_daily[i] = null;
					}
				}

				m_daily = null;
			}
		}


		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(bool immediate = false)
		{
			// デイリーの情報あり
			if (LoginBonusScene.mLoginBonusAll != null &&
				LoginBonusScene.mLoginBonusAll.mNormal != null &&
				LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days != null)
			{
				// A new list replaces m_daily without destroying earlier clones, so Clear must run
				// before a repeated Init.
				m_daily = new List<DailyBonus>();

				for (int i=0; i<LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days.Count; i++)
				{
					LoginBonusDaily ld = LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days[i];

					// With get_login_bonus_day 3, entries for days 1–3 count as received, and only
					// day 3 is today's, which also gives it focus.
					if (ld != null)
					{
						// 取得済か
						bool get_check = (LoginBonusScene.mLoginBonusAll.mNormal.get_login_bonus_day >= ld.login_day);

						// 本日のボーナスか
						bool today_check = (LoginBonusScene.mLoginBonusAll.mNormal.get_login_bonus_day == ld.login_day);

						// デイリーボーナスのテンプレートから作成
						if (ld != null &&
							eDailyBonus != null)
						{
							DailyBonus tmp = Instantiate(eDailyBonus) as DailyBonus;

							if (tmp != null)
							{
								// 親ノードをセット
								if (eLayout != null)
								{
									tmp.transform.SetParent(eLayout.transform);
								}

								// day is the list position plus one, not ld.login_day, so a null
								// entry earlier in the list leaves a gap in the numbering.
								int day = i+1;
								bool focus = today_check;

								// 表示
								tmp.gameObject.SetActive(true);

								// 初期化
								tmp.Init(ld, day, focus, get_check, today_check, immediate);

								// リストに追加
								m_daily.Add(tmp);
							}
						}
					}
				}
			}
		}
	}
}
