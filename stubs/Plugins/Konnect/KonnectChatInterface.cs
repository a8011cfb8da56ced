// Stand-in of the Konnect chat service wrapper: there is no chat service here. Every request's
// result arrives at once, marked as a failed connection; nothing is sent anywhere.

/// <summary>
/// Entry points of the chat service.
/// </summary>
public static class KonnectChatInterface
{
	private static readonly KonnectChatResultReceiver s_receiver = new KonnectChatResultReceiver();

	public static KonnectChatResultReceiver ResultReceiver
	{
		get { return s_receiver; }
	}

	public static void CreateInstance() { KonnectChat.HasInstance = true; }
	public static void Initialize() { }
	public static void SetAccount(string user, string password) { }
	public static void Connect() { }

	public static void Create11PrivateRoom(string user, string world) { s_receiver.Create11PrivateRoom.SetConnectFailed(); }
	public static void GetLatestMsgs(string room) { s_receiver.GetLatestMsgs.SetConnectFailed(); }
	public static void ClearUnreadCountForRoom(string room) { s_receiver.ClearUnreadCountForRoom.SetConnectFailed(); }
	public static void SendText(string room, string text, bool isSystem, bool isSilent) { s_receiver.SendText.SetConnectFailed(); }
	public static void Invite(string room, string user) { s_receiver.Invite.SetConnectFailed(); }

	/// <summary>
	/// The rooms' last update times ('/' separated, in the order asked) are written to ChatData.
	/// No messages arrive, so no room was ever updated: each room's time is 0.
	/// </summary>
	public static void GetRoomsInfoAll(string rooms)
	{
		string[] times = rooms.Split('/');
		for (int i = 0; i < times.Length; i++)
		{
			times[i] = "0";
		}
		ChatData.Instance.m_RoomsInfoAll = string.Join("/", times);
		s_receiver.GetRoomsInfoAll.SetConnectFailed();
	}

	/// <summary>No messages arrive, so nothing is unread.</summary>
	public static int GetUnreadCount(string room) { return 0; }
}
