/*
 * Every method is empty, and EnablePushNotification always reports success by returning true.
 */
using UnityEngine;

/// <summary>
/// プッシュ通知管理クラス
/// </summary>
public static class PushNotification
{
	public static void Start()
	{
	}

	public static void ResetPushBadge()
	{
	}

	/// <summary>
	/// プッシュ通知を有効にする
	/// </summary>
	/// <returns>有効にしたかどうか</returns>
	public static bool EnablePushNotification()
	{
		return true;
	}

	private static void ResetPushNotification(bool _clear)
	{
	}
}
