using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class RarityData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id

	// "private" because only the manager creates rows.
	private RarityData() { }

	protected RarityData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
