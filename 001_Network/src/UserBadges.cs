/// <summary>
/// バッジ (お知らせの件数、開催中の大会など) (badges)
/// The is_* values are 0 or 1.
/// </summary>
[JsonSerializable]
public class UserBadges
{
	public int user_notice_cnt;					//未読のお知らせ
	public int achievement_cnt;					//受け取れる実績
	public int user_box_cnt;					//プレゼントボックス
	public int is_active_achievement;			//進行中の実績があるか
	public int is_cup_award;					//カップ戦の報酬
	public int is_cup_open;						//カップ戦開催中
	public int is_cup_entry_open;				//カップ戦エントリー受付中
	public int is_regulation_cup_award;
	public int is_regulation_cup_open;
	public int is_regulation_cup_entry_open;
	public int is_challenge_cup_award;
	public int is_challenge_cup_open;
	public int is_guild_cup_open;				//ギルドカップ開催中
	public int is_trade;						//トレードの通知
	public int not_play_career_mode;			//キャリアモード未プレイ
	public int schedule_flag;					//スケジュールの通知

	public UserBadges()
	{

	}
}
