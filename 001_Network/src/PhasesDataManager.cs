// manager
public class PhasesDataManager : DataBase.ManagerBase<PhasesDataManager, PhasesData>
{
	public PhasesDataManager() : base("phases", 1, false, false, true) { }

	/// <summary>
	/// Every loaded phases row, as the base manager's AllDataToArray gives it.
	/// </summary>
	public static PhasesData[] MakeList()
	{
		return AllDataToArray;
	}
}
