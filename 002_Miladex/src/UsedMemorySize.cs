/// <summary>
/// Its only method, Get, returns the constant 0 on every call.
/// </summary>
public class UsedMemorySize
{
	public static int Get()
	{
		return 0;
	}
}
