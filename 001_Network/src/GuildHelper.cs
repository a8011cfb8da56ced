/*
 * Holds a guild member offered as a helper: their profile and footballer. Setup prepares the
 * footballer, GetCupHelper wraps both for cup use, and two comparers sort helpers by user id or by
 * most recent play.
 */
using System;
using System.Collections.Generic;

[JsonSerializable]
public class GuildHelper
{
	public OtherUser other_user;
	public OwnedFootballerData user_footballer;

	/// <summary>
	/// Must run after deserialization so that user_footballer is prepared through SetupHelper(0)
	/// before use; a null footballer is skipped.
	/// </summary>
	public void Setup()
	{
		if (user_footballer != null)
		{
			user_footballer.SetupHelper(0);
		}
	}

	/// <summary>
	/// The new CupHelper shares the same other_user and user_footballer objects rather than copies,
	/// so changes through either are visible in both. cup_result is left null.
	/// </summary>
	public CupHelper GetCupHelper()
	{
		CupHelper newCupHelper = new CupHelper();
		newCupHelper.other_user = this.other_user;
		newCupHelper.cup_result = null;
		newCupHelper.user_footballer = this.user_footballer;

		return newCupHelper;
	}
}

public class GuildHelperUserIdSort : IComparer<GuildHelper>
{
    public GuildHelperUserIdSort()
    {

    }

    /// <summary>
    /// Sorts by other_user.user_id ascending; null helpers, then helpers without other_user, go
    /// last.
    /// </summary>
    public int Compare(GuildHelper a, GuildHelper b)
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

        if (a.other_user.user_id < b.other_user.user_id)
        {
            return -1;
        }
        else if (a.other_user.user_id > b.other_user.user_id)
        {
            return 1;
        }

        return 0;
    }
}

public class GuildHelperPlayedAtSort : IComparer<GuildHelper>
{
    public GuildHelperPlayedAtSort()
    {

    }

    /// <summary>
    /// Sorts by other_user.played_at, most recent first, after placing nulls last; DateTime.Parse
    /// throws on a null or unparseable time string.
    /// </summary>
    public int Compare(GuildHelper a, GuildHelper b)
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
