/*
 * Lays out the next-day rewards of login_specials[index] as BonusItem copies spread over at most
 * two row layouts, and writes the next-day text. Init clears earlier copies before building new
 * ones, and Clear destroys every copy it created.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Login
{
	public class SpecialNextItem : MonoBehaviour
	{
		//**************************************************
		// 定数
		//**************************************************
		static	int		LAYOUT_NUM;

		//**************************************************
		// エディタ設定
		//**************************************************
		public LoginBonusScene eLoginBonusScene;
		public LoginBonusWindow eLoginBonusWindow;

		public UnityEngine.UI.GridLayoutGroup	eLayout			= null;
		public UnityEngine.UI.GridLayoutGroup[]	eSubLayout		= new UnityEngine.UI.GridLayoutGroup[2];
		public BonusItem		eBonusItem		= null;
	
		[Range(1, 10)]
		public int	eNextLineThreshold	= 3;

		public UnityEngine.UI.Text			eNextText		= null;

		//**************************************************
		// メンバ変数
		//**************************************************
		List<BonusItem> m_items			= null;
		
		//**************************************************
		// 関数
		//**************************************************

		
		void OnApplicationQuit()
		{
			Destroy(this);
		}

		public void Clear()
		{
			// m_items is null before the first Init and after Clear, so calling Clear again does
			// nothing.
			if ( m_items != null )
			{
				for(int i = 0;i < m_items.Count;i++)
				{
					if ( m_items[i] != null )
					{
						m_items[i].Clear();
						Destroy(m_items[i].gameObject);
						m_items[i] = null;
					}
				}
				m_items = null;
			}
		}
		
		/**
		 * ● 初期化
		 */
		public void Init(int index, bool immediate = false)
		{
			if (	( LoginBonusScene.mLoginBonusAll != null )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial != null )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials != null )
				&&	(index < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials.Count )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index] != null )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_next_items != null ) )
			{
				int itemCount	= LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_next_items.Count;

				// layoutIndex is the number of items per row. With fewer items than the threshold,
				// for example 2 items and threshold 3, it stays 3 and every item goes in row 0.
				int layoutIndex	= eNextLineThreshold;

				//例)9個の場合
				// eNextLineThreshold == 1・・・2行に分ける
				// eNextLineThreshold == 2・・・2行に分ける
				// eNextLineThreshold == 3・・・2行に分ける
				// eNextLineThreshold == 4・・・2行に分ける
				if( eNextLineThreshold <= itemCount )
				{
					// Splits into two rows, rounded up, but never fewer than the threshold per row:
					// with 9 items and threshold 3 this gives max(5, 3) = 5, so rows of 5 and 4.
					layoutIndex	= (itemCount + 1) / 2;
					if(layoutIndex < eNextLineThreshold)
					{
						layoutIndex	= eNextLineThreshold;
					}
				}

				//全部非表示にする
				for(int line = 0; line < eSubLayout.Length; line++)
				{
					// Every row starts hidden and is shown again only once an item is placed in
					// it, so an unused second row stays hidden.
					if(eSubLayout[line] != null)
					{
						eSubLayout[line].gameObject.SetActive(false);
					}
				}

				//既に表示されているものをクリアする
				Clear();
				// Clear runs before the new list is made, so copies from an earlier Init are
				// destroyed rather than duplicated.
				m_items	= new List<BonusItem>();

				// ボーナス生成
				for(int i = 0;i < itemCount;i++)
				{
					// The row index is i divided by the items per row: with 9 items and 5 per row,
					// items 0 to 4 go in row 0 and items 5 to 8 in row 1. Because the per-row
					// count is never below half the total rounded up, the index never exceeds 1.
					// Items whose row has no layout are skipped.
					int lineIndex				= (int) i / layoutIndex;
					LoginItem loginItem			= LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_next_items[i];
					if ( ( loginItem != null ) && ( eBonusItem != null ) && ( eSubLayout != null ) && ( lineIndex < eSubLayout.Length ) && ( eSubLayout[lineIndex] != null ) )
					{
						BonusItem	w_bi	= Instantiate(eBonusItem);
						if ( w_bi != null )
						{
							eSubLayout[lineIndex].gameObject.SetActive(true);
							w_bi.transform.SetParent(eSubLayout[lineIndex].transform);
							w_bi.gameObject.SetActive(true);
							w_bi.Init(loginItem, false, false, immediate);

							m_items.Add(w_bi);
						}
					}
				}
				
				if ( eNextText != null )
				{
					// The text shows the following day, login_day + 1, together with last_day.
					int		nextDay	= LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_day + 1;
					eNextText.text		= string.Format(TextDataManager.Change("MSG_LOGBO_T_SPECIAL_NEXTDAY"), 
															nextDay.ToString(),
															LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].last_day.ToString());
				}
			}
		}
    }
}
