using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class SkillData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	skill_id = 0;		//skill_id
	public readonly int	level = 0;		//level
	public readonly string	name = default(string);		//name
	public readonly string	short_name = default(string);		//short_name
	public readonly int	skill_type = 0;		//skill_type
	public readonly int	skill_logic_id = 0;		//skill_logic_id
	public readonly int	possibility = 0;		//possibility: chance in percent
	public readonly int	item_id = 0;		//item_id: skill ball item that teaches this skill and level

	// "private" because only the manager creates rows.
	private SkillData() { }

	protected SkillData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
