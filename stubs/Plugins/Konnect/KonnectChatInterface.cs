// Stand-in of the Konnect chat service wrapper: the chat service kept in this process's memory. The
// rooms and the messages sent to them live here; every request's result arrives at once. Nothing
// leaves the device, so only the player writes in the rooms.
using System;
using System.Collections.Generic;

/// <summary>
/// Entry points of the chat service.
/// </summary>
public static class KonnectChatInterface
{
	private static readonly KonnectChatResultReceiver s_receiver = new KonnectChatResultReceiver();

	/// <summary>The messages of each room and when the last one came (unix time).</summary>
	private sealed class Room
	{
		public readonly List<string> Messages = new List<string>();
		public long Updated;
	}

	private static readonly Dictionary<string, Room> s_rooms = new Dictionary<string, Room>();
	private static string s_user = string.Empty;

	public static KonnectChatResultReceiver ResultReceiver
	{
		get { return s_receiver; }
	}

	public static void CreateInstance() { KonnectChat.HasInstance = true; }
	public static void Initialize() { }
	public static void SetAccount(string user, string password) { s_user = user ?? string.Empty; }
	public static void Connect() { }

	/// <summary>The one-to-one room of the player and user (the same room for the pair) is ChatData's created room.</summary>
	public static void Create11PrivateRoom(string user, string world)
	{
		List<string> pair = new List<string> { s_user, user };
		pair.Sort(StringComparer.Ordinal);
		ChatData.Instance.m_CreatedRoomId = world + "-" + string.Join("-", pair);
		s_receiver.Create11PrivateRoom.SetSucceeded();
	}

	/// <summary>The room's messages, oldest first, become the log of the room in ChatData.</summary>
	public static void GetLatestMsgs(string room)
	{
		ChatData.Room log = ChatData.Instance.GetRoom(room);
		log.ClearLog();
		foreach (string message in RoomOf(room).Messages)
		{
			log.AddLog(message);
		}
		s_receiver.GetLatestMsgs.SetSucceeded();
	}

	public static void ClearUnreadCountForRoom(string room) { s_receiver.ClearUnreadCountForRoom.SetSucceeded(); }

	/// <summary>
	/// The message joins the room; unless it is silent, the service tells of it (ChatData's request to
	/// update the room's log), as it does when a message comes.
	/// </summary>
	public static void SendText(string room, string text, bool isSystem, bool isSilent)
	{
		Room target = RoomOf(room);
		target.Messages.Add(text);
		target.Updated = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (!isSilent)
		{
			ChatData.Instance.m_RequestUpdateLog = room;
		}
		s_receiver.SendText.SetSucceeded();
	}

	public static void Invite(string room, string user) { s_receiver.Invite.SetSucceeded(); }

	/// <summary>
	/// The rooms' last update times ('/' separated, in the order asked; 0 for a room with no
	/// message) are written to ChatData.
	/// </summary>
	public static void GetRoomsInfoAll(string rooms)
	{
		string[] times = rooms.Split('/');
		for (int i = 0; i < times.Length; i++)
		{
			times[i] = RoomOf(times[i]).Updated.ToString();
		}
		ChatData.Instance.m_RoomsInfoAll = string.Join("/", times);
		s_receiver.GetRoomsInfoAll.SetSucceeded();
	}

	/// <summary>Only the player writes, and the player has read what he wrote: nothing is unread.</summary>
	public static int GetUnreadCount(string room) { return 0; }

	private static Room RoomOf(string room)
	{
		string key = room ?? string.Empty;
		Room found;
		if (!s_rooms.TryGetValue(key, out found))
		{
			found = new Room();
			s_rooms.Add(key, found);
		}
		return found;
	}
}
