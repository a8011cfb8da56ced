/// <summary>
/// お知らせ (user_notices)
/// notice_type is one of GameConstant's NOTICE_TYPE_*; the target_* and cup_* values are set only
/// for the notice types that name them.
/// </summary>
[JsonSerializable]
public class UserNotice
{
	public int id;						//お知らせID
	public int notice_type;				//お知らせの種類
	public string target_club_name;		//相手のクラブ名
	public string target_guild_name;	//ギルド名
	public int? target_type;			//対象の種類 (TARGET_TYPE_*)
	public int? target_value;			//対象のID
	public int? cup_type;				//カップ戦の種類
	public int? cup_schedule_value;		//カップ戦のスケジュールID
	public int? cup_phase_value;		//カップ戦のフェーズID
	public int read_flag;				//0:未読
	public string display_date;			//表示する日時

	public UserNotice()
	{

	}
}
