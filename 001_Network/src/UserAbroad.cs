/// <summary>
/// 留学中の選手 (user_abroads)
/// </summary>
[JsonSerializable]
public class UserAbroad
{
	public int abroad_slot;				//留学枠 (1始まり)
	public int user_footballer_id;		//所持選手ID
	public int abroad_training_id;		//留学トレーニングID
	public string abroad_end_time;		//留学の終了時刻

	public UserAbroad()
	{

	}
}
