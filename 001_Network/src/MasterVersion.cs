/*
 * Pairs a master data name with its version number; the default constructor gives an empty name
 * and version 0.
 */
using WebAPIRequest;

[JsonSerializable]
public class MasterVersion
{
	public string data_name;
	public int version;

	public MasterVersion()
	{
		data_name = string.Empty;
		version = 0;
	}

	public MasterVersion( string dataName , int _version )
	{
		data_name = dataName;
		version = _version;

	}
}
