// manager
/// <summary>
/// Scout effects by rarity and specialty. Not a server table (not in DataBase.Master): it comes from
/// the bundled resources through LocalSetup.
/// </summary>
public class ScoutEffectDataManager : DataBase.ManagerBase<ScoutEffectDataManager, ScoutEffectData>
{
	public ScoutEffectDataManager() : base("scout_effects", 1, false, false, false) { }

	public static bool TryGetScoutEffectData(int rarity_id, int pc_footballers_specialty_id, out ScoutEffectData data)
	{
		foreach (var row in AllData)
		{
			if (row.rarity_id == rarity_id && row.pc_footballers_specialty_id == pc_footballers_specialty_id)
			{
				data = row;
				return true;
			}
		}
		data = null;
		return false;
	}
}
