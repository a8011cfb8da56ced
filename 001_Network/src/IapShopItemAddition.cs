/*
 * A shop addition item that reuses every field of AwardItem and adds nothing.
 */
using WebAPIRequest;

[JsonSerializable]
public class IapShopItemAddition : AwardItem
{
	public IapShopItemAddition()
	{
		
	}
}
