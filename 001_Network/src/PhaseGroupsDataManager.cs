// manager
public class PhaseGroupsDataManager : DataBase.ManagerBase<PhaseGroupsDataManager, PhaseGroupsData>
{
	public PhaseGroupsDataManager() : base("phase_groups", 1, false, false, false) { }

	/// <summary>
	/// The phase (regional group) a hometown plays in at a phase number; -1 when none is set up.
	/// </summary>
	public static int GetPhaseId(int phase_number, int hometown_id)
	{
		foreach (var data in AllData)
		{
			if (data.phase_number == phase_number && data.hometown_id == hometown_id)
			{
				return data.phase_id;
			}
		}
		return -1;
	}
}
