/// <summary>
/// キャリアモードのリーグ成績 (user_career_league_result)
/// The record values are null until the league has been played.
/// </summary>
[JsonSerializable]
public class UserCareerLeagueResult
{
	public int career_league_id;		//リーグID
	public int play_now_league;			//現在のリーグの何試合目か (1始まり)
	public int? point;					//勝ち点
	public int? goal_diff;				//得失点差
	public int? ranking;				//順位
	public int? win;
	public int? lose;
	public int? draw;
	public int consecutive_victory;		//連勝数

	public UserCareerLeagueResult()
	{

	}
}
