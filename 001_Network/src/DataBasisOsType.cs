using System;
using System.Runtime.Serialization;

/// <summary>
/// Row of a table whose rows apply to one client type each (column client_type, a ClientType
/// value; ALL applies to every client).
/// </summary>
[Serializable]
public abstract class DataBasisOsType : DataBase.DataBasis
{
	public readonly int client_type = 0;

	protected DataBasisOsType()
	{
	}

	protected DataBasisOsType(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}

	/// <summary>
	/// True when the row applies to every client or to this one (DataBase.GraphicSettings.m_client_type).
	/// </summary>
	public bool IsOkOsType()
	{
		return IsOkClientType(client_type);
	}

	public static bool IsOkClientType(int client_type)
	{
		return client_type == (int)DataBase.ClientType.ALL || client_type == DataBase.GraphicSettings.m_client_type;
	}
}
