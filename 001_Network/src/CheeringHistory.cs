/*
 * One cheer record: the cheering user and club name, the items awarded and a time string.
 */
using System.Collections.Generic;

[JsonSerializable]
public class CheeringHistory {
	public int teacher_user_id;
	public string teacher_club_name;
	public List<AwardItem> award_items;
	public string cheer_time;
	public CheeringHistory() {
	}
}
