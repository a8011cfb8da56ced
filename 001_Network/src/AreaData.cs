using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class AreaData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	nationality_id = 0;		//nationality_id
	public readonly string	name = default(string);		//name

	// "private" because only the manager creates rows.
	private AreaData() { }

	protected AreaData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
