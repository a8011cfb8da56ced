// Stand-in of the Konnect chat service wrapper: the chat service kept in memory (see KonnectChatInterface).

/// <summary>
/// Chat constants. No chat server is configured; NetworkManager takes the chat URL from
/// SetProtocolInfo when one is given.
/// </summary>
public static class KonnectDefine
{
	public static readonly string KONNECT_SERVER = string.Empty;

	/// <summary>Room id that stands for "no room yet".</summary>
	public static readonly string m_DummyRoomId = "0";

	/// <summary>World (tenant) name passed when a private room is created.</summary>
	public static readonly string m_WorldString = "world";
}
