/// <summary>
/// 弟子 (student_users)
/// </summary>
[JsonSerializable]
public class StudentUser
{
	public OtherUser other_user;		//弟子のユーザー
	public string cheer_release_time;	//次に応援できる時刻

	public StudentUser()
	{

	}
}
