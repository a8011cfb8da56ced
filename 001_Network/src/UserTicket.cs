/// <summary>
/// 所持ガチャ券の数 (user_tickets)
/// </summary>
[JsonSerializable]
public class UserTicket
{
	public int item_id;		//チケットのアイテムID
	public int cnt;			//所持数

	public UserTicket()
	{

	}

	public UserTicket(int item_id, int cnt)
	{
		this.item_id = item_id;
		this.cnt = cnt;
	}
}
