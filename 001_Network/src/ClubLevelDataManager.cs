// manager
/// <summary>
/// Club levels keyed by level (id). LevelMin and LevelMax are ready after AfterSetup.
/// </summary>
public class ClubLevelDataManager : DataBase.ManagerBase<ClubLevelDataManager, ClubLevelData>
{
	public ClubLevelDataManager() : base("club_levels", 1, false, false, false) { }

	/// <summary>
	/// Lowest and highest club level of the table; 0 while it is empty.
	/// </summary>
	public int LevelMin { get; private set; }
	public int LevelMax { get; private set; }

	public override void AfterSetup()
	{
		LevelMin = 0;
		LevelMax = 0;
		bool first = true;
		foreach (ClubLevelData data in AllData)
		{
			if (first || data.id < LevelMin)
			{
				LevelMin = data.id;
			}
			if (first || data.id > LevelMax)
			{
				LevelMax = data.id;
			}
			first = false;
		}
	}
}
