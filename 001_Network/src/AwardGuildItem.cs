/// <summary>
/// Pairs a guild item id with its count held in cnt.
/// </summary>
[JsonSerializable]
public class AwardGuildItem {
	public int guild_item_id;
	public int cnt;
	public AwardGuildItem() {
	}
}
