using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class AdvertiseTextData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	division_id = 0;		//division_id: 0 for every division
	public readonly int	is_random = 0;		//is_random: nonzero: shown in random order
	public readonly int	seq = 0;		//seq
	public readonly string	text = default(string);		//text

	// "private" because only the manager creates rows.
	private AdvertiseTextData() { }

	protected AdvertiseTextData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
