// The user's hand as the start's commands give it (Program.Command): dragging a player, pressing a
// list's row, typing a line.
using FormationMenu;
using UnityEngine;
using Xunit;

public class InputTests
{
	// Team edit by hand: a starter dragged onto a substitute's bench panel swaps their places in the
	// deck being edited.
	[Fact]
	public void DraggingAStarterOntoTheBenchSwapsThem()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FORMATION);
			FormationEditMenu edit = UnityEngine.Object.FindObjectOfType<FormationEditMenu>();
			PlayerPanel field = edit.eFieldList.GetComponent<FieldPlayerManager>().ePlayer[3].GetComponent<PlayerPanel>();
			PlayerPanel bench = edit.eBenchList.GetComponent<BenchManager>().ePlayer[1].GetComponent<PlayerPanel>();
			Assert.True(host.RunUntil(() => field.mPlayer != null && bench.mPlayer != null));
			host.Settle();
			long starter = field.mPlayer.mNumberInTheClub, substitute = bench.mPlayer.mNumberInTheClub;

			Assert.True(Program.Command("drag eFieldList/ePlayer[3] eBenchList/ePlayer[1]"));

			Assert.Equal(substitute, TeamManager.mInstance.mNowShowing.mFieldPlayers[3].GetComponent<Player>().mNumberInTheClub);
			Assert.Equal(starter, TeamManager.mInstance.mNowShowing.mSubPlayers[1].GetComponent<Player>().mNumberInTheClub);
		}
	}

	// A list's second row: the shop's item tab, opened from the header's coin at TOP, lists the shop's
	// items; the second row pressed shows the second item (shop_items 2).
	[Fact]
	public void TheSecondRowOfTheShopShowsTheSecondItem()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			host.Enter(SceneChanger.SceneName.TOP);
			host.Settle();
			Assert.True(Program.Command("send MenuCommon(Clone) OnButtonClickBfbCoin"));
			Assert.True(host.RunUntil(() => GameObject.Find("DialogShopList(Clone)/eToggle[1]") != null));
			Program.Command("send DialogShopList(Clone)/eToggle[1] set_isOn true");
			Program.Command("send DialogShopList(Clone) OnButtonClickToggleItem");
			Assert.True(host.RunUntil(() => Program.Find("Content/eItemPrefab(Clone)@2") != null));
			TitleSteps.Frames(host);

			Assert.True(Program.Command("send Content/eItemPrefab(Clone)@2 OnButtonClick"));

			Assert.Equal(2, host.Dialog<ItemDialog>().eButtonItem.GetShopItemId());
		}
	}

	// Chat: a line typed into the chat's input field is the line the chat sends to the friend's room;
	// the room's log, shown in the chat, ends with it.
	[Fact]
	public void ATypedChatLineIsSent()
	{
		using (GameHost host = new GameHost())
		{
			FriendTests.OpenChat(host);
			Assert.True(host.RunUntil(() => ChatWindow.IsChatOpen() && ChatWindow.Instance.e_FriendField.GetFriend(0) != null));
			TitleSteps.Frames(host, 2);
			Program.Command("send /Chat OnSelectChatFriend 0");
			TitleSteps.Frames(host, 5);

			Program.Command("type /Chat/e_InputField/e_InputField Hello rival");
			Program.Command("send /Chat OnSendText");

			Assert.Equal("Hello rival", ChatData.Instance.m_SendText);
			Transform log = ChatWindow.Instance.e_LogField.e_ScrollRect.content;
			Assert.True(host.RunUntil(() => log.childCount == ChatData.Instance.GetRoom("room-2").GetLog().Count && log.childCount > 0
				&& log.GetChild(log.childCount - 1).GetComponent<UnityEngine.UI.Text>().text == "Hello rival", 10));
			Assert.Null(GameHost.DialogMessage());
		}
	}
}
