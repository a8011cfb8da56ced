/// <summary>
/// 試合の結果 (試合終了の送信用、game_result)
/// </summary>
[JsonSerializable]
public class GameResult
{
	public int result;			//勝敗 (CupResult.PASSED)
	public int score;			//自チームの得点
	public int opponent_score;	//相手チームの得点

	public GameResult()
	{

	}

	/// <summary>
	/// The fields as a JSON-shaped dictionary, for the request data.
	/// </summary>
	public object toJson()
	{
		return JsonHelper.ToJson(this);
	}
}
