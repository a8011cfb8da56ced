/// <summary>
/// 所持選手の留学状態 (OwnedFootballerData.other_abroad); any value other than NotLearning means
/// the footballer is studying abroad.
/// </summary>
public enum OwnedFootballerDataOtherAbroad : int
{
	NotLearning = 0,	//留学していない
}
