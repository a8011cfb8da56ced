/*
 * Extends the training experience window with a line showing how much club money a coaching
 * session costs. CoachExpSet sets the base values first, then stores the cost and redraws that
 * line.
 */
using UnityEngine;
using UnityEngine.UI;
using DataBase;

public class CoachingExpWindow : TrainingExpWindow {

	public Text	e_ClubMoneyText;	// クラブマネーテキスト表示用
	int			m_UseCoach_Money;

	public Text e_ExpLabelText;

	public override void Awake() {

		base.Awake();
		string mege_text = string.Empty;

		//　「XXXXの星が獲得出来る」　の表記を「獲得できた」に変える
		if(e_ExpLabelText != null)
		{
			mege_text = "MSG_COMMON_T_GETEXP";
			mege_text = TextDataManager.Change(mege_text);
			e_ExpLabelText.text = mege_text;
		}
	}

	/// <summary>
	/// 練習用の経験値コール
	/// </summary>
	public void CoachExpSet(long playerid, int money, int expval)
	{
		SetExpWindowValue(playerid, expval);
		m_UseCoach_Money = money;
		CoachExpDisp();
	}

	/// <summary>
	/// 練習経験値表示
	/// </summary>
	void CoachExpDisp()
	{
		if(e_ClubMoneyText != null)
		{
			// A player id of 0 shows a fixed message instead of the cost.
			if (e_PlayerId == 0)
			{
				e_ClubMoneyText.text = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
			}
			else
			{
				// クラブマネーの所持数
				long no_of_clubMoney = GameStateManager.mUserData.mValue.game_point;
				string mege1 = "MSG_COACHING_T_USECLUBMONEY";
				mege1 = TextDataManager.Change(mege1);

				// 使用数が所持数より大きかった場合
				if(m_UseCoach_Money > no_of_clubMoney)
				{
					// 換算結果を赤色で表記
					mege1 = "<color=red>" + mege1 + "</color>";
				}

				//　「 X GPティ使う」　の表記をしたのち {0}にしまーを代入
				mege1 = StringUtility.Format(mege1,m_UseCoach_Money);
				e_ClubMoneyText.text = mege1;
			}
		}

	}
}
