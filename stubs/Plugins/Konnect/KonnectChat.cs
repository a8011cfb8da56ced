// Stand-in of the Konnect chat service wrapper: there is no chat service here (see KonnectChatInterface).

/// <summary>
/// The chat client object: it exists once KonnectChatInterface.CreateInstance has made it (the title
/// does), and its requests then end as failed connections.
/// </summary>
public static class KonnectChat
{
	public static bool HasInstance
	{
		get;
		internal set;
	}
}
