/// <summary>
/// プレゼントボックスの中身 (user_boxes)
/// </summary>
[JsonSerializable]
public class UserBox
{
	public int id;					//プレゼントボックスID
	public int present_reason_id;	//配布理由
	public int target_type;			//種類 (GameConstant の TARGET_TYPE_*)
	public int? target_sub_type;	//種類の詳細 (選手のとき 2:トレード不可)
	public int target_value;		//選手ID、アイテムIDなど
	public int cnt;					//数
	public int clubhouse_level;		//部室レベル (部室から届いた選手のみ)
	public string stored_at;		//受け取った時刻

	public UserBox()
	{

	}
}
