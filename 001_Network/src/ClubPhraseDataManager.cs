// manager
public class ClubPhraseDataManager : DataBase.ManagerBase<ClubPhraseDataManager, ClubPhraseData>
{
	/// <summary>
	/// Reads the club_phrases table, and passes true where CheatAppDataManager passes false.
	/// </summary>
	public ClubPhraseDataManager() : base("club_phrases", 1, false, false, true) { }
}
