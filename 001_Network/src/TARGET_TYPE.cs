/// <summary>
/// Kind of an award or present item (target_type of AwardItem, GetItem, UserNotice …); target_value
/// is then the id in that kind's table. The values are those AchievementDialog reads from the
/// server's replies: 1 a footballer, 2 an item, 3 a footballer at fixed status, 4 a title.
/// </summary>
public enum TARGET_TYPE : int
{
	FOOTBALLER = 1,			//選手 (pc_footballers)
	ITEM = 2,				//アイテム (items)
	STATUS_FOOTBALLER = 3,	//MAX値変換された選手 (max_footballers)
	NICKNAMES = 4,			//称号 (nicknames)
	FORMATIONS = 5,			//陣形 (formations)
}
