using System.Collections.Generic;

/// <summary>
/// ギルドカップの対戦相手 (opponent)
/// </summary>
[JsonSerializable]
public class Opponent
{
	public OtherUser other_user;						//相手ユーザー
	public TeamData user_team;							//相手のチーム
	public List<OwnedFootballerData> user_footballers;	//相手の選手

	public Opponent()
	{

	}
}
