/*
 * Looks up skill emitter rows. It either returns every row of one emit position, in table order,
 * as an array that is empty but never null when none match, or returns one row by id through the
 * base Get.
 */
using System.Collections.Generic;

// manager
public class SkillEmittersDataManager : DataBase.ManagerBase<SkillEmittersDataManager, SkillEmittersData>
{
	public SkillEmittersDataManager() : base("skill_emitters", 1, false, false, false) { }

	// 発動位置のスキル発動データ（なければ空）
	public static SkillEmittersData[] GetSkillEmittersData(int skill_emit_position_id)
	{
		List<SkillEmittersData> list = new List<SkillEmittersData>();
		foreach (var data in AllData)
		{
			if (data.skill_emit_position_id == skill_emit_position_id)
			{
				list.Add(data);
			}
		}
		return list.ToArray();
	}

	public static SkillEmittersData GetSkillEmittersDataFromID(int id)
	{
		return Get(id);
	}
}
