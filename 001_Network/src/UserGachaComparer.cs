using System.Collections.Generic;

/// <summary>
/// Orders user gachas by gacha_schedule_id ascending. Null entries go last.
/// </summary>
public class UserGachaComparer : IComparer<UserGacha>
{
	public UserGachaComparer()
	{

	}

	public int Compare(UserGacha a, UserGacha b)
	{
		if (a == null && b == null)
		{
			return 0;
		}
		else if (a == null)
		{
			return 1;
		}
		else if (b == null)
		{
			return -1;
		}
		return a.gacha_schedule_id.CompareTo(b.gacha_schedule_id);
	}
}
