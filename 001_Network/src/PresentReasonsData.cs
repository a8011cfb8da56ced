using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class PresentReasonsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	can_gift = 0;		//can_gift: 0: the footballer may not be given away or traded

	// "private" because only the manager creates rows.
	private PresentReasonsData() { }

	protected PresentReasonsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
