// manager
public class DivisionDataManager : DataBase.ManagerBase<DivisionDataManager, DivisionData>
{
	/// <summary>
	/// Reads the divisions table, whose rows DivisionSelectDialog lists as one toggle each.
	/// </summary>
	public DivisionDataManager() : base("divisions", 1, false, false, true) { }
}
