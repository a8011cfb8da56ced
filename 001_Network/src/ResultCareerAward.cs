using System.Collections.Generic;

/// <summary>
/// キャリアモードのリーグ報酬 (result_career_awards)
/// </summary>
[JsonSerializable]
public class ResultCareerAward
{
	/// <summary>
	/// The kinds of reward in result_bonus_item, compared with AwardItem.target_type.
	/// </summary>
	public enum AwardType
	{
		item = 1,		//アイテム
		Feature = 2,	//選手
		Formation = 3,	//フォーメーション
	}

	public int evaluation_type;					//評価 (星の数)
	public List<AwardItem> result_bonus_item;	//報酬

	public ResultCareerAward()
	{

	}
}
