/// <summary>
/// One past gacha pull, with its cost and any tickets that were added.
/// </summary>
[JsonSerializable]
public class GachaHistory
{
	public int gacha_schedule_id;	//ガチャスケジュールマスタに登録されたガチャID
	public int step;				//ステップ
	public int target_type;			//種別
	public int target_value;		//報酬value（報酬内容／アイテム名等）
	public int cnt;					//報酬個数
	public int cost_type;			//消費通貨種別
	public int cost_value;			//ガチャ利用額
	public int myticket1_item_id;	//マイチケット1の種類
	public int myticket1_value;		//加算されたマイチケット1の数
	public int myticket2_item_id;	//マイチケット2の種類
	public int myticket2_value;		//加算されたマイチケット2の数
	public int ticket1_item_id;		//チケット1の種類
	public int ticket1_value;		//加算されたチケット1の数
	public int ticket2_item_id;		//チケット2の種類
	public int ticket2_value;		//加算されたチケット2の数
	public string created;		//実行日時

	public GachaHistory()
	{

	}
}
