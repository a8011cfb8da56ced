/// <summary>
/// Ranking values of a cup result.
/// </summary>
public static class RankingCalc
{
	// 上位の順位（演出の出し分けに使う）
	public enum TOP_RANK
	{
		RANK_1 = 1,
		RANK_2,
		RANK_3,
		RANK_4,
	}
}
