/*
 * Supplies a newest-first comparer for sorting cup helpers; each comparison parses both played_at
 * strings with DateTime.Parse, so an unreadable or null date throws rather than ordering.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Orders cup helpers by played_at, newest first. Null helpers or users go last.
/// </summary>
public class CupHelperPlayedAtSort : IComparer<CupHelper>
{
    public CupHelperPlayedAtSort()
    {

    }

    public int Compare(CupHelper a, CupHelper b)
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

        // Reached only when both helpers exist; a helper with no lending user sorts after one that
        // has a user.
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
        // Example: a played at 10:00 and b at 09:00 makes a later, so -1 puts a first.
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
