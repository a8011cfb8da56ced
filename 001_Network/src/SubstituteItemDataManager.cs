// manager
public class SubstituteItemDataManager : DataBase.ManagerBase<SubstituteItemDataManager, SubstituteItemData>
{
	public SubstituteItemDataManager() : base("substitute_items", 1, false, false, false) { }

	/// <summary>
	/// The item to show in place of item_id, or item_id itself when no row replaces it. With
	/// only_missing, an item that the item master holds is kept as it is.
	/// </summary>
	public static int Substitute(int item_id, bool only_missing = false)
	{
		if (only_missing && ItemDataManager.ContainsId(item_id.ToString()))
		{
			return item_id;
		}
		foreach (var data in AllData)
		{
			if (data.item_id == item_id)
			{
				return data.substitute_item_id;
			}
		}
		return item_id;
	}
}
