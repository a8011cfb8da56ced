/// <summary>
/// Reads and writes a "redeemed" flag kept on the Android side by calling the static Java methods
/// isRedeemed and setRedeemed on a Java class, passing the current Unity activity as the first
/// argument. Each access fetches the activity from NativeUtility and creates a fresh
/// AndroidJavaClass, and using blocks dispose both once the call returns.
/// </summary>
public static class PromoCodeRedemptionReceiver
{
	public static bool IsRedeemed
	{
		get
		{
			using (UnityEngine.AndroidJavaObject unityActivity = NativeUtility.GetUnityActivity())
			{
				using (UnityEngine.AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("jp.co.miladex.bellevo.inappbilling.PromoCodeRedemptionReceiver"))
				{
					return androidJavaClass.CallStatic<bool>("isRedeemed", new object[]
					{
						unityActivity
					});
				}
			}
		}
	}

	public static void SetRedeemed(bool val)
	{
		using (UnityEngine.AndroidJavaObject unityActivity = NativeUtility.GetUnityActivity())
		{
			using (UnityEngine.AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("jp.co.miladex.bellevo.inappbilling.PromoCodeRedemptionReceiver"))
			{
				androidJavaClass.CallStatic("setRedeemed", new object[]
				{
					unityActivity,
					val
				});
			}
		}
	}

	private const string CLASS_PROMO_CODE_REDEMPTION_RECEIVER = "jp.co.miladex.bellevo.inappbilling.PromoCodeRedemptionReceiver";
}
