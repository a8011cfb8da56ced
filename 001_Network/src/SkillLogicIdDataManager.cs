// manager
public class SkillLogicIdDataManager : DataBase.ManagerBase<SkillLogicIdDataManager, SkillLogicIdData>
{
	public SkillLogicIdDataManager() : base("skill_logics", 1, false, false, false) { }

	/// <summary>
	/// seq of a skill logic; 0 for an unknown id.
	/// </summary>
	public static int GetSeqFromID(int skill_logic_id)
	{
		var data = Get(skill_logic_id);
		return (data != null) ? data.seq : 0;
	}
}
