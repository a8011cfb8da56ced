/// <summary>
/// Lists the five item ids making up a field-player uniform, shirt through gloves.
/// </summary>
[JsonSerializable]
public class FieldUniformItems
{
    public int shirt_item_id;		//シャツのアイテムID
    public int pants_item_id;		//パンツのアイテムID
    public int socks_item_id;		//ソックスのアイテムID
    public int shoes_item_id;		//シューズのアイテムID
    public int gloves_item_id;		//グローブのアイテムID

	public FieldUniformItems()
	{
		
	}
}
