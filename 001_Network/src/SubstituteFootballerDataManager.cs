// manager
public class SubstituteFootballerDataManager : DataBase.ManagerBase<SubstituteFootballerDataManager, SubstituteFootballerData>
{
	public SubstituteFootballerDataManager() : base("substitute_footballers", 1, false, false, false) { }

	/// <summary>
	/// The footballer to show in place of pc_footballer_id, or the id itself when no row replaces
	/// it. With only_missing, a footballer that the pc_footballers master holds is kept as it is.
	/// </summary>
	public static int Substitute(int pc_footballer_id, bool only_missing = false)
	{
		if (only_missing && PcFootballerDataManager.ContainsId(pc_footballer_id.ToString()))
		{
			return pc_footballer_id;
		}
		foreach (var data in AllData)
		{
			if (data.pc_footballer_id == pc_footballer_id)
			{
				return data.substitute_pc_footballer_id;
			}
		}
		return pc_footballer_id;
	}
}
