/// <summary>
/// 所持選手のトレード状態 (OwnedFootballerData.other_trade); any value above NotSale means the
/// footballer is offered in a trade.
/// </summary>
public enum OwnedFootballerDataOtherTrade : int
{
	NotSale = 0,	//トレードに出していない
}
