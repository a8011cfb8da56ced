// manager
public class SkillDataManager : DataBase.ManagerBase<SkillDataManager, SkillData>
{
	public SkillDataManager() : base("skills", 1, false, false, true) { }

	// スキルIDとレベルのデータ（なければnull）
	public static SkillData GetFromSkillIdAndLevel(int skill_id, int level)
	{
		// Both names share one search, so they always return the same row.
		return Get(skill_id, level);
	}

	public static SkillData Get(int skill_id, int level)
	{
		// This is a linear scan in table order; the first match wins, so later duplicates are
		// never returned.
		foreach (var data in AllData)
		{
			if (data.skill_id == skill_id && data.level == level)
			{
				return data;
			}
		}
		return null;
	}

	// 技玉アイテムのスキル（なければnull）
	public static SkillData GetFormSkillBallItemId(int item_id)
	{
		foreach (var data in AllData)
		{
			if (data.item_id == item_id)
			{
				return data;
			}
		}
		return null;
	}
}
