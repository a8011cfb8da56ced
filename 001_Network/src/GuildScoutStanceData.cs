using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class GuildScoutStanceData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	text = default(string);		//text

	// "private" because only the manager creates rows.
	private GuildScoutStanceData() { }

	protected GuildScoutStanceData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
