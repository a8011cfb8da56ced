using System;
using System.Runtime.Serialization;

/// <summary>
/// Row of a table whose rows apply to one client type and one region group each (columns
/// client_type and region_group).
/// </summary>
[Serializable]
public abstract class DataBasisOsTypeRegionGroup : DataBasisRegionGroup
{
	public readonly int client_type = 0;

	protected DataBasisOsTypeRegionGroup()
	{
	}

	protected DataBasisOsTypeRegionGroup(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}

	public bool IsOkOsType()
	{
		return DataBasisOsType.IsOkClientType(client_type);
	}

	/// <summary>
	/// True when both the client type and the region group of the row fit.
	/// </summary>
	public bool IsOkOsRegionGroup()
	{
		return IsOkOsType() && IsOkRegionGroup();
	}
}
