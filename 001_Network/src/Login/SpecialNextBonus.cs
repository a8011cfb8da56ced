/*
 * Decides which of two special-bonus panels to show for login_specials[index]: the next-day
 * rewards through SpecialNextItem and the final reward through SpecialLastItem. Each panel is
 * shown and initialised only when its day condition and item list allow it. Clear forwards to both
 * panels.
 */
using UnityEngine;
using PlayerAvatar;

namespace Login
{
	public class SpecialNextBonus : MonoBehaviour
	{
		//**************************************************
		// 定数
		//**************************************************
		
		
		//**************************************************
		// エディタ設定
		//**************************************************
		public LoginBonusScene eLoginBonusScene;
		public LoginBonusWindow eLoginBonusWindow;
		
		public SpecialNextItem	eSpecialNextItem		= null;
		public SpecialLastItem	eSpecialLastItem		= null;
		
		
		//**************************************************
		// メンバ変数
		//**************************************************
		
		//**************************************************
		// 関数
		//**************************************************
		void OnApplicationQuit()
		{
			Destroy(this);
		}
		
		/**
		 * ● 初期化
		 */
		public void Init(int index, bool immediate = false)
		{
			// Without the shared login bonus data or its special part, neither panel is touched.
			if (	( LoginBonusScene.mLoginBonusAll != null )
				&&	( LoginBonusScene.mLoginBonusAll.mSpecial != null ) )
			{
				// ボーナス
				if ( eSpecialNextItem != null )
				{
					// 日数を超えていないかどうか
					if (	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials != null )
						&&	( index < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials.Count )
						&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_day != LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].last_day )
						&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_next_items != null )
						&&	( 0 < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_next_items.Count ) )
					{
						// The next-day panel appears on every day except the last; for example,
						// with last_day 7 it shows for login_day 1 to 6. immediate is passed
						// through to its Init.
						eSpecialNextItem.gameObject.SetActive(true);
						eSpecialNextItem.Init(index, immediate);
					}
					else
					{
						// When this panel is hidden, its bonus item copies are also destroyed
						// through Clear.
						eSpecialNextItem.gameObject.SetActive(false);
						eSpecialNextItem.Clear();
					}
				}
				
				// 次の日ボーナス
				if ( eSpecialLastItem != null )
				{
					// 日数を超えていないかどうか
					if (	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials != null )
						&&	( index < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials.Count )
						&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_day < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].last_day - 1 )
						&&	( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_last_items != null )
						&&	( 0 < LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_last_items.Count ) )
					{
						// The last-item panel needs login_day below last_day - 1. With last_day 7
						// it shows up to login_day 5 and is hidden on days 6 and 7.
						eSpecialLastItem.gameObject.SetActive(true);
						eSpecialLastItem.Init(index);
					}
					else
					{
						// Hiding only deactivates the panel; its textures stay until Clear is
						// called.
						eSpecialLastItem.gameObject.SetActive(false);
					}
				}
			}
		}

		public void Clear()
		{
			if ( eSpecialNextItem != null )
			{
				eSpecialNextItem.Clear();
			}
			if ( eSpecialLastItem != null )
			{
				eSpecialLastItem.Clear();
			}
		}
    }
}
