/// <summary>
/// 試合のレギュレーションの説明文
/// </summary>
public class RegulationText
{
	public RegulationText()
	{

	}

	/// <summary>
	/// The regulation name of the cup schedule (CUP, REGULATION) or career league (id) a match is
	/// played under; empty when it has none (friendly and guild matches, challenge cups, a
	/// regulation_id of 0 or an unknown id). check tells whether a regulation was found.
	/// The two flags are not used here: the text is the same for the listing and the entry screen.
	/// </summary>
	public string GetText(TheGame.MatchType type, int id, CupType cup_type, bool is_list, bool is_entry, ref bool check)
	{
		check = false;
		int regulation_id = DeckRegulation.GetRegulationId(type, cup_type, id);
		if (regulation_id == 0)
		{
			return string.Empty;
		}
		RegulationData data = RegulationDataManager.Get(regulation_id);
		if (data == null)
		{
			return string.Empty;
		}
		check = true;
		return data.name;
	}
}
