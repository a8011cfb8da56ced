/// <summary>
/// プレゼントボックスの受け取り履歴 (user_box_histories)
/// </summary>
[JsonSerializable]
public class UserBoxHistory
{
	public int id;
	public int present_reason_id;	//配布理由
	public int target_type;
	public int target_value;
	public int cnt;
	public string received_at;		//受け取った日時

	public UserBoxHistory()
	{

	}
}
