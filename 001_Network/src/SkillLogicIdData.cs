using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class SkillLogicIdData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	seq = 0;		//seq: order of the skill logics, higher first

	// "private" because only the manager creates rows.
	private SkillLogicIdData() { }

	protected SkillLogicIdData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
