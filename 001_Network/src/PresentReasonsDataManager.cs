// manager
public class PresentReasonsDataManager : DataBase.ManagerBase<PresentReasonsDataManager, PresentReasonsData>
{
	/// <summary>
	/// Binds this manager to the present_reasons table; Get and AllData come from ManagerBase.
	/// </summary>
	public PresentReasonsDataManager() : base("present_reasons", 1, false, false, false) { }
}
