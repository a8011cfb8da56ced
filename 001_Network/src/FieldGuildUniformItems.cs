/// <summary>
/// Lists the five guild item ids for a guild's field-player uniform pieces, from shirt through
/// gloves.
/// </summary>
[JsonSerializable]
public class FieldGuildUniformItems
{
    public int shirt_guild_item_id;		    //シャツのギルドアイテムID
    public int pants_guild_item_id;		    //パンツのギルドアイテムID
    public int socks_guild_item_id;		    //ソックスのギルドアイテムID
    public int shoes_guild_item_id;		    //シューズのギルドアイテムID
    public int gloves_guild_item_id;		//グローブのギルドアイテムID

	public FieldGuildUniformItems()
	{
		
	}
}
