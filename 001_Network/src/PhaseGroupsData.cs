using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class PhaseGroupsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	phase_number = 0;		//phase_number
	public readonly int	hometown_id = 0;		//hometown_id
	public readonly int	phase_id = 0;		//phase_id

	// "private" because only the manager creates rows.
	private PhaseGroupsData() { }

	protected PhaseGroupsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
