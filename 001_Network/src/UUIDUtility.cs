using Core;

public class UUIDUtility {
	/// <summary>
	/// Nothing is cached here; every call asks NetworkUtility.
	/// </summary>
	public static string Get()
	{
		return NetworkUtility.GetUuid();
	}

	public static void Reset()
	{
	}
}
