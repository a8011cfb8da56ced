/// <summary>
/// Counts one guild item by id and category.
/// </summary>
[JsonSerializable]
public class GuildItemStack
{
	public int guild_item_id;
	public int category;
	public int cnt;

	public GuildItemStack()
	{
		
	}
}
