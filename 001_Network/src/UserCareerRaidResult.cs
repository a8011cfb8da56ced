/// <summary>
/// 挑戦中のレイドの状態 (challenge_raid)
/// raid_drops holds one flag character per drop, in drop order.
/// </summary>
[JsonSerializable]
public class UserCareerRaidResult
{
	public int career_raid_id;		//レイドID
	public int raid_level;			//レイドのレベル
	public int match_point_cost;	//消費する試合ポイント
	public string raid_stay_time;	//レイドの滞在期限
	public string raid_drops;		//ドロップ済みフラグ
	public int win;					//勝利数

	public UserCareerRaidResult()
	{

	}
}
