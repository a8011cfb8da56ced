using System.Collections;
using System.Collections.Generic;
using FriendList;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class FriendTests
{
	// A user of the server's seed who is not a friend of the player (North FC); the seed's one
	// friend is Rival FC, with a chat room.
	const int OTHER_ID = 4;

	// Friends: the friend screen lists the friendships the server holds; a friend request from it
	// reaches the server and the list shows the new request before the friends.
	[Fact]
	public void FriendScreenListsTheFriendsAndAFriendRequestJoinsTheList()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FRIEND);
			CanvasFriend canvas = Object.FindObjectOfType<FriendScene>().e_CanvasFriend;
			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 1));

			canvas.ApplicationFriendship(new OtherUser { user_id = OTHER_ID, club_name = "North FC" });

			// The request's reply carries no list: the screen asks for the friendships again.
			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 2));
			IDictionary sent = (IDictionary)host.Server.State.List("inviting")[0];
			Assert.Equal(OTHER_ID, (int)(long)((IDictionary)sent["other_user"])["user_id"]);
		}
	}

	// A friend request to a user the server does not know: the server answers USER_NOT_FOUND, the
	// friend screen's callback does not take it, and the network manager shows its error dialog.
	[Fact]
	public void FriendRequestToAnUnknownUserEndsInTheErrorDialog()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FRIEND);
			CanvasFriend canvas = Object.FindObjectOfType<FriendScene>().e_CanvasFriend;
			Assert.True(host.RunUntil(() => canvas.e_Content.childCount == 1));

			canvas.ApplicationFriendship(new OtherUser { user_id = 99, club_name = "Nobody FC" });

			host.WaitDialog(StringUtility.Format(TextDataManager.Change(A.c.aaq(2019)), 1));
			Assert.Empty(host.Server.State.List("inviting"));
			Assert.Equal(1, canvas.e_Content.childCount);
		}
	}

	// Chat: the chat window lists the friends; the chat service stand-in answers every request
	// with a failed connection, and a message sent to a friend ends in the chat's error dialog
	// with the connection-failed code.
	[Fact]
	public void ChatWindowListsTheFriendsAndAFailedSendShowsTheChatError()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FRIEND);

			ChatWindow.Open();
			Assert.True(host.RunUntil(() => ChatWindow.IsChatOpen()));
			ChatWindow chat = ChatWindow.Instance;
			Assert.True(host.RunUntil(() => chat.e_FriendField.GetFriend(0) != null));
			Assert.Equal("Rival FC", chat.e_FriendField.GetFriend(0).club_name);
			Assert.Null(chat.e_FriendField.GetFriend(1));

			host.Frames(2);
			chat.OnSelectChatFriend(0);
			host.Frames(5);
			chat.e_InputField.e_Text.text = "Hello";
			chat.OnSendText();

			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_CHAT_D_FAILED"), "CE000005"));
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
