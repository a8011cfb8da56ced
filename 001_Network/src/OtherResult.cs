/// <summary>
/// カップ戦の順位表での他クラブの成績
/// </summary>
[JsonSerializable]
public class OtherResult
{
	public const int WIN_POINT = 3;		//勝ちの勝ち点
	public const int DRAW_POINT = 1;	//引き分けの勝ち点

	public int ranking;		//順位 (-1:未定)
	public int win_count;
	public int draw_count;
	public int lose_count;
	public int score_diff;	//得失点差

	// For the reply reader (a ranking row's other_result).
	private OtherResult()
	{
	}

	public OtherResult(int ranking, int win_count, int draw_count, int lose_count, int score_diff)
	{
		this.ranking = ranking;
		this.win_count = win_count;
		this.draw_count = draw_count;
		this.lose_count = lose_count;
		this.score_diff = score_diff;
	}

	/// <summary>
	/// 勝ち点
	/// </summary>
	public int GetPoints()
	{
		return win_count * WIN_POINT + draw_count * DRAW_POINT;
	}
}
