/*
 * Describes a guild's guild-cup standing, with its master, participants, rank, points and member
 * list. Two comparers order the member list: by in-guild rank ascending, or by the member's last
 * played_at, newest first.
 */
using System;
using System.Collections.Generic;

[JsonSerializable]
public class GuildCupMember
{
    public OtherUser user;
    public int? week_max_point;
    public int? week_max_get_day;
    public int? total_max_get_point;
    public int? in_guild_ranking;
}
public class GuildCupMemberToSortAtInGuildRanking : IComparer<GuildCupMember>
{
    public GuildCupMemberToSortAtInGuildRanking()
    {

    }

    /// <summary>
    /// Null members go last. A null or 0 in_guild_ranking counts as unranked and sorts after ranked
    /// members. Ranked members sort ascending, so rankings 2, null, 1 come out as 1, 2, null.
    /// </summary>
    public int Compare(GuildCupMember a, GuildCupMember b)
    {
        if (a == null && b == null)
        {
            return 0;
        }
        else if (a != null && b == null)
        {
            return -1;
        }
        else if (a == null && b != null)
        {
            return 1;
        }

        if ((a.in_guild_ranking == null || a.in_guild_ranking == 0) && (b.in_guild_ranking == null || b.in_guild_ranking == 0))
        {
            return 0;
        }
        if (a.in_guild_ranking != null && (b.in_guild_ranking == null || b.in_guild_ranking == 0))
        {
            return -1;
        }
        if ((a.in_guild_ranking == null || a.in_guild_ranking == 0) && b.in_guild_ranking != null)
        {
            return 1;
        }

        if (a.in_guild_ranking != null && b.in_guild_ranking != null && a.in_guild_ranking.Value > b.in_guild_ranking.Value)
        {
            return 1;
        }
        if (a.in_guild_ranking != null && b.in_guild_ranking != null && a.in_guild_ranking.Value < b.in_guild_ranking.Value)
        {
            return -1;
        }
        return 0;
    }
}

public class GuildCupMemberToSortAtPlayed : IComparer<GuildCupMember>
{
    public GuildCupMemberToSortAtPlayed()
    {

    }

    /// <summary>
    /// Null members, then members without a user, go last. The rest sort by user.played_at, newest
    /// first. DateTime.Parse throws if played_at is null or not a parseable date.
    /// </summary>
    public int Compare(GuildCupMember a, GuildCupMember b)
    {
        if (a == null && b == null)
        {
            return 0;
        }
        else if (a != null && b == null)
        {
            return -1;
        }
        else if (a == null && b != null)
        {
            return 1;
        }

        if (a.user == null && b.user == null)
        {
            return 0;
        }
        else if (a.user != null && b.user == null)
        {
            return -1;
        }
        else if (a.user == null && b.user != null)
        {
            return 1;
        }

        var aDateTime = DateTime.Parse(a.user.played_at);
        var bDateTime = DateTime.Parse(b.user.played_at);
        if (aDateTime < bDateTime)
        {
            return 1;
        }
        if (aDateTime > bDateTime)
        {
            return -1;
        }

        return 0;
    }
}

[JsonSerializable]
public class GuildCupResult
{
    public int master_user_id;
    public string master_club_name;
    public string master_short_club_name;
    public int master_nationality_id;
    public int? participants;
    public int? guild_ranking;
    public int? total_guild_get_point;
    public List<GuildCupMember> guild_cup_members;
}
