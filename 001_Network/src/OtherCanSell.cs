/// <summary>
/// 選手を売却できるか (PcFootballerData.other_can_sell)
/// </summary>
public enum OtherCanSell : int
{
	Possibility = 1,	//売却可
}
