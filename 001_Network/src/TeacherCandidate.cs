/// <summary>
/// 師匠候補 (teacher_candidates)
/// </summary>
[JsonSerializable]
public class TeacherCandidate
{
	public OtherUser other_user;		//師匠候補のユーザー
	public int student_count;			//弟子の人数

	public TeacherCandidate()
	{

	}
}
