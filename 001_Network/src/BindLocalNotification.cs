using UnityEngine;

/// <summary>
/// Binding to the device's local notifications, through the game's Android plugin
/// (jp.co.miladex.pluginproject.PluginProject, as BatteryCheck and TitleScene reach it). The
/// plugin's methods carry this class's names. Every notification shows the title given at
/// construction above its message.
/// </summary>
public class BindLocalNotification
{
	private const string PLUGIN_CLASS = "jp.co.miladex.pluginproject.PluginProject";

	private string m_title;

	public BindLocalNotification(string title)
	{
		m_title = title;
	}

	/// <summary>
	/// Books a notification to show span seconds from now; a booking with the same id replaces it.
	/// </summary>
	public void registerLocalNotification(int id, int span, string message)
	{
		using (AndroidJavaObject plugin = createPlugin())
		{
			plugin.Call("registerLocalNotification", new object[] { id, span, m_title, message });
		}
	}

	public void cancelLocalNotification(int id)
	{
		using (AndroidJavaObject plugin = createPlugin())
		{
			plugin.Call("cancelLocalNotification", new object[] { id });
		}
	}

	private static AndroidJavaObject createPlugin()
	{
		AndroidJavaObject plugin = new AndroidJavaObject(PLUGIN_CLASS);
		plugin.Call("Init", new object[] { NativeUtility.GetUnityActivity() });
		return plugin;
	}
}
