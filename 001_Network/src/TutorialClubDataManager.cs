// manager
public class TutorialClubDataManager : DataBase.ManagerBase<TutorialClubDataManager, TutorialClubData>
{
	/// <summary>
	/// Same base arguments as the cup opponent manager except the last flag, true here.
	/// </summary>
	public TutorialClubDataManager() : base("tutorial_clubs", 1, false, false, true) { }
}
