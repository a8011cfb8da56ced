// manager
public class PcFootballerDataManager : DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>
{
	public PcFootballerDataManager() : base("pc_footballers", 1, false, false, true) { }

	/// <summary>
	/// Linear scan by id; an unknown id gives null.
	/// </summary>
	public static PcFootballerData GetPcFootBaller(int footballer_id)
	{
		foreach (PcFootballerData data in AllData)
		{
			if (data.id == footballer_id)
			{
				return data;
			}
		}
		return null;
	}
}
