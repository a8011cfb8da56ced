/// <summary>
/// トレードの通知 (trade_notifies)
/// </summary>
[JsonSerializable]
public class TradeNotify
{
	public int type;					//通知の種類 (GameConstant の TRADE_NOTIFY_TYPE_*)
	public string target_club_name;		//相手のクラブ名

	public TradeNotify()
	{

	}
}
