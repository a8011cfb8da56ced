using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ミッション報酬の1行：条件（リーグ）または評価の星（エリア）、報酬、達成状態．
/// </summary>
public class MissionAwardPanel : MonoBehaviour
{
	/// <summary>
	/// 評価：NONE は入場報酬、1～3 は星の数（星 n は評価 n）
	/// </summary>
	public enum EVALUATION_TYPE
	{
		NONE = 0,
		STAR_1,
		STAR_2,
		STAR_3,
	}

	/// <summary>
	/// One mission award. A value type: change a copy, then put it back in its list.
	/// </summary>
	public struct MISSION_PARAM
	{
		public EVALUATION_TYPE	evaluation_type;
		public int				condition_type;		// リーグの条件（0 でなし）
		public int				condition_value;
		public bool				is_area;			// エリアの報酬
		public bool				is_last;
		public bool				is_clear;
		public AwardItem		award_item;			// null で報酬なし
	}

	// 条件のテキスト（condition_type 順）
	private static readonly string[] CONDITION_TEXT_TBL =
	{
		string.Empty,						/* なし */
		"MSG_LEAGUE_T_AWARDCONDITIONS1",	/* 順位{0}位 */
		"MSG_LEAGUE_T_AWARDCONDITIONS2",	/* 無敗{0}位 */
		"MSG_LEAGUE_T_AWARDCONDITIONS3",	/* 勝利{0}試合 */
		"MSG_LEAGUE_T_AWARDCONDITIONS4",	/* 連続勝利{0} */
		"MSG_LEAGUE_T_AWARDCONDITIONS5",	/* 総得失点差{0} */
		"MSG_LEAGUE_T_AWARDCONDITIONS6",	/* 総得点数{0} */
	};

	public Text			eConditionText;
	public GameObject[]	eStar;			// 評価の星
	public GameObject	eClear;			// 達成済み
	public AwardIcon	eAwardIcon;

	public void SetParam(MISSION_PARAM param)
	{
		for (int i = 0; i < eStar.Length; i++)
		{
			eStar[i].SetActive(i < (int)param.evaluation_type);
		}
		if (param.condition_type > 0 && param.condition_type < CONDITION_TEXT_TBL.Length)
		{
			eConditionText.text = string.Format(TextDataManager.Change(CONDITION_TEXT_TBL[param.condition_type]), param.condition_value);
		}
		else
		{
			eConditionText.text = string.Empty;
		}
		eClear.SetActive(param.is_clear);
		if (param.award_item != null)
		{
			eAwardIcon.SetParam(param.award_item);
		}
		else
		{
			eAwardIcon.SetEnable(false);
		}
	}
}
