/// <summary>
/// 試合結果で送る戦績
/// </summary>
[JsonSerializable]
public class MatchRecord
{
	public int win;		//勝ち数
	public int draw;	//引き分け数
	public int lose;	//負け数

	public MatchRecord()
	{

	}

	/// <summary>
	/// The record as a JSON-shaped dictionary, for the request data.
	/// </summary>
	public object ToData()
	{
		return JsonHelper.ToJson(this);
	}
}
