// manager
public class RegulationDataManager : DataBase.ManagerBase<RegulationDataManager, RegulationData>
{
	/// <summary>
	/// Binds this manager to the regulations table; RegulationText looks names up in it by
	/// regulation id.
	/// </summary>
	public RegulationDataManager() : base("regulations", 1, false, false, true) { }
}
