using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 練習の獲得経験値ウィンドウの基底．
/// Shows the experience a player would gain; player id 0 means no player is chosen and shows the
/// placeholder text.
/// </summary>
public class TrainingExpWindow : MonoBehaviour
{
	// 経験値の表示
	public Text		e_ExpText;

	// 表示中の選手（0 で未選択）
	protected long	e_PlayerId = 0;

	public virtual void Awake()
	{
		SetExpWindowValue(0, 0);
	}

	/// <summary>
	/// 選手と獲得経験値をセット
	/// </summary>
	protected void SetExpWindowValue(long playerid, int expval)
	{
		e_PlayerId = playerid;
		if (e_ExpText == null)
		{
			return;
		}
		if (e_PlayerId == 0)
		{
			e_ExpText.text = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
		}
		else
		{
			e_ExpText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_GETEXP_NUM"), expval);
		}
	}
}
