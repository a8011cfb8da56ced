using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class PhasesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly int	time_correction = 0;		//time_correction: minutes from UTC

	// "private" because only the manager creates rows.
	private PhasesData() { }

	protected PhasesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
