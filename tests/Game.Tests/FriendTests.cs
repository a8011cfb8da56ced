using System.Collections;
using System.Collections.Generic;
using FriendList;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class FriendTests
{
	// Users of the server's seed: Rival FC is the player's friend; North FC and Harbour FC are not.
	const long NORTH_ID = 4, HARBOUR_ID = 3;

	// The friend screen (COMMUNITY › FRIENDSHIP) and the club names of its rows, once it lists count.
	static CanvasFriend OpenFriends(GameHost host, int count)
	{
		host.Enter(SceneChanger.SceneName.FRIEND);
		CanvasFriend canvas = Object.FindObjectOfType<FriendScene>().e_CanvasFriend;
		Assert.True(host.RunUntil(() => canvas.e_Content.childCount == count));
		host.Frames(2);
		return canvas;
	}

	static List<string> Rows(CanvasFriend canvas)
	{
		List<string> names = new List<string>();
		foreach (Transform row in canvas.e_Content)
		{
			names.Add(row.GetComponent<FriendImageWindow>().e_TextClubName.text);
		}
		return names;
	}

	// A seed for LogIn: North FC and Harbour FC have asked the player to be friends.
	static void TwoRequests(LocalServer.PlayerState state)
	{
		foreach (long id in new[] { NORTH_ID, HARBOUR_ID })
		{
			Dictionary<string, object> user = new Dictionary<string, object>((IDictionary<string, object>)LocalServer.PlayerState.Find(state.List("other_users"), "user_id", id));
			user["friendship"] = 2L;
			state.List("invited").Add(new Dictionary<string, object> { { "other_user", user }, { "propose_time", "2024-01-02 10:00:00" } });
		}
	}

	// Presses a row's button (Yes or No) and answers the process's question and its result.
	static void Answer(GameHost host, string row, string question, string result, string club)
	{
		Assert.True(Program.Command("send " + row));
		host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change(question), club)), BaseDialog.Result.Yes);
		host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change(result), club)), BaseDialog.Result.Ok);
	}

	// Friends: the friend's row tells when he last played (the texts' date and time formats); the
	// search of an invitation id no user has tells that nothing was found; the search finds the user
	// of the invitation id typed, whose row asks for friendship;
	// the request then stands in the list (its row withdraws it), and withdrawn it leaves the list.
	[Fact]
	public void AUserFoundByInvitationIdIsAskedAndTheRequestWithdrawn()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			CanvasFriend canvas = OpenFriends(host, 1);
			Assert.Equal(LocalTimeZone.ConvertToLocalTime(new System.DateTime(2024, 1, 2, 10, 0, 0)).ToString("dd/MM/yyyy hh:mm:ss tt"), canvas.e_Content.GetChild(0).GetComponent<FriendImageWindow>().e_TextLastTimeValue.text);

			TitleSteps.Type("e_InputSearch", "999999999");
			TitleSteps.Send("e_CanvasFriend", "OnClickSearch");
			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 0 && canvas.e_TextEmpty.gameObject.activeInHierarchy
				&& canvas.e_TextEmpty.text == TextDataManager.Change("MSG_COMMON_T_NOSEARCH")), "the empty search tells nothing");

			TitleSteps.Type("e_InputSearch", "100000004");
			TitleSteps.Send("e_CanvasFriend", "OnClickSearch");
			Assert.True(host.RunUntil(() => Rows(canvas).Contains("North FC") && canvas.e_Content.childCount == 1));
			Answer(host, "e_FriendPanelPrefab(Clone) OnClickYes", "MSG_COMMON_D_FRIENDREQUEST01", "MSG_COMMON_D_FRIENDREQUEST02", "North FC");

			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 2));
			Assert.Equal(new[] { "North FC", "Rival FC" }, Rows(canvas));
			Assert.Equal(NORTH_ID, ((IDictionary)((IDictionary)host.Server.State.List("inviting")[0])["other_user"])["user_id"]);

			Answer(host, "e_FriendPanelPrefab(Clone) OnClickNo", "MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYCANCEL", "MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYCANCELCOMPLETION", "North FC");
			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 1));
			Assert.Empty(host.Server.State.List("inviting"));
		}
	}

	// Requests received: one accepted (the user joins the friends), one declined (it leaves the
	// list); a friend released from the profile of the friend's row (his club's level shown) leaves
	// the friends.
	[Fact]
	public void RequestsAreAcceptedAndDeclinedAndAFriendReleased()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(TwoRequests);
			CanvasFriend canvas = OpenFriends(host, 3);
			Assert.Equal(new[] { "North FC", "Harbour FC", "Rival FC" }, Rows(canvas));

			Answer(host, "e_FriendPanelPrefab(Clone) OnClickYes", "MSG_FRIENDSHIP_D_FRIENDSHIPAPPROVAL", "MSG_FRIENDSHIP_D_FRIENDSHIPSUCCESS", "North FC");
			Assert.True(host.RunUntil(() => Rows(canvas)[0] == "Harbour FC"));
			Assert.Equal(new[] { "Harbour FC", "Rival FC", "North FC" }, Rows(canvas));

			Answer(host, "e_FriendPanelPrefab(Clone) OnClickNo", "MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYREFUSE", "MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYREFUSECOMPLETION", "Harbour FC");
			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 2));

			TitleSteps.Send("e_FriendPanelPrefab(Clone)", "OnClickProfile");
			Assert.True(host.RunUntil(() => GameObject.Find("ClubInformation(Clone)") != null));
			Assert.Equal("Lv 30 (exp 0/3000)", ClubInformation.Instance.e_BasicInfoPanel.e_TextLevelValue.text);
			Answer(host, "ClubInformation(Clone) OnButtonClickFriendRelease", "MSG_FRIENDSHIP_D_FRIENDSHIPREMOVE", "MSG_FRIENDSHIP_D_FRIENDSHIPREMOVECOMPLETION", "Rival FC");
			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 1));
			Assert.Equal(new[] { "North FC" }, Rows(canvas));
			Assert.Empty(host.Server.State.List("invited"));
		}
	}

	// A request withdrawn by its sender while the player's list still shows it: the acceptance is
	// INCONSISTENT and the process tells so; the list then no longer shows the request.
	[Fact]
	public void AcceptingAWithdrawnRequestIsToldAndTheListUpdated()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(TwoRequests);
			CanvasFriend canvas = OpenFriends(host, 3);
			host.Server.State.List("invited").RemoveAt(0);

			Answer(host, "e_FriendPanelPrefab(Clone) OnClickYes", "MSG_FRIENDSHIP_D_FRIENDSHIPAPPROVAL", "MSG_COMMON_D_FRIENDREQUEST18", "North FC");

			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 2));
			Assert.Equal(new[] { "Harbour FC", "Rival FC" }, Rows(canvas));
		}
	}

	// Back at TOP from the present box (opened from TOP), COMMUNITY's Friends panel opens the friend
	// screen: TOP's footer has no sub-menu that the way back opens again and waits for.
	[Fact]
	public void FriendsOpenFromTheFooterAfterThePresentBox()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			host.Enter(SceneChanger.SceneName.TOP);
			host.Settle();
			TitleSteps.Send("TOP", "OnButtonClickBox");
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.USER_BOX));
			host.Settle();
			TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickReturn");
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			host.Settle();

			TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickFooterMenu", (int)MenuCommon.FOOTER_MENUS.COMMUNITY);
			TitleSteps.Send("e_FooterSubMenu[" + (int)MenuCommon.FOOTER_MENUS.COMMUNITY + "]/animCtrl", "OnAnimationFinish");
			// The first tap brings the panel to the middle, the next one opens it.
			int frame = 0;
			Assert.True(host.RunUntil(() =>
			{
				if (++frame % 30 == 0 && SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP && !SceneChanger.Instance.IsSceneChanging)
				{
					TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickCommunity", (int)MenuCommon.SUBMENU_COMMUNITY_PANELS.FRIENDSHIP);
				}
				return SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FRIEND;
			}, 20), "no friend screen");
		}
	}

	// The header's chat button on the friend screen, as a player who has seen every guide taps it.
	public static void OpenChat(GameHost host, System.Action<LocalServer.PlayerState> seed = null)
	{
		host.LogIn(seed ?? GameHost.SeenEveryGuide);
		host.Enter(SceneChanger.SceneName.FRIEND);
		// The friend list's request is answered first (the network manager takes one request at a time).
		host.Settle();
		TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickChat");
	}

	// Chat: sending with nothing typed, the chat warns and nothing reaches the friend's room.
	[Fact]
	public void AnEmptyChatLineIsNotSent()
	{
		using (GameHost host = new GameHost())
		{
			OpenChat(host);
			Assert.True(host.RunUntil(() => ChatWindow.IsChatOpen() && ChatWindow.Instance.e_FriendField.GetFriend(0) != null));
			TitleSteps.Frames(host, 2);
			TitleSteps.Send("/Chat", "OnSelectChatFriend", 0);
			TitleSteps.Frames(host, 5);
			int lines = ChatData.Instance.GetRoom("room-2").GetLog().Count;

			TitleSteps.Send("/Chat", "OnSendText");

			host.WaitDialog(TextDataManager.Change("MSG_CHAT_D_NGWORD_02"));
			Assert.Equal(lines, ChatData.Instance.GetRoom("room-2").GetLog().Count);
		}
	}

	// Chat: a friend without a chat room gets one as the chat opens; the server keeps it on the
	// friendship, and the friend stays in the chat's list.
	[Fact]
	public void AFriendsNewChatRoomIsKeptOnTheFriendship()
	{
		using (GameHost host = new GameHost())
		{
			OpenChat(host, state =>
			{
				GameHost.SeenEveryGuide(state);
				((IDictionary)((IDictionary)state.List("friends")[0])["other_user"])["friend_chat_room_no"] = null;
			});
			IDictionary rival = (IDictionary)((IDictionary)host.Server.State.List("friends")[0])["other_user"];

			Assert.True(host.RunUntil(() => rival["friend_chat_room_no"] != null && TitleSteps.TextOf("/Chat/e_FriendField/e_Slot[0]/e_NameText") == "Rival FC"));
		}
	}

	// Chat: the window shows its title and the friend's club in its first slot; a tap on the slot opens
	// his room, whose name the window shows.
	[Fact]
	public void ATapOnAChatFriendSlotOpensHisRoom()
	{
		using (GameHost host = new GameHost())
		{
			OpenChat(host);
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("/Chat/e_FriendField/e_Slot[0]/e_NameText") == "Rival FC"));
			Assert.Equal(TextDataManager.Change("MSG_CHAT_T_TITLE"), TitleSteps.TextOf("/Chat/e_TitleText/e_Obj/e_Text"));
			TitleSteps.Frames(host, 2);

			TitleSteps.Click("/Chat/e_FriendField/e_Slot[0]");

			Assert.Equal("room-2", ChatData.Instance.m_RoomId);
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_CHAT_T_ROOMNAME"), new object[] { "Rival FC" }), TitleSteps.TextOf("/Chat/e_ChatRoomName/e_Obj/e_Text"));
		}
	}

	static List<OtherUser> Users()
	{
		return new List<OtherUser> {
			new OtherUser { user_id = 3, level = 20, nationality_id = 2, played_at = "2024-01-03 10:00:00" },
			new OtherUser { user_id = 1, level = 30, nationality_id = 1, played_at = "2024-01-01 10:00:00" },
			new OtherUser { user_id = 2, level = 20, nationality_id = 1, played_at = "2024-01-03 10:00:00" },
			new OtherUser { user_id = 4, level = 10, nationality_id = 2, played_at = "2024-01-02 10:00:00" },
		};
	}

	// The friend list's orders: by club level, nationality or last play, up or down; equal keys
	// keep ascending user id in both directions; no order leaves the list as it is.
	[Theory]
	[InlineData(SortSetting.Type.CLUB_LEVEL, SortSetting.Rule.UP, new[] { 4, 2, 3, 1 })]
	[InlineData(SortSetting.Type.CLUB_LEVEL, SortSetting.Rule.DOWN, new[] { 1, 2, 3, 4 })]
	[InlineData(SortSetting.Type.NATIONALITY_ID, SortSetting.Rule.UP, new[] { 1, 2, 3, 4 })]
	[InlineData(SortSetting.Type.NATIONALITY_ID, SortSetting.Rule.DOWN, new[] { 3, 4, 1, 2 })]
	[InlineData(SortSetting.Type.LAST_PLAY_TIME, SortSetting.Rule.DOWN, new[] { 2, 3, 4, 1 })]
	[InlineData(SortSetting.Type.LAST_PLAY_TIME, SortSetting.Rule.UP, new[] { 1, 4, 2, 3 })]
	[InlineData(SortSetting.Type.NONE, SortSetting.Rule.UP, new[] { 3, 1, 2, 4 })]
	public void FriendListSortsByTheChosenKeyThenByUserId(SortSetting.Type type, SortSetting.Rule rule, int[] expected)
	{
		List<OtherUser> users = Users();
		OtherUserUtil.SortList(users, new SortSetting { m_Type = type, m_Rule = rule });
		Assert.Equal(expected, users.ConvertAll(u => u.user_id));
	}

	// The nationality filter keeps the users of one nationality; no filter keeps everyone.
	[Fact]
	public void FriendListFilterKeepsOneNationality()
	{
		List<OtherUser> users = Users();
		OtherUserUtil.FilterList(users, new FilterSetting { m_Type = FilterSetting.Type.NATIONALITY_ID, m_Value = 2 });
		Assert.Equal(new[] { 3, 4 }, users.ConvertAll(u => u.user_id));

		users = Users();
		OtherUserUtil.FilterList(users, new FilterSetting());
		Assert.Equal(4, users.Count);
	}
}
