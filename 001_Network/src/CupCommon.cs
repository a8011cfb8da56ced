/// <summary>
/// カップ戦の共通定義
/// </summary>
public class CupCommon
{
	/// <summary>
	/// 予選リーグの順位グループ (CupResult.target_rank_group、1〜); NONE is a cup without groups.
	/// </summary>
	public enum RankGroupType : int
	{
		NONE = 0,
	}
}
