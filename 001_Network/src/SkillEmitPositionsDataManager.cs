using System.Collections.Generic;

// manager
public class SkillEmitPositionsDataManager : DataBase.ManagerBase<SkillEmitPositionsDataManager, SkillEmitPositionsData>
{
	public SkillEmitPositionsDataManager() : base("skill_emit_positions", 1, false, false, false) { }

	/// <summary>
	/// Positions of a cutscene at one emit step; empty when none.
	/// </summary>
	public static SkillEmitPositionsData[] GetSkillEmitPositionsData(int cut_scene_id, int skill_emit_step)
	{
		List<SkillEmitPositionsData> list = new List<SkillEmitPositionsData>();
		foreach (var data in AllData)
		{
			if (data.finish_pattern_cutscene_id == cut_scene_id && data.skill_emit_step == skill_emit_step)
			{
				list.Add(data);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// The position of a cutscene that a named object emits from; null when none.
	/// </summary>
	public static SkillEmitPositionsData GetSkillEmitPositionsData(int cut_scene_id, string object_name)
	{
		foreach (var data in AllData)
		{
			if (data.finish_pattern_cutscene_id == cut_scene_id && data.object_name == object_name)
			{
				return data;
			}
		}
		return null;
	}

	public static SkillEmitPositionsData GetSkillEmitPositionsDataFromPositionID(int id)
	{
		return Get(id);
	}
}
