using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class DivisionData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name

	// "private" because only the manager creates rows.
	private DivisionData() { }

	protected DivisionData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
