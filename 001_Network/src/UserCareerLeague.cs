/// <summary>
/// 開放済みのキャリアリーグと評価 (user_career_leagues / career_leagues)
/// </summary>
[JsonSerializable]
public class UserCareerLeague
{
	public int career_league_id;		//リーグID
	public string league_evaluations;	//評価
	public string league_drops;			//リーグドロップ獲得状況

	public UserCareerLeague()
	{

	}
}
