/// <summary>
/// 所持アイテムの数 (user_item_stacks など)
/// </summary>
[JsonSerializable]
public class ItemStack
{
	public int item_id;		//アイテムID
	public int category;	//アイテムカテゴリ (ItemCategoryId)
	public int cnt;			//所持数

	public ItemStack()
	{

	}

	/// <summary>
	/// The category is taken from the item table; it stays 0 when the item is unknown.
	/// </summary>
	public ItemStack(int item_id, int cnt)
	{
		this.item_id = item_id;
		this.cnt = cnt;
		ItemData data = ItemDataManager.Get(item_id);
		if (data != null)
		{
			this.category = (int)data.category;
		}
	}

	public ItemStack(int item_id, int category, int cnt)
	{
		this.item_id = item_id;
		this.category = category;
		this.cnt = cnt;
	}
}
