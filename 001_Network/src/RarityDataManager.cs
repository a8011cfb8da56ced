// manager
public class RarityDataManager : DataBase.ManagerBase<RarityDataManager, RarityData>
{
	/// <summary>
	/// Binds this manager to the rarities table; it adds no lookups of its own.
	/// </summary>
	public RarityDataManager() : base("rarities", 1, false, false, false) { }
}
