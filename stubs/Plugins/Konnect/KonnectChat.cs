// Stand-in of the Konnect chat service wrapper: the chat service kept in memory (see KonnectChatInterface).

/// <summary>
/// The chat client object: it exists once KonnectChatInterface.CreateInstance has made it (the title
/// does), and its requests are then answered.
/// </summary>
public static class KonnectChat
{
	public static bool HasInstance
	{
		get;
		internal set;
	}
}
