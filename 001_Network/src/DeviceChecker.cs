using System.IO;
using UnityEngine;

/// <summary>
/// Checks of the device the game runs on: root or jailbreak, a test-signed system image and an
/// altered build. Each check looks at the device itself every time it is asked.
/// </summary>
public static class DeviceChecker
{
	// root 化された Android 端末にある su コマンドや管理アプリ
	private static readonly string[] ROOT_FILES = {
		"/system/bin/su",
		"/system/xbin/su",
		"/sbin/su",
		"/system/sd/xbin/su",
		"/system/bin/failsafe/su",
		"/data/local/su",
		"/data/local/bin/su",
		"/data/local/xbin/su",
		"/su/bin/su",
		"/system/app/Superuser.apk",
	};

	// 脱獄した iOS 端末にあるファイル
	private static readonly string[] JAILBREAK_FILES = {
		"/Applications/Cydia.app",
		"/Library/MobileSubstrate/MobileSubstrate.dylib",
		"/private/var/lib/apt",
		"/private/var/stash",
		"/private/var/lib/cydia",
	};

	// テスト用の鍵で署名されたシステムの印（android.os.Build.TAGS）
	private const string TEST_KEYS_TAG = "test-keys";

	/// <summary>
	/// True when a su command or a root manager app is present.
	/// </summary>
	public static bool IsRooted()
	{
		return anyExists(ROOT_FILES);
	}

	/// <summary>
	/// True when the files a jailbreak leaves are present.
	/// </summary>
	public static bool IsJailbroken()
	{
		return anyExists(JAILBREAK_FILES);
	}

	/// <summary>
	/// True when the system image is signed with test keys (a custom build of the OS), which the
	/// game does not run on.
	/// </summary>
	public static bool IsBlackListClient()
	{
		using (AndroidJavaClass build = new AndroidJavaClass("android.os.Build"))
		{
			string tags = build.GetStatic<string>("TAGS");
			return tags != null && tags.Contains(TEST_KEYS_TAG);
		}
	}

	/// <summary>
	/// True when the engine reports that the app was altered after it was built.
	/// </summary>
	public static bool IsModifiedBuild()
	{
		return !Application.genuine;
	}

	private static bool anyExists(string[] paths)
	{
		foreach (string path in paths)
		{
			if (File.Exists(path) || Directory.Exists(path))
			{
				return true;
			}
		}
		return false;
	}
}
