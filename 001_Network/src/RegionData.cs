using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class RegionData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly string	country_code = default(string);		//country_code: ISO country code of the device
	public readonly int	publisher = 0;		//publisher: 0 for every publisher
	public readonly int	use_agreement_version = 0;		//use_agreement_version
	public readonly int	time_correction = 0;		//time_correction: minutes from UTC
	public readonly int	high_spec_resolution = 0;		//high_spec_resolution: nonzero: high spec resolution by default

	// "private" because only the manager creates rows.
	private RegionData() { }

	protected RegionData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
