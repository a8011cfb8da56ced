/// <summary>
/// State of the push notification registration: the device token that the server is told about.
/// </summary>
public static class PushNotificationStateManager
{
	// 登録済みのデバイストークン（未登録なら空）
	private static string s_token = string.Empty;

	/// <summary>
	/// The device token to send with a request. PushNotification registers no token in this
	/// build, so the token stays empty and the server gets no push target.
	/// </summary>
	public static string UseToken()
	{
		return s_token;
	}
}
