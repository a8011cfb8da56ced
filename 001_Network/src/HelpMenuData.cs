using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class HelpMenuData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	parent_help_menu_id = 0;		//parent_help_menu_id
	public readonly int	help_scale_type = 0;		//help_scale_type: HelpDefine LARGE/MIDDLE/SMALL_CATEGORY
	public readonly int	seq = 0;		//seq
	public readonly string	text = default(string);		//text

	// "private" because only the manager creates rows.
	private HelpMenuData() { }

	protected HelpMenuData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
