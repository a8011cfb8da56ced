using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks for cheat tools installed beside the game: the packages listed in the cheat_apps master
/// data are looked up in the device's package manager.
/// </summary>
public static class ApplicationChecker
{
	// 検出対象のパッケージ名（cheat_apps マスター）
	private static List<string> s_packageNames = new List<string>();

	/// <summary>
	/// Reads the list of cheat tools from the master data.
	/// </summary>
	public static void Initialize()
	{
		s_packageNames.Clear();
		if (CheatAppDataManager.Count == 0)
		{
			CheatAppDataManager.Instance.Load();
		}
		foreach (CheatAppData data in CheatAppDataManager.AllData)
		{
			if (!string.IsNullOrEmpty(data.package_name))
			{
				s_packageNames.Add(data.package_name);
			}
		}
	}

	/// <summary>
	/// True when one of the listed tools is installed. The list is read first if Initialize has
	/// not run.
	/// </summary>
	public static bool IsCheatDetected()
	{
		if (s_packageNames.Count == 0)
		{
			Initialize();
		}
		using (AndroidJavaObject activity = NativeUtility.GetUnityActivity())
		{
			if (activity == null)
			{
				return false;
			}
			using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
			{
				if (packageManager == null)
				{
					return false;
				}
				foreach (string packageName in s_packageNames)
				{
					if (isInstalled(packageManager, packageName))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	// getPackageInfo は未インストールなら NameNotFoundException を投げる
	private static bool isInstalled(AndroidJavaObject packageManager, string packageName)
	{
		try
		{
			using (AndroidJavaObject info = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0))
			{
				return info != null;
			}
		}
		catch (AndroidJavaException)
		{
			return false;
		}
	}
}
