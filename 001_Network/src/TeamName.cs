/// <summary>
/// 試合結果で送るチーム名 (result_team_name)
/// </summary>
[JsonSerializable]
public class TeamName
{
	public string club_name;		//クラブ名
	public string short_club_name;	//クラブ名(短縮版)

	public TeamName()
	{

	}

	/// <summary>
	/// The names as a JSON-shaped dictionary, for the request data.
	/// </summary>
	public object ToSendData()
	{
		return JsonHelper.ToJson(this);
	}
}
