// manager
public class CupPraiseTextsDataManager : DataBase.ManagerBase<CupPraiseTextsDataManager, CupPraiseTextsData>
{
	public CupPraiseTextsDataManager() : base("cup_praise_texts", 1, false, false, false) { }

	/// <summary>
	/// Rank bounds that stand for the caller's upper and lower line instead of a rank.
	/// </summary>
	private static readonly int UPPER_VALUE = -2;
	private static readonly int LOWER_VALUE = -3;

	private static int resolve(int value, int upper_line, int lower_line)
	{
		if (value == UPPER_VALUE)
		{
			return upper_line;
		}
		if (value == LOWER_VALUE)
		{
			return lower_line;
		}
		return value;
	}

	/// <summary>
	/// The assistant's comment of the first row for the grade and phase whose inclusive rank range
	/// holds the rank; null when no row matches.
	/// </summary>
	public static string GetPraiseText(int world_cup_type, int phase_number, int rank, int upper_line, int lower_line)
	{
		foreach (var data in AllData)
		{
			if (data.world_cup_type == world_cup_type && data.phase_number == phase_number
				&& rank >= resolve(data.rank_min, upper_line, lower_line) && rank <= resolve(data.rank_max, upper_line, lower_line))
			{
				return GameStateManager.GetAssistantMessage(data.text_key);
			}
		}
		return null;
	}
}
