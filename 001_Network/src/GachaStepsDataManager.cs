// manager
public class GachaStepsDataManager : DataBase.ManagerBase<GachaStepsDataManager, GachaStepsData>
{
	public GachaStepsDataManager() : base("gacha_steps", 1, false, false, true) { }

	/// <summary>
	/// The step row of a schedule; null when that step is not set up.
	/// </summary>
	public static GachaStepsData GetGachaStepsDataWithGroupId(int gacha_schedule_id, int step)
	{
		foreach (var data in AllData)
		{
			if (data.gacha_schedule_id == gacha_schedule_id && data.step == step)
			{
				return data;
			}
		}
		return null;
	}
}
