// Stand-in of the Konnect chat service wrapper: there is no chat service here (see KonnectChatInterface).

/// <summary>
/// The chat client object. The stand-in never creates one, so the screens skip their chat paths.
/// </summary>
public static class KonnectChat
{
	public static bool HasInstance
	{
		get { return false; }
	}
}
