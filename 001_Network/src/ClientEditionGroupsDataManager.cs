// manager
public class ClientEditionGroupsDataManager : DataBase.ManagerBase<ClientEditionGroupsDataManager, ClientEditionGroupsData>
{
	public ClientEditionGroupsDataManager() : base("client_edition_groups", 1, false, false, false) { }

	// エディションの行（なければnull）
	public static ClientEditionGroupsData GetFromClientEdition(int client_edition)
	{
		foreach (var data in AllData)
		{
			if (data.client_edition == client_edition)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// 発売元が同じかどうか: whether the edition's publisher is the publisher of the group. False
	/// when either is not in the table.
	/// </summary>
	public static bool IsSamePublisher(ClientEditionGroupType group, int client_edition)
	{
		ClientEditionGroupsData other = GetFromClientEdition(client_edition);
		if (other == null)
		{
			return false;
		}
		foreach (var data in AllData)
		{
			if (data.client_edition_group == group)
			{
				return data.publisher == other.publisher;
			}
		}
		return false;
	}
}
