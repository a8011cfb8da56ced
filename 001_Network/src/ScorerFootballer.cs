/// <summary>
/// 得点した選手と時間 (試合結果の送信用)
/// </summary>
[JsonSerializable]
public class ScorerFootballer
{
	public int scorer_footballer_id;	//得点した選手
	public int scorer_footballer_time;	//得点した時間 (分)

	public ScorerFootballer()
	{

	}
}
