using UnityEngine;

/// <summary>
/// The installed app's version: the name the user sees and the store's build code.
/// </summary>
public static class AppVersion
{
	/// <summary>
	/// Version name of the build (e.g. "1.2.0").
	/// </summary>
	public static string GetAppVersionName()
	{
		return Application.version;
	}

	/// <summary>
	/// Build code of the installed package (PackageInfo.versionCode). 0 when the package manager
	/// gives no answer.
	/// </summary>
	public static int GetAppVersionCode()
	{
		using (AndroidJavaObject activity = NativeUtility.GetUnityActivity())
		{
			if (activity == null)
			{
				return 0;
			}
			string packageName = activity.Call<string>("getPackageName");
			using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
			{
				if (packageManager == null)
				{
					return 0;
				}
				using (AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0))
				{
					if (packageInfo == null)
					{
						return 0;
					}
					return packageInfo.Get<int>("versionCode");
				}
			}
		}
	}
}
