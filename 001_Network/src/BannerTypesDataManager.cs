// manager
public class BannerTypesDataManager : DataBase.ManagerBase<BannerTypesDataManager, BannerTypesData>
{
	/// <summary>
	/// Hands ManagerBase the key "banner_types" together with this table's setup flags.
	/// </summary>
	public BannerTypesDataManager() : base("banner_types", 1, false, false, true) { }
}
