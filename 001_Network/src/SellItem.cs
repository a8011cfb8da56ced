/// <summary>
/// 売却するもの (1:アイテム 2:選手) と数 (売却の送信用)
/// </summary>
[JsonSerializable]
public class SellItem
{
	public int target_type;		//1:アイテム 2:選手
	public int target_value;	//アイテムID、選手ID
	public int cnt;				//数

	public SellItem()
	{

	}

	public SellItem(int target_type, int target_value, int cnt)
	{
		this.target_type = target_type;
		this.target_value = target_value;
		this.cnt = cnt;
	}
}
