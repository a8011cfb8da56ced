/*
 * Carries an award claim for a cup: the cup type, schedule and phase ids, and the items granted.
 */
using System.Collections.Generic;
using DataBase;

[JsonSerializable]
public class GetAwardItem
{
	public int cup_type;
	public int? target_schedule_value;	//大会とカップ戦でルール変更のためnullable
	public int? target_phase_id;	//大会はスケジュールとフェーズのマスターID必須、カップ戦は報酬獲得情報のマスターID必須
	public List<GetItem> get_items;

	public GetAwardItem()
	{

	}
}
