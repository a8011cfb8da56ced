/// <summary>
/// レギュレーション違反 (regulation_check)
/// One entry per footballer of the deck that breaks the regulation of the cup or league; the
/// server fills it when it answers CUP_REGULATION_VIOLATION.
/// </summary>
[JsonSerializable]
public class RegulationCheck
{
	public int regulation_id;			//違反したレギュレーション
	public long user_footballer_id;		//違反した所持選手ID

	public RegulationCheck()
	{

	}
}
