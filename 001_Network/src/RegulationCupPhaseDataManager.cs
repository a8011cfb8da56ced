// manager
public class RegulationCupPhaseDataManager : DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>
{
	public RegulationCupPhaseDataManager() : base("regulation_cup_phases", 1, false, false, true) { }

	// フェーズ情報取得
	public static RegulationCupPhaseData GetData(int schedule_id, int phase_number)
	{
		foreach (var data in AllData)
		{
			if (data.regulation_cup_schedule_id == schedule_id && data.phase_number == phase_number)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// The phase number of a phase id; an unknown id falls back to phase 1, as in
	/// BeginnerCupPhaseDataManager.
	/// </summary>
	public static int GetPhaseNumber(int id)
	{
		var data = Get(id);
		if (data != null)
		{
			return data.phase_number;
		}
		return 1; //取得に失敗したデフォルト値
	}

	/// <summary>
	/// Highest phase number set up for a schedule; 0 when it has no phases.
	/// </summary>
	public static int GetPhaseMax(int schedule_id)
	{
		int max = 0;
		foreach (var data in AllData)
		{
			if (data.regulation_cup_schedule_id == schedule_id && data.phase_number > max)
			{
				max = data.phase_number;
			}
		}
		return max;
	}
}
