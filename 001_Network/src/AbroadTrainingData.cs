using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class AbroadTrainingData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	ticket_cnt = 0;		//ticket_cnt
	public readonly int	footballer_exp = 0;		//footballer_exp
	public readonly int	time = 0;		//time

	// "private" because only the manager creates rows.
	private AbroadTrainingData() { }

	protected AbroadTrainingData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
