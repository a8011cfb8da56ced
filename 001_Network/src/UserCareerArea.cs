/// <summary>
/// 開放済みのキャリアエリアと評価 (open_normal_areas / open_event_areas)
/// </summary>
[JsonSerializable]
public class UserCareerArea
{
	public int career_area_id;			//エリアID
	public string area_evaluations;		//リーグごとの評価

	public UserCareerArea()
	{

	}
}
