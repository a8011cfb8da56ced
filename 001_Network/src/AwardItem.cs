/// <summary>
/// Award entry of target type, target value and count; the copy constructor leaves all three at
/// zero when given null.
/// </summary>
[JsonSerializable]
public class AwardItem {
	public int target_type;
	public int target_value;
	public int cnt;
	public AwardItem() {
	}
	public AwardItem(AwardItem src) {
		if (src != null) {
			target_type = src.target_type;
			target_value = src.target_value;
			cnt = src.cnt;
		}
	}
}
