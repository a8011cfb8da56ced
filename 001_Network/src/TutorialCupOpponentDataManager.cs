// manager
public class TutorialCupOpponentDataManager : DataBase.ManagerBase<TutorialCupOpponentDataManager, TutorialCupOpponentData>
{
	/// <summary>
	/// Table tutorial_cup_opponents; unlike TutorialClubDataManager, the last base flag is false.
	/// </summary>
	public TutorialCupOpponentDataManager() : base("tutorial_cup_opponents", 1, false, false, false) { }
}
