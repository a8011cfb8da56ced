using System;

// data
/// <summary>
/// One award of a guild cup week: given when the player's week total reaches week_total_point.
/// </summary>
[Serializable]
public class GuildWeekTotalPointItemData
{
	public int week_total_point;	// 必要な週間合計ポイント
	public int target_type;			// 対象アイテムタイプ
	public int target_value;		// 対象アイテムのID
	public int cnt;					// 数量
}
