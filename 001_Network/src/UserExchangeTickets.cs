/// <summary>
/// 交換チケットごとの交換回数 (user_exchange_tickets)
/// </summary>
[JsonSerializable]
public class UserExchangeTickets
{
	public int exchange_ticket_id;		//交換チケットID
	public int now_exchange_count;		//交換した回数

	public UserExchangeTickets()
	{

	}
}
