// manager
public class RegulationCupAwardDataManager : DataBase.ManagerBase<RegulationCupAwardDataManager, RegulationCupAwardData>
{
	public RegulationCupAwardDataManager() : base("regulation_cup_awards", 1, false, false, false) { }

	/// <summary>
	/// Returns the first row of the group unless a later row in that group has show_top == 1, as
	/// BeginnerCupAwardDataManager does; an unknown group gives null.
	/// </summary>
	public static RegulationCupAwardData GetMainAward(int award_group_id)
	{
		RegulationCupAwardData retData = null;
		foreach (var data in AllData)
		{
			if (data.group == award_group_id)
			{
				if (retData == null)
				{
					retData = data;
				}
				else if (data.show_top == 1)
				{
					return data;
				}
			}
		}
		return retData;
	}
}
