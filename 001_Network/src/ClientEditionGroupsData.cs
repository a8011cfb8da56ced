using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class ClientEditionGroupsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	client_edition = 0;		//client_edition
	public readonly ClientEditionGroupType	client_edition_group = default(ClientEditionGroupType);		//client_edition_group
	public readonly int	publisher = 0;		//publisher

	// "private" because only the manager creates rows.
	private ClientEditionGroupsData() { }

	protected ClientEditionGroupsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
