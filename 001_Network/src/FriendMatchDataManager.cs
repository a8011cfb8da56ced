using DataBase;

/// <summary>
/// 強化試合データクラス
/// </summary>
public class FriendMatchDataManager : ManagerBase<FriendMatchDataManager, FriendMatchData>
{

	//<API>
	//このインスタンスを生成する
	public FriendMatchDataManager()
		: base("friendly_matches")
	{
	}
}
