/// <summary>
/// NPCクラブのチームの強さの順 (FIRST が一番強いチーム)
/// CupScene uses the value as the owner id of the footballers it builds for the tutorial cup
/// opponent.
/// </summary>
public enum TeamDataIndex : int
{
	FIRST = 1,
}
