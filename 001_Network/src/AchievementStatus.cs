/// <summary>
/// Pairs an achievement id with an integer value for serialization.
/// </summary>
[JsonSerializable]
public class AchievementStatus {
	public int achievement_id;
	public int value;
	public AchievementStatus() {
	}
}
