using FriendList;
using Network;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatWindow : MonoBehaviour
{
	[Serializable]
	public struct TextObject
	{
		public GameObject e_Obj;

		public Text e_Text;

		public void SetActive(bool active)
		{
			if (this.e_Obj != null)
			{
				this.e_Obj.SetActive(active);
			}
		}

		public void SetText(string str)
		{
			if (this.e_Text != null)
			{
				this.e_Text.text = str;
			}
		}
	}

	private enum State
	{
		IDLE,
		FIRSTTIME,
		MESSAGE_GET_CHAT_MEMBER_WAIT,
		CREATE_FRIEND_CHATROOMID_START,
		CREATE_FRIEND_CHATROOMID_WAIT,
		SAVE_FRIEND_CHAT_WAIT,
		MESSAGE_GET_FRIENDSHIP_END,
		CREATE_11PRIVATEROOM_WAIT,
		CREATE_GROUPRPRIVATEROOM_WAIT,
		GET_LATEST_MSGS_WAIT,
		GET_LATEST_MSGS_WAIT_APPEND,
		SEND_TEXT_WAIT,
		INVITE_WAIT,
		GET_MEMBERS_IN_ROOM_WAIT,
		CLEAR_UNREADCOUNT_FOR_ROOM_WAIT,
		CLOSE,
		GROUP_CHECK,
		GROUP_WAIT,
		GROUP_IDLE,
		NUM,
		INVALID = -1
	}

	private enum konnectState
	{
		WAIT,
		KONNECT,
		KONNECT_WAIT,
		END,
		NUM,
		INVALID = -1
	}

	private static readonly string PREFAB_NAME = "Common/MenuCommon/Chat";

	private static ChatWindow m_instance = null;

	private static bool m_isChatOpen = false;

	private static bool m_unionSelect = false;

	private static int m_clubUserId = -1;

	public ChatWindowLogField e_LogField;

	public ChatWindowInputField e_InputField;

	public ChatWindowFriendField e_FriendField;

	public ChatWindowUnionField e_UnionField;

	public ChatWindow.TextObject e_MemberNum;

	public ChatWindow.TextObject e_Member;

	public ChatWindow.TextObject e_ChatRoomName;

	public ChatWindow.TextObject e_TitleGuild;

	public ChatWindow.TextObject e_TitleFriend;

	public RectTransform e_TitleFriendBig;

	public ChatWindow.TextObject e_NoGuild;

	public ChatWindow.TextObject e_NoFriend;

	public ChatWindow.TextObject e_InputFieldDesc;

	public GameObject e_SendButtonObject;

	public ChatWindow.TextObject e_SendButton;

	public ChatWindow.TextObject e_TitleText;

	public ChatWindow.TextObject e_NotOpen;

	public HelpOpenButton e_HelpOpenButton;

	private ChatWindow.State m_state;

	private bool m_lastChatFriendFlg;

	private int m_lastChatFriendUserId;

	private int m_friendEmblemId;

	private List<OtherUser> m_friendList = new List<OtherUser>();

	private List<GuildMember> m_unionMemberList = new List<GuildMember>();

	private List<OtherUser> m_friendChatRoomIdCreateList = new List<OtherUser>();

	private ChatData m_chatData = ChatData.Instance;

	private ChatWindow.konnectState m_konnectState;

	private string m_updateTime;

	private bool m_konnectAsk;

	public static void CreateInstance()
	{
		if (ChatWindow.m_instance == null)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(ChatWindow.PREFAB_NAME)) as GameObject;
			if (gameObject != null)
			{
				gameObject.name = "Chat";
			}
		}
	}

	public static bool IsChatOpen()
	{
		return ChatWindow.m_isChatOpen;
	}

	public static bool IsChatOpenRequest
	{
		get;
		private set;
	}

	public static ChatWindow Instance
	{
		get
		{
			ChatWindow.CreateInstance();
			return ChatWindow.m_instance;
		}
	}

	public static bool IsInstance
	{
		get
		{
			return ChatWindow.m_instance != null;
		}
	}

	public static void Close()
	{
		if (ChatWindow.m_instance != null && ChatWindow.m_isChatOpen)
		{
			ChatWindow.m_instance.CloseWindow();
		}
	}

	public int GetFriendEmblemId()
	{
		return this.m_friendEmblemId;
	}

	private void initializeInputField()
	{
		this.e_InputField.e_Text.text = string.Empty;
	}

	private void OnEnable()
	{
		this.SetSendLockButton(true);
		this.e_MemberNum.SetActive(false);
		this.e_Member.SetActive(false);
		this.e_ChatRoomName.SetActive(false);
		this.e_LogField.Reset();
		this.m_chatData.GetCurrentRoom().ClearLog();
		this.m_chatData.m_RoomId = KonnectDefine.m_DummyRoomId;
		this.m_chatData.m_GroupRoomId = KonnectDefine.m_DummyRoomId;
		this.initializeInputField();
		KonnectChatInterface.Initialize();
		KonnectChatInterface.SetAccount(this.m_chatData.m_UserId, this.m_chatData.m_Password);
		KonnectChatInterface.Connect();
		this.m_state = ChatWindow.State.IDLE;
		this.m_friendList.Clear();
		this.m_friendChatRoomIdCreateList.Clear();
		if (CommonParam.IsAppRootStart())
		{
			new MessageGetChatMember(new Core.NetworkMessage.MessageCallback(this.callbackMessageGetChatMember)).Send();
			this.m_state = ChatWindow.State.MESSAGE_GET_CHAT_MEMBER_WAIT;
		}
		this.e_NotOpen.SetActive(true);
		if (this.m_lastChatFriendUserId >= 0)
		{
			this.m_lastChatFriendFlg = true;
		}
		else
		{
			this.m_lastChatFriendFlg = false;
		}
		if (ChatWindow.m_clubUserId >= 0)
		{
			this.m_lastChatFriendUserId = ChatWindow.m_clubUserId;
			this.m_lastChatFriendFlg = true;
		}
		ChatWindow.m_clubUserId = -1;
		this.m_friendEmblemId = 0;
		this.replaceTexts();
		ChatData.Instance.m_LeaveRoomId.Clear();
		this.m_konnectState = ChatWindow.konnectState.WAIT;
		this.m_konnectAsk = false;
		this.m_updateTime = string.Empty;
	}

	private void Update()
	{
		KonnectChatResultReceiver konnectChatResultReceiver = KonnectChatInterface.ResultReceiver;
		switch (this.m_state)
		{
		case ChatWindow.State.IDLE:
			if (this.m_chatData.m_RoomId != KonnectDefine.m_DummyRoomId && this.m_chatData.m_RequestUpdateLog == this.m_chatData.m_RoomId)
			{
				this.m_chatData.GetCurrentRoom().ClearLog();
				KonnectChatInterface.GetLatestMsgs(this.m_chatData.m_RoomId);
				this.m_state = ChatWindow.State.GET_LATEST_MSGS_WAIT_APPEND;
				this.m_chatData.m_RequestUpdateLog = string.Empty;
			}
			this.setUpdateTime();
			BackButtonManager.Instance.BackButtonProc(base.gameObject, new BackButtonManager.Callback(this.CloseWindow));
			break;
		case ChatWindow.State.FIRSTTIME:
			this.tutorialMessageFirstTime();
			this.m_state = ChatWindow.State.IDLE;
			break;
		case ChatWindow.State.CREATE_FRIEND_CHATROOMID_START:
			if (this.m_friendChatRoomIdCreateList.Count > 0)
			{
				OtherUser otherUser = this.m_friendChatRoomIdCreateList[0];
				KonnectChatInterface.Create11PrivateRoom(KonnectUser.GetUserId(otherUser.invitation_id, otherUser.division_id), KonnectDefine.m_WorldString);
				this.m_state = ChatWindow.State.CREATE_FRIEND_CHATROOMID_WAIT;
			}
			else
			{
				this.m_state = ChatWindow.State.MESSAGE_GET_FRIENDSHIP_END;
			}
			break;
		case ChatWindow.State.CREATE_FRIEND_CHATROOMID_WAIT:
			if (KonnectChat.HasInstance)
			{
				if (konnectChatResultReceiver.Create11PrivateRoom.IsReceived())
				{
					OtherUser otherUser2 = this.m_friendChatRoomIdCreateList[0];
					otherUser2.friend_chat_room_no = this.m_chatData.m_CreatedRoomId;
					if (OtherUserUtil.IsCreatedFriendChatRoom(otherUser2))
					{
						new MessageSaveFriendChat(new Core.NetworkMessage.MessageCallback(this.callbackSaveFriendChat), otherUser2.friend_chat_room_no, otherUser2.user_id).Send();
						this.m_state = ChatWindow.State.SAVE_FRIEND_CHAT_WAIT;
					}
					else
					{
						this.m_friendList.Remove(otherUser2);
						this.m_friendChatRoomIdCreateList.Remove(otherUser2);
						this.m_state = ChatWindow.State.CREATE_FRIEND_CHATROOMID_START;
					}
				}
			}
			else
			{
				this.m_state = ChatWindow.State.MESSAGE_GET_FRIENDSHIP_END;
			}
			break;
		case ChatWindow.State.MESSAGE_GET_FRIENDSHIP_END:
			this.setKonnectRoomInfoAll();
			if (GameStateManager.mUserData.mValue.guild_id > 0)
			{
				this.e_UnionField.Initialize();
				if (ChatWindow.m_unionSelect)
				{
					this.m_lastChatFriendFlg = true;
				}
			}
			else
			{
				if (this.e_TitleFriend.e_Obj != null && this.e_TitleFriendBig != null)
				{
					this.e_TitleFriend.e_Obj.GetComponent<RectTransform>().localPosition = this.e_TitleFriendBig.GetComponent<RectTransform>().localPosition;
				}
				ChatWindow.m_unionSelect = false;
			}
			this.e_FriendField.Initialize(this.m_friendList);
			this.e_LogField.Initialize();
			if (CommonParam.IsAppRootStart())
			{
				if (!string.IsNullOrEmpty(GameStateManager.mUserData.mValue.guild_chat_room_no))
				{
					this.m_chatData.m_GroupRoomId = GameStateManager.mUserData.mValue.guild_chat_room_no;
				}
				this.m_state = ChatWindow.State.IDLE;
				if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("chat_guide_end"))
				{
					this.m_state = ChatWindow.State.FIRSTTIME;
				}
			}
			else
			{
				this.m_state = ChatWindow.State.IDLE;
			}
			this.AutoChatRoomEnter();
			break;
		case ChatWindow.State.CREATE_11PRIVATEROOM_WAIT:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.Create11PrivateRoom.IsReceived())
			{
				break;
			}
			this.m_chatData.m_RoomId = this.m_chatData.m_CreatedRoomId;
			this.m_chatData.GetCurrentRoom().ClearLog();
			KonnectChatInterface.GetLatestMsgs(this.m_chatData.m_RoomId);
			this.m_state = ChatWindow.State.GET_LATEST_MSGS_WAIT;
			break;
		case ChatWindow.State.CREATE_GROUPRPRIVATEROOM_WAIT:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.CreateGroupPrivateRoom.IsReceived())
			{
				break;
			}
			this.m_chatData.GetCurrentGroupRoom().ClearLog();
			KonnectChatInterface.GetLatestMsgs(this.m_chatData.m_CreatedGroupRoomId);
			SaveDataManager.Data.m_LonelinessGroupRoomId = this.m_chatData.m_CreatedGroupRoomId;
			this.m_chatData.m_GroupRoomId = this.m_chatData.m_CreatedGroupRoomId;
			this.m_state = ChatWindow.State.GET_LATEST_MSGS_WAIT;
			break;
		case ChatWindow.State.GET_LATEST_MSGS_WAIT:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.GetLatestMsgs.IsReceived())
			{
				break;
			}
			this.e_LogField.Initialize();
			KonnectChatInterface.ClearUnreadCountForRoom(this.m_chatData.m_RoomId);
			this.m_state = ChatWindow.State.CLEAR_UNREADCOUNT_FOR_ROOM_WAIT;
			break;
		case ChatWindow.State.GET_LATEST_MSGS_WAIT_APPEND:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.GetLatestMsgs.IsReceived())
			{
				break;
			}
			this.e_LogField.UpdateNewMessage();
			KonnectChatInterface.ClearUnreadCountForRoom(this.m_chatData.m_RoomId);
			this.m_state = ChatWindow.State.CLEAR_UNREADCOUNT_FOR_ROOM_WAIT;
			break;
		case ChatWindow.State.SEND_TEXT_WAIT:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.SendText.IsReceived())
			{
				break;
			}
			if (!this.IsErrorCheck())
			{
				this.m_state = ChatWindow.State.IDLE;
				break;
			}
			this.m_state = ChatWindow.State.IDLE;
			break;
		case ChatWindow.State.INVITE_WAIT:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.Invite.IsReceived())
			{
				break;
			}
			this.m_state = ChatWindow.State.IDLE;
			break;
		case ChatWindow.State.GET_MEMBERS_IN_ROOM_WAIT:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.GetMembersInRoom.IsReceived())
			{
				break;
			}
			this.m_state = ChatWindow.State.IDLE;
			break;
		case ChatWindow.State.CLEAR_UNREADCOUNT_FOR_ROOM_WAIT:
			if (KonnectChat.HasInstance && !konnectChatResultReceiver.ClearUnreadCountForRoom.IsReceived())
			{
				break;
			}
			this.e_FriendField.ClearAraival(-1);
			this.m_state = ChatWindow.State.IDLE;
			break;
		case ChatWindow.State.GROUP_CHECK:
		{
			bool flag = false;
			if (this.m_chatData.m_LeaveRoomId.Count > 0)
			{
				IEnumerator<string> enumerator = ChatData.Instance.m_LeaveRoomId.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						if (enumerator.Current.CompareTo(this.m_chatData.m_RoomId) == 0)
						{
							flag = true;
							break;
						}
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
			}
			if (flag)
			{
				new MessageGetGuild(new Core.NetworkMessage.MessageCallback(this.callbackGetGuild), null, null).Send();
				this.m_state = ChatWindow.State.GROUP_WAIT;
			}
			else
			{
				this.m_state = ChatWindow.State.GROUP_IDLE;
			}
			break;
		}
		case ChatWindow.State.GROUP_IDLE:
			this.OnSendText();
			break;
		}
		if (this.m_chatData.m_IsNewArrivalFriend)
		{
			this.e_FriendField.ClearAraival(this.m_lastChatFriendUserId);
			this.e_FriendField.KonnectInit();
			this.m_chatData.m_IsNewArrivalFriend = false;
		}
	}

	private bool callbackGetGuild(Core.NetworkMessage message)
	{
		bool flag = false;
		if (message == null)
		{
			return flag;
		}
		if (message.Api == Common.ApiType.GetGuild)
		{
			if (message.IsSuccess)
			{
				if (this.m_chatData.m_LeaveRoomId.Count > 0)
				{
					this.m_chatData.m_LeaveRoomId.RemoveAll((string a) => a == this.m_chatData.m_GroupRoomId);
				}
				flag = true;
			}
			else if (message.Status == StatusCode.GUILD_NOT_BELONG)
			{
				flag = true;
			}
		}
		this.m_state = ChatWindow.State.GROUP_IDLE;
		return flag;
	}

	private void Awake()
	{
		if (ChatWindow.m_instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		ChatWindow.m_instance = this;
		this.m_lastChatFriendUserId = -1;
		this.e_LogField.InitializeResource();
	}

	private void OnDestroy()
	{
		this.e_LogField.FinalizeResource();
	}

	public void OnSelectChatFriend(int index)
	{
		if (this.m_state != ChatWindow.State.IDLE)
		{
			return;
		}
		this.SetSendLockButton(false);
		int num = 0;
		num = this.m_chatData.GetCurrentRoom().GetNewArrival();
		this.m_chatData.GetCurrentRoom().SetNewArrivalMemory(num);
		this.m_chatData.GetCurrentRoom().ResetNewArrival();
		this.e_NotOpen.SetActive(false);
		this.e_FriendField.ResetAura(false);
		this.e_FriendField.SetAura(index);
		this.e_UnionField.ResetAura();
		this.e_LogField.Reset();
		this.m_chatData.GetCurrentRoom().ClearLog();
		OtherUser friend = this.e_FriendField.GetFriend(index);
		this.m_chatData.m_RoomId = friend.friend_chat_room_no;
		this.m_lastChatFriendUserId = friend.user_id;
		ChatWindow.m_unionSelect = false;
		this.m_friendEmblemId = friend.emblem_item_id;
		KonnectChatInterface.GetLatestMsgs(this.m_chatData.m_RoomId);
		this.m_state = ChatWindow.State.GET_LATEST_MSGS_WAIT;
		this.e_ChatRoomName.SetActive(true);
		string text = TextDataManager.Change("MSG_CHAT_T_ROOMNAME");
		text = StringUtility.Format(text, new object[]
		{
			friend.club_name
		});
		this.e_ChatRoomName.SetText(text);
		this.e_MemberNum.SetActive(false);
		this.e_Member.SetActive(false);
	}

	public void OnSelectChatGuild()
	{
		if (this.m_state != ChatWindow.State.IDLE)
		{
			return;
		}
		this.e_LogField.Reset();
		this.m_chatData.GetCurrentRoom().ClearLog();
		this.e_NotOpen.SetActive(false);
		this.e_FriendField.ResetAura(false);
		this.e_UnionField.ResetAura();
		this.e_UnionField.SetAura();
		this.e_ChatRoomName.SetActive(true);
		string text = TextDataManager.Change("MSG_CHAT_T_ROOMNAME");
		text = StringUtility.Format(text, new object[]
		{
			GameStateManager.mUserData.mValue.guild_name
		});
		this.e_ChatRoomName.SetText(text);
		this.e_Member.SetActive(true);
		text = TextDataManager.Change("MSG_CHAT_T_MEMBER");
		this.e_Member.SetText(text);
		this.e_MemberNum.SetActive(true);
		this.SetSendLockButton(false);
		ChatWindow.m_unionSelect = true;
		this.m_chatData.m_RoomId = GameStateManager.mUserData.mValue.guild_chat_room_no;
		this.m_chatData.m_GroupRoomId = this.m_chatData.m_RoomId;
		KonnectChatInterface.GetLatestMsgs(this.m_chatData.m_RoomId);
		this.m_state = ChatWindow.State.GET_LATEST_MSGS_WAIT;
		for (int i = 0; i < this.m_unionMemberList.Count; i++)
		{
			KonnectChatInterface.Invite(this.m_chatData.m_RoomId, KonnectUser.GetUserId(this.m_unionMemberList[i].other_user.invitation_id, this.m_unionMemberList[i].other_user.division_id));
		}
	}

	public void OnSendText()
	{
		if (this.m_chatData.m_RoomId != this.m_chatData.m_GroupRoomId)
		{
			if (this.m_state != ChatWindow.State.IDLE)
			{
				return;
			}
		}
		else
		{
			if (this.m_state != ChatWindow.State.GROUP_IDLE)
			{
				if (this.m_state == ChatWindow.State.IDLE)
				{
					this.m_state = ChatWindow.State.GROUP_CHECK;
				}
				return;
			}
			this.m_state = ChatWindow.State.IDLE;
		}
		this.m_chatData.m_SendText = this.e_InputField.e_Text.text;
		if (string.IsNullOrEmpty(this.m_chatData.m_RoomId))
		{
			return;
		}
		if (string.IsNullOrEmpty(this.m_chatData.m_SendText))
		{
			DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CHAT_D_NGWORD_02"), BaseDialog.ButtonType.Ok, null, true, null, false);
			return;
		}
		if (ChatData.Instance.m_LeaveRoomId.Count > 0)
		{
			using (IEnumerator<string> enumerator = ChatData.Instance.m_LeaveRoomId.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					if (current.CompareTo(this.m_chatData.m_RoomId) == 0)
					{
						string text = "CE00000f";
						if (current.CompareTo(this.m_chatData.m_GroupRoomId) == 0)
						{
							text = "CE00000u";
						}
						DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_CHAT_D_FAILED"), new object[]
						{
							text
						}), BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
						{
							if (result == 0)
							{
								this.m_state = ChatWindow.State.IDLE;
								this.OnCloseWindow();
							}
						}, true, null, false);
						return;
					}
				}
			}
		}
		KonnectChatInterface.SendText(this.m_chatData.m_RoomId, this.m_chatData.m_SendText, false, false);
		this.e_InputField.e_InputField.text = string.Empty;
		this.m_state = ChatWindow.State.SEND_TEXT_WAIT;
		Sound.PlayDecideSE();
	}

	public void OnCloseWindow()
	{
		if (this.m_state != ChatWindow.State.IDLE)
		{
			return;
		}
		BackButtonManager.Instance.DeleteList(base.gameObject);
		int num = 0;
		for (int i = 0; i < this.m_friendList.Count; i++)
		{
			num += KonnectChatInterface.GetUnreadCount(this.m_friendList[i].friend_chat_room_no);
		}
		if (num <= 0)
		{
			this.m_chatData.m_IsNewArrival = false;
		}
		else
		{
			this.m_chatData.m_IsNewArrival = true;
		}
		Sound.PlayCancelSE();
		base.gameObject.SetActive(false);
		this.m_state = ChatWindow.State.CLOSE;
		ChatWindow.m_isChatOpen = false;
		ChatWindow.m_clubUserId = -1;
	}

	public void CloseWindow()
	{
		BackButtonManager.Instance.DeleteList(base.gameObject);
		int num = 0;
		for (int i = 0; i < this.m_friendList.Count; i++)
		{
			num += KonnectChatInterface.GetUnreadCount(this.m_friendList[i].friend_chat_room_no);
		}
		if (num <= 0)
		{
			this.m_chatData.m_IsNewArrival = false;
		}
		else
		{
			this.m_chatData.m_IsNewArrival = true;
		}
		base.gameObject.SetActive(false);
		this.m_state = ChatWindow.State.CLOSE;
		ChatWindow.m_isChatOpen = false;
		ChatWindow.m_clubUserId = -1;
	}

	private bool callbackMessageGetChatMember(Core.NetworkMessage message)
	{
		MessageGetChatMember messageGetChatMember = (MessageGetChatMember)message;
		bool flag = true;
		if (messageGetChatMember.IsSuccess)
		{
			this.m_unionMemberList = messageGetChatMember.mGuildMembers;
			if (GameStateManager.mUserData.mValue.guild_id > 0)
			{
				this.e_UnionField.SetMemberNum(this.m_unionMemberList.Count);
			}
			IEnumerator<Friend> enumerator = messageGetChatMember.mFriends.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Friend current = enumerator.Current;
					OtherUser other_user = current.other_user;
					this.m_friendList.Add(other_user);
					if (!OtherUserUtil.IsCreatedFriendChatRoom(other_user))
					{
						this.m_friendChatRoomIdCreateList.Add(other_user);
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			this.m_state = ChatWindow.State.CREATE_FRIEND_CHATROOMID_START;
		}
		else
		{
			flag = false;
		}
		return flag;
	}

	private bool callbackSaveFriendChat(Core.NetworkMessage message)
	{
		MessageSaveFriendChat messageSaveFriendChat = (MessageSaveFriendChat)message;
		bool flag = true;
		OtherUser otherUser = this.m_friendChatRoomIdCreateList[0];
		if (messageSaveFriendChat.IsSuccess)
		{
		}
		else
		{
			this.m_friendList.Remove(otherUser);
			flag = false;
		}
		this.m_friendChatRoomIdCreateList.Remove(otherUser);
		this.m_state = ChatWindow.State.CREATE_FRIEND_CHATROOMID_START;
		return flag;
	}

	private static bool callbackMessageGetGuild(Core.NetworkMessage message)
	{
		MessageGetGuild messageGetGuild = (MessageGetGuild)message;
		bool flag = true;
		if (messageGetGuild.IsSuccess)
		{
			flag = true;
		}
		else if (messageGetGuild.Status == StatusCode.GUILD_NOT_BELONG)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		if (flag)
		{
			if (!ChatWindow.IsInstance)
			{
				ChatWindow.CreateInstance();
			}
			if (ChatWindow.IsInstance)
			{
				ChatWindow.Instance.gameObject.SetActive(true);
				BackButtonManager.Instance.AddList(ChatWindow.Instance.gameObject.gameObject, false);
				ChatWindow.m_isChatOpen = true;
			}
		}
		ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
		ChatWindow.IsChatOpenRequest = false;
		return flag;
	}

	private void tutorialMessageFirstTime()
	{
		DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY81000"), delegate(Dialog dialog, int result)
		{
			SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("chat_guide_end");
		}, false);
	}

	private void replaceTexts()
	{
		this.e_TitleGuild.SetText(TextDataManager.Change("MSG_CHAT_T_UNIONFRAME"));
		this.e_TitleFriend.SetText(TextDataManager.Change("MSG_CHAT_T_FRIENDLIST"));
		this.e_NoGuild.SetText(TextDataManager.Change("MSG_CHAT_T_NOUNION"));
		this.e_NoFriend.SetText(TextDataManager.Change("MSG_CHAT_T_NOFRIEND"));
		this.e_InputFieldDesc.SetText(TextDataManager.Change("MSG_CHAT_B_MSGINPUT"));
		this.e_SendButton.SetText(TextDataManager.Change("MSG_CHAT_B_MSGSEND"));
		this.e_TitleText.SetText(TextDataManager.Change("MSG_CHAT_T_TITLE"));
		if (GameStateManager.mUserData.mValue.guild_id > 0)
		{
			this.e_NotOpen.SetText(TextDataManager.Change("MSG_CHAT_D_NOTOPEN02"));
		}
		else
		{
			this.e_NotOpen.SetText(TextDataManager.Change("MSG_CHAT_D_NOTOPEN"));
		}
	}

	public static void Open(int userId = -1)
	{
		if (ChatWindow.IsChatOpenRequest || !ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global))
		{
			return;
		}
		ChatWindow.m_clubUserId = userId;
		Sound.PlayDecideSE();
		ChatWindow.IsChatOpenRequest = true;
		new MessageGetGuild(new Core.NetworkMessage.MessageCallback(ChatWindow.callbackMessageGetGuild), null, null).Send();
	}

	public void OnButtonClickHelp()
	{
		int contentsCode = 160;
		if (this.e_HelpOpenButton != null)
		{
			this.e_HelpOpenButton.OnClick(contentsCode);
		}
	}

	public bool IsErrorCheck()
	{
		bool result = false;
		if (KonnectChat.HasInstance)
		{
			ResultReceiverBase sendText = KonnectChatInterface.ResultReceiver.SendText;
			if (sendText.IsNGWord())
			{
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CHAT_D_NGWORD_02"), BaseDialog.ButtonType.Ok, null, true, null, false);
				result = true;
			}
			else if (sendText.IsInvalidRoom())
			{
				ChatError.OpenErrorDialog(ChatError.Type.BLOCKEEIDS);
				result = true;
			}
			else if (sendText.IsMaintenance())
			{
				ChatError.OpenErrorDialog(ChatError.Type.SENDTEXT_MAINTENANCE);
				result = true;
			}
			else if (sendText.IsBlackList())
			{
				ChatError.OpenErrorDialog(ChatError.Type.SUSPENDBYADMIN);
				result = true;
			}
			else if (sendText.IsWhaterr())
			{
				ChatError.OpenErrorDialog(ChatError.Type.GETUSER_NOTFOUND);
				result = true;
			}
			else if (sendText.IsConnectFailed())
			{
				ChatError.OpenErrorDialog(ChatError.Type.SENDTEXT_TIMEOUT);
				result = true;
			}
			else if (!sendText.IsSucceeded())
			{
				ChatError.OpenErrorDialog(ChatError.Type.SENDTEXT_OTHER);
				result = true;
			}
		}
		return result;
	}

	public int LastChoiceFriend(List<OtherUser> list)
	{
		OtherUser otherUser = null;
		int result = -1;
		for (int i = 0; i < list.Count; i++)
		{
			otherUser = list[i];
			if (otherUser != null && otherUser.user_id == this.m_lastChatFriendUserId)
			{
				this.e_FriendField.PageJump(i);
				result = i % this.e_FriendField.GetFriendPerPage();
				this.SetSendLockButton(false);
				break;
			}
		}
		return result;
	}

	public bool LastChoiceUnionMember()
	{
		bool result = false;
		if (GameStateManager.mUserData.mValue.guild_id > 0 && this.m_unionMemberList != null)
		{
			for (int i = 0; i < this.m_unionMemberList.Count; i++)
			{
				if (this.m_unionMemberList[i].other_user.user_id == this.m_lastChatFriendUserId)
				{
					result = true;
					this.SetSendLockButton(false);
					break;
				}
			}
		}
		return result;
	}

	public void AutoChatRoomEnter()
	{
		if (this.m_lastChatFriendFlg)
		{
			OtherUser otherUser = null;
			int index = -1;
			index = this.LastChoiceFriend(this.m_friendList);
			if (index != -1)
			{
				otherUser = this.m_friendList[index];
			}
			if (otherUser != null && !ChatWindow.m_unionSelect)
			{
				this.e_LogField.Reset();
				this.m_chatData.GetCurrentRoom().ClearLog();
				this.e_FriendField.SetAura(index);
				this.e_UnionField.ResetAura();
				this.e_NotOpen.SetActive(false);
				this.m_friendEmblemId = otherUser.emblem_item_id;
				this.m_chatData.m_RoomId = otherUser.friend_chat_room_no;
				int num = 0;
				num = this.m_chatData.GetCurrentRoom().GetNewArrival();
				this.m_chatData.GetCurrentRoom().SetNewArrivalMemory(num);
				this.m_chatData.GetCurrentRoom().ResetNewArrival();
				KonnectChatInterface.GetLatestMsgs(this.m_chatData.m_RoomId);
				this.m_state = ChatWindow.State.GET_LATEST_MSGS_WAIT;
				this.e_ChatRoomName.SetActive(true);
				string text = TextDataManager.Change("MSG_CHAT_T_ROOMNAME");
				text = StringUtility.Format(text, new object[]
				{
					otherUser.club_name
				});
				this.e_ChatRoomName.SetText(text);
			}
			else if (this.LastChoiceUnionMember() || ChatWindow.m_unionSelect)
			{
				otherUser = null;
				this.e_FriendField.ResetAura(false);
				this.e_UnionField.ResetAura();
				this.e_UnionField.SetAura();
				this.e_NotOpen.SetActive(false);
				this.e_ChatRoomName.SetActive(true);
				string text = TextDataManager.Change("MSG_CHAT_T_ROOMNAME");
				text = StringUtility.Format(text, new object[]
				{
					GameStateManager.mUserData.mValue.guild_name
				});
				this.e_ChatRoomName.SetText(text);
				this.e_Member.SetActive(true);
				text = TextDataManager.Change("MSG_CHAT_T_MEMBER");
				this.e_Member.SetText(text);
				this.e_MemberNum.SetActive(true);
				this.m_chatData.m_RoomId = GameStateManager.mUserData.mValue.guild_chat_room_no;
				this.m_chatData.m_GroupRoomId = this.m_chatData.m_RoomId;
				KonnectChatInterface.GetLatestMsgs(this.m_chatData.m_RoomId);
				this.m_state = ChatWindow.State.GET_LATEST_MSGS_WAIT;
				this.m_lastChatFriendUserId = -1;
				this.SetSendLockButton(false);
			}
			else
			{
				otherUser = null;
				this.e_FriendField.ResetAura(false);
				this.e_UnionField.ResetAura();
				this.m_lastChatFriendUserId = -1;
			}
			this.m_lastChatFriendFlg = false;
		}
	}

	public void SetSendLockButton(bool flg)
	{
		if (this.e_SendButtonObject != null)
		{
			if (flg)
			{
				this.e_SendButtonObject.GetComponent<LockButton>().mLocked = true;
			}
			else
			{
				this.e_SendButtonObject.GetComponent<LockButton>().mLocked = false;
				this.e_SendButtonObject.GetComponent<Image>().color = Color.white;
				this.e_SendButton.e_Text.color = Color.white;
			}
		}
	}

	private void setKonnectRoomInfoAll()
	{
		string str = string.Empty;
		for (int i = 0; i < this.m_friendList.Count; i++)
		{
			str += this.m_friendList[i].friend_chat_room_no;
			if (i < this.m_friendList.Count - 1)
			{
				str += "/";
			}
		}
		if (GameStateManager.mUserData.mValue.guild_id > 0)
		{
			if (!string.IsNullOrEmpty(str))
			{
				str += "/";
			}
			str += GameStateManager.mUserData.mValue.guild_chat_room_no;
		}
		KonnectChatInterface.GetRoomsInfoAll(str);
		this.m_konnectState = ChatWindow.konnectState.KONNECT_WAIT;
	}

	private void setUpdateTime()
	{
		if (this.m_friendList == null)
		{
			return;
		}
		if (!KonnectChat.HasInstance)
		{
			return;
		}
		if (string.CompareOrdinal(this.m_updateTime, this.m_chatData.m_RoomsInfoAll) != 0)
		{
			this.m_konnectAsk = true;
		}
		if (this.m_konnectAsk && this.m_konnectState == ChatWindow.konnectState.END)
		{
			this.m_konnectAsk = false;
			this.m_konnectState = ChatWindow.konnectState.KONNECT;
		}
		if (this.m_konnectState == ChatWindow.konnectState.KONNECT)
		{
			this.setKonnectRoomInfoAll();
		}
		else if (this.m_konnectState == ChatWindow.konnectState.KONNECT_WAIT && KonnectChatInterface.ResultReceiver.GetRoomsInfoAll.IsReceived())
		{
			KonnectChatInterface.ResultReceiver.GetRoomsInfoAll.Reset();
			this.m_updateTime = this.m_chatData.m_RoomsInfoAll;
			long num = 0L;
			int num2 = 0;
			string[] array = this.m_chatData.m_RoomsInfoAll.Split(new char[]
			{
				'/'
			});
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string s = array2[i];
				if (num2 >= this.m_friendList.Count)
				{
					if (GameStateManager.mUserData.mValue.guild_id > 0)
					{
						num = long.Parse(s);
					}
					break;
				}
				this.m_friendList[num2].chat_konnect_unixtime = long.Parse(s);
				num2++;
			}
			this.e_FriendField.FriendListSort();
			if (GameStateManager.mUserData.mValue.guild_id > 0)
			{
				this.e_UnionField.SetLastUpateTime(num);
			}
			this.m_konnectState = ChatWindow.konnectState.END;
		}
	}
}
