/// <summary>
/// Adds nothing to AwardItem, so buy entries share its three fields.
/// </summary>
[JsonSerializable]
public class BuyItem : AwardItem {
	public BuyItem() {
	}
}
