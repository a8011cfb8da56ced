/// <summary>
/// メダル交換ごとの交換回数 (user_exchanges)
/// </summary>
[JsonSerializable]
public class UserExchanges
{
	public int exchange_medal_id;		//メダル交換ID
	public int now_exchange_count;		//交換した回数

	public UserExchanges()
	{

	}
}
