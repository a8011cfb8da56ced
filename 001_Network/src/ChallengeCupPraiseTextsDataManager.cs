// manager
public class ChallengeCupPraiseTextsDataManager : DataBase.ManagerBase<ChallengeCupPraiseTextsDataManager, ChallengeCupPraiseTextsData>
{
	public ChallengeCupPraiseTextsDataManager() : base("challenge_cup_praise_texts", 1, false, false, false) { }

	/// <summary>
	/// The assistant's comment of the first row whose inclusive rank range holds the rank; null
	/// when no row matches.
	/// </summary>
	public static string GetPraiseText(int rank)
	{
		foreach (var data in AllData)
		{
			if (rank >= data.rank_min && rank <= data.rank_max)
			{
				return GameStateManager.GetAssistantMessage(data.text_key);
			}
		}
		return null;
	}
}
