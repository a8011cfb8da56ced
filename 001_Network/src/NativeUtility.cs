using System;
using UnityEngine;

/// <summary>
/// Bridge to the Android side of the app: the running activity, class constants and native alert
/// dialogs. Where there is no Android runtime the engine's bridge answers nothing (null, 0), and
/// these helpers pass that on.
/// </summary>
public static class NativeUtility
{
	private const string UNITY_PLAYER_CLASS = "com.unity3d.player.UnityPlayer";
	private const string ALERT_DIALOG_BUILDER_CLASS = "android.app.AlertDialog$Builder";
	private const string ON_CLICK_LISTENER_INTERFACE = "android.content.DialogInterface$OnClickListener";

	/// <summary>
	/// The activity the engine runs in (UnityPlayer.currentActivity). The caller disposes it.
	/// </summary>
	public static AndroidJavaObject GetUnityActivity()
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass(UNITY_PLAYER_CLASS))
		{
			return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	/// <summary>
	/// A static field of a Java class, e.g. PackageManager.PERMISSION_GRANTED.
	/// </summary>
	public static T GetClassConstant<T>(string class_name, string field_name)
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass(class_name))
		{
			return javaClass.GetStatic<T>(field_name);
		}
	}

	/// <summary>
	/// Shows a native alert dialog on the activity's UI thread. build fills the AlertDialog.Builder
	/// (title, message, buttons); cancelable says whether the back key closes it. Nothing is shown
	/// without an activity.
	/// </summary>
	public static void ShowAlertDialog(Action<AndroidJavaObject> build, bool cancelable)
	{
		AndroidJavaObject activity = GetUnityActivity();
		if (activity == null)
		{
			return;
		}
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			using (AndroidJavaObject builder = new AndroidJavaObject(ALERT_DIALOG_BUILDER_CLASS, activity))
			{
				build(builder);
				builder.Call<AndroidJavaObject>("setCancelable", cancelable);
				using (AndroidJavaObject dialog = builder.Call<AndroidJavaObject>("create"))
				{
					if (dialog != null)
					{
						dialog.Call("show");
					}
				}
			}
			activity.Dispose();
		}));
	}

	/// <summary>
	/// DialogInterface.OnClickListener that hands the click to a C# callback.
	/// </summary>
	public class OnClickListener : AndroidJavaProxy
	{
		private readonly Action<AndroidJavaObject, int> m_callback;

		public OnClickListener(Action<AndroidJavaObject, int> callback) : base(ON_CLICK_LISTENER_INTERFACE)
		{
			m_callback = callback;
		}

		// Java から呼ばれる
		public void onClick(AndroidJavaObject dialog, int which)
		{
			if (m_callback != null)
			{
				m_callback(dialog, which);
			}
		}
	}
}
