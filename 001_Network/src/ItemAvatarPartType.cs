/// <summary>
/// The uniform part an avatar item dresses (ItemData.avatar_part_type, from the item table).
/// Items that are no avatar part leave the column empty, which reads as 0, so the parts start at 1.
/// </summary>
public enum ItemAvatarPartType : int
{
	SHIRT = 1,		//シャツ
	TROUSERS = 2,	//パンツ
	SOCKS = 3,		//ソックス
	SHOES = 4,		//シューズ
	GLOVE = 5,		//グローブ
}
