/*
 * Data for one special login bonus: a name, two day counters, start and end strings, and three
 * item lists. The lists are created by both the field initializers and the constructor, so a
 * freshly built instance starts with three empty lists.
 */
using System.Collections.Generic;

[JsonSerializable]
public class LoginBonusSpecial {
	public string name;
	public int login_day;
	public int last_day;
	public string start_at;
	public string end_at;
	public List<LoginItem> login_special_items = new List<LoginItem>();
	public List<LoginItem> login_special_next_items = new List<LoginItem>();
	public List<LoginItem> login_special_last_items = new List<LoginItem>();
	public LoginBonusSpecial() {
		login_special_items = new List<LoginItem>();
		login_special_next_items = new List<LoginItem>();
		login_special_last_items = new List<LoginItem>();
	}
}
