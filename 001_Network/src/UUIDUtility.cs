/*
 * Forwards Get to UiidUtility.Get, which returns the persisted identifier; Reset does nothing.
 */
using Core;

public class UUIDUtility {
	public static string Get()
	{
		return UiidUtility.Get();
	}

	public static void Reset()
	{
	}
}
