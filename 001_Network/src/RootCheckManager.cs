/// <summary>
/// Decides whether play is cut off because the device is rooted or jailbroken.
/// </summary>
public class RootCheckManager
{
	private static RootCheckManager s_instance = null;

	public static RootCheckManager GetInstance()
	{
		if (s_instance == null)
		{
			s_instance = new RootCheckManager();
		}
		return s_instance;
	}

	/// <summary>
	/// True when the device is rooted or jailbroken; the title then ends the app.
	/// </summary>
	public bool IsCutOffByRooted()
	{
		return DeviceChecker.IsRooted() || DeviceChecker.IsJailbroken();
	}
}
