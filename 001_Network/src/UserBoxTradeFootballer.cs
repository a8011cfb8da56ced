/// <summary>
/// トレードに出すプレゼントボックスの選手
/// </summary>
[JsonSerializable]
public class UserBoxTradeFootballer
{
	public int trade_type;		//送る側か受け取る側か
	public int user_box_id;		//プレゼントボックスID (UserBox.id)
	public int target_type;
	public int target_value;
	public int cnt;

	public UserBoxTradeFootballer()
	{

	}
}
