/// <summary>
/// ギルドカップでのユーザーの成績 (user_guild_cup_result)
/// day_N_* hold the points of each day of the cup week; a day not played yet is null.
/// </summary>
[JsonSerializable]
public class UserGuildCupResult
{
	public int? week_total_point;		//週の合計ポイント
	public int? week_max_point;			//週の最高ポイント
	public int? in_guild_ranking;		//ギルド内の順位
	public DailyGetPoint day_1_get_points;
	public int? day_1_max_point;
	public DailyGetPoint day_2_get_points;
	public int? day_2_max_point;
	public DailyGetPoint day_3_get_points;
	public int? day_3_max_point;
	public DailyGetPoint day_4_get_points;
	public int? day_4_max_point;
	public DailyGetPoint day_5_get_points;
	public int? day_5_max_point;
	public DailyGetPoint day_6_get_points;
	public int? day_6_max_point;
	public DailyGetPoint day_7_get_points;
	public int? day_7_max_point;

	public UserGuildCupResult()
	{

	}
}
