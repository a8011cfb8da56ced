using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class HelpTextData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	help_menu_id = 0;		//help_menu_id
	public readonly int	seq = 0;		//seq
	public readonly TYPE	type = default(TYPE);		//type
	public readonly string	text = default(string);		//text
	public readonly string	image = default(string);		//image
	public readonly int	assetbundle_no = 0;		//assetbundle_no
	public readonly int	space = 0;		//space: number of blank lines

	// "private" because only the manager creates rows.
	private HelpTextData() { }

	protected HelpTextData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// 表示の種類
	public enum TYPE
	{
		TEXT = 1,
		IMAGE = 2,
		SPACE = 3,
	}
}
