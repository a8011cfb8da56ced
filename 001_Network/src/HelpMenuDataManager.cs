// manager
public class HelpMenuDataManager : DataBase.ManagerBase<HelpMenuDataManager, HelpMenuData>
{
	public HelpMenuDataManager() : base("help_menus", 1, false, false, true) { }

	// 全メニューを配列で返す
	public static HelpMenuData[] AllDataToArray()
	{
		// Sizing the array to AllData.Count lets CopyTo fill it exactly, and an empty table gives
		// an empty array.
		HelpMenuData[] list = new HelpMenuData[AllData.Count];
		AllData.CopyTo(list, 0);
		return list;
	}

	public static HelpMenuData GetData(int id)
	{
		return Get(id);
	}
}
