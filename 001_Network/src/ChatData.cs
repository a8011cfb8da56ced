using System.Collections.Generic;

/// <summary>
/// Chat state shared by the chat screens: the account, the open rooms, the text being sent and the
/// new-arrival flags. The chat service's results are written here; ChatWindow, MenuCommon and
/// FriendshipApplicationProcess read them.
/// </summary>
public class ChatData
{
	/// <summary>
	/// One chat room's log (its messages as the chat service gave them, oldest first) and its count of
/// messages not yet seen.
	/// </summary>
	public class Room
	{
		private List<string>	m_log				= new List<string>();
		private int				m_newArrival		= 0;
		private int				m_newArrivalMemory	= 0;

		public void ClearLog()
		{
			m_log.Clear();
		}

		// チャットサービスから届いたメッセージ
		public void AddLog(string message)
		{
			m_log.Add(message);
		}

		public List<string> GetLog()
		{
			return m_log;
		}

		public int GetNewArrival()
		{
			return m_newArrival;
		}

		// 既読にする前の件数を覚えておく
		public void SetNewArrivalMemory(int num)
		{
			m_newArrivalMemory = num;
		}

		public void ResetNewArrival()
		{
			m_newArrival = 0;
		}
	}

	private static ChatData s_instance;

	public static ChatData Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new ChatData();
			}
			return s_instance;
		}
	}

	public string		m_UserId				= string.Empty;		// チャットのユーザーID
	public string		m_Password				= string.Empty;		// チャットのパスワード
	public string		m_RoomId				= string.Empty;		// 表示中のルーム
	public string		m_GroupRoomId			= string.Empty;		// ユニオンのルーム
	public string		m_CreatedRoomId			= string.Empty;		// 作成された1対1ルーム
	public string		m_CreatedGroupRoomId	= string.Empty;		// 作成されたグループルーム
	public string		m_RequestUpdateLog		= string.Empty;		// ログ更新を要求されたルーム
	public string		m_SendText				= string.Empty;		// 送信するテキスト
	public string		m_RoomsInfoAll			= string.Empty;		// ルームの最終更新時刻 ('/' 区切り)
	public bool			m_IsNewArrival			= false;			// 新着あり
	public bool			m_IsNewArrivalFriend	= false;			// フレンドの新着あり
	public List<string>	m_LeaveRoomId			= new List<string>();	// 退出されたルーム

	private Dictionary<string, Room> m_rooms = new Dictionary<string, Room>();

	public Room GetCurrentRoom()
	{
		return GetRoom(m_RoomId);
	}

	public Room GetCurrentGroupRoom()
	{
		return GetRoom(m_GroupRoomId);
	}

	public Room GetRoom(string roomId)
	{
		string key = roomId ?? string.Empty;
		Room room;
		if (!m_rooms.TryGetValue(key, out room))
		{
			room = new Room();
			m_rooms.Add(key, room);
		}
		return room;
	}
}
