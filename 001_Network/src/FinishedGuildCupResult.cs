/*
 * Carries a guild cup's final result: the schedule, the ranking guild, the guild's rank and the
 * member's in-guild rank, plus separate lists for guild, individual and participation awards.
 */
using System.Collections.Generic;

[JsonSerializable]
public class FinishedGuildCupResult
{
    public int guild_cup_schedule_id;
    public int ranking_guild_id;
    public int guild_ranking;
    public int in_guild_ranking;
    public List<AwardGuildItem> guild_award_items;
    public List<AwardItem> individual_award_items;
    public List<AwardItem> join_award_items;

	public FinishedGuildCupResult()
	{

	}
}
