/// <summary>
/// Results reported through mNextScene; Invalid means none chosen yet.
/// </summary>
public class StockyardDefine
{
	public enum NextScene
	{
		Invalid = -1,
		End,
		Formation,
		FormationReserve,
		PlayerListSell,
	}
}
