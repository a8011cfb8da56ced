/// <summary>
/// category_type of the shop_items table: which tab of the item shop lists the item. Constants,
/// so that the int column can be switched on.
/// </summary>
public static class ShopItemCategoryId
{
	public const int ITEM		= 1;	//アイテム
	public const int AVATAR_SET	= 2;	//ユニフォーム
	public const int EMBLEM		= 3;	//エンブレム
	public const int BFB_COIN	= 4;	//BFBコイン
}
