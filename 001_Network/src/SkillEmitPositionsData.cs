using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class SkillEmitPositionsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	finish_pattern_cutscene_id = 0;		//finish_pattern_cutscene_id
	public readonly int	skill_emit_step = 0;		//skill_emit_step
	public readonly string	object_name = default(string);		//object_name: name of the cutscene object that emits

	// "private" because only the manager creates rows.
	private SkillEmitPositionsData() { }

	protected SkillEmitPositionsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
