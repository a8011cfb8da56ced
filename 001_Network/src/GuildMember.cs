/*
 * Holds a guild member's profile, comment and proposal time. GuildMemberToSortAtPlayedAt orders
 * members by last played time.
 */
using System;
using System.Collections.Generic;

[JsonSerializable]
public class GuildMember
{
        public OtherUser other_user;
        public string comment;
        public string propose_time;
}
public class GuildMemberToSortAtPlayedAt : IComparer<GuildMember>
{
    public GuildMemberToSortAtPlayedAt()
    {

    }

    /// <summary>
    /// Null members, then members without other_user, go last. The rest are ordered by
    /// DateTime.Parse(played_at), newest first, so 12:00 comes before 09:00. A null or malformed
    /// played_at throws.
    /// </summary>
    public int Compare(GuildMember a, GuildMember b)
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

        if (a.other_user == null && b.other_user == null)
        {
            return 0;
        }
        else if (a.other_user != null && b.other_user == null)
        {
            return -1;
        }
        else if (a.other_user == null && b.other_user != null)
        {
            return 1;
        }

        var aDateTime = DateTime.Parse(a.other_user.played_at);
        var bDateTime = DateTime.Parse(b.other_user.played_at);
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
