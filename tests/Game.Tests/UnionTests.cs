using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Network;
using UnionClient;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class UnionTests
{
	// The union of the server's seed: Harbour Union (10), led by Harbour FC.
	const int UNION_ID = 10;

	// The player as a member of the seed's union, signed in.
	static void LogInAsMember(GameHost host)
	{
		host.Server.State.User["guild_id"] = (long)UNION_ID;
		host.Server.State.User["guild_name"] = "Harbour Union";
		host.LogIn();
	}

	static UnionScene EnterUnion(GameHost host, UnionScene.State screen)
	{
		host.Enter(SceneChanger.SceneName.UNION);
		UnionScene scene = Object.FindObjectOfType<UnionScene>();
		Assert.Equal(screen, scene.GetNowState());
		return scene;
	}

	/// <summary>A player in no union with Harbour Union's offer, at the free top's offer form (its guide read).</summary>
	static UnionScene AtTheOfferForm(GameHost host)
	{
		host.LogIn();
		host.Server.State.List("guild_statuses").Add(new Dictionary<string, object> { { "guild", host.Server.State.List("guilds")[1] }, { "comment", "Join us" }, { "propose_time", "2024-01-05 10:00:00" } });
		UnionScene scene = EnterUnion(host, UnionScene.State.FREE_TOP);
		host.ReadSecretary();
		EngineHost.Tap(scene.e_UnionFreeTop.e_PanelList[(int)UnionFreeTop.PanelType.OFFER].gameObject);
		return scene;
	}

	// Union lobby: a member enters the union scene; it fetches the player's union and the lobby
	// shows its name and its number of members. Its trophy button opens the trophy room with the
	// union's achievements.
	[Fact]
	public void LobbyShowsThePlayersUnion()
	{
		using (GameHost host = new GameHost())
		{
			LogInAsMember(host);
			UnionScene scene = EnterUnion(host, UnionScene.State.LOBBY);
			host.Frames(2);

			Assert.Equal("Harbour Union", scene.e_UnionLobby.e_CampaignTitleUnionName.text);
			Assert.Equal("2", scene.e_UnionLobby.e_MemberNowText.text);
			Assert.Equal(UNION_ID, UnionMessenger.Instance.mGuild.guild_id);

			scene.e_UnionLobby.ClickButtonTorphy();
			Assert.Equal(UnionScene.State.TROPHY_ROOM, scene.GetNowState());
			Assert.True(host.RunUntil(() => !UnionMessenger.Instance.IsConnect()));
			Assert.Equal(new[] { 1, 2 }, UnionMessenger.Instance.mGuildGetAchievements.ConvertAll(a => a.guild_achievement_id));
			Assert.Equal(3, UnionMessenger.Instance.mGuildAchievementStatuses[0].value);
		}
	}

	// Union members: from the lobby, the member screen asks for the members and counts them
	// against the union's limit, also when the leader has long been away (the list then offers
	// the leader's dismissal). Back in the lobby, its search lists the unions and a union's button
	// opens that union's members; back again, the lobby's member button opens the own list again.
	[Fact]
	public void MemberScreenListsTheMembers()
	{
		using (GameHost host = new GameHost())
		{
			LogInAsMember(host);
			UnionScene scene = EnterUnion(host, UnionScene.State.LOBBY);
			host.Frames(2);
			TitleSteps.Send("e_UnionLobby", "ClickButtonMember");

			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.MEMBER));
			Assert.Equal(new[] { "Home FC", "Harbour FC" }, UnionMessenger.Instance.mGuildMembers.ConvertAll(m => m.other_user.club_name));
			host.Frames(3);
			Assert.Equal("2/30", scene.e_UnionMember.e_MemberNumText.text);
			Assert.Equal(2, scene.e_UnionMember.e_GridLayout.transform.childCount);

			scene.OnButtonClickReturn();
			TitleSteps.Send("e_UnionLobby", "ClickButtonSearch");
			Assert.True(host.RunUntil(() => scene.e_UnionSearch.e_ListParent.GetComponentsInChildren<UnionSearchPanel>().Length == 1));
			TitleSteps.Send("e_UnionSearch/e_ListParent/e_SearchPanelPrefab(Clone)", "OnClickButton");
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.MEMBER));
			host.Frames(3);
			Assert.Equal(new[] { "Union Chief" }, scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>().Select(p => p.e_ClubNameText.text));

			scene.OnButtonClickReturn();
			TitleSteps.Send("e_UnionLobby", "ClickButtonMember");
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.MEMBER));
			host.Frames(3);
			Assert.Equal(new[] { "Home FC", "Harbour FC" }, scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>().Select(p => p.e_ClubNameText.text));
		}
	}

	// Joining a union: a player in none opens the free top's search, which lists the unions; a
	// union's panel, confirmed, asks to join it (the server holds the request) and then offers to
	// withdraw it, which, confirmed, takes the request back; the union can then be asked again.
	[Fact]
	public void PlayerWithoutAUnionAsksToJoinOne()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			UnionScene scene = EnterUnion(host, UnionScene.State.FREE_TOP);
			host.ReadSecretary();
			EngineHost.Tap(scene.e_UnionFreeTop.e_PanelList[(int)UnionFreeTop.PanelType.SEARCH].gameObject);
			Assert.Equal(UnionScene.State.FREE_SEARCH, scene.GetNowState());
			UnionSearchPanel[] panels = null;
			Assert.True(host.RunUntil(() => (panels = scene.e_UnionSearch.e_ListParent.GetComponentsInChildren<UnionSearchPanel>()).Length == 2));
			Assert.Equal(new[] { 7, UNION_ID }, UnionMessenger.Instance.mGuildJoinCandidates.ConvertAll(g => g.guild_id));
			// Union 7's row counts its one member, its master.
			Assert.Equal(string.Format(TextDataManager.Change("MSG_COMMON_B_GUILDMEMBERS_NUM"), 1, GameConstantDataManager.Get("MAX_GUILD_USER").intValue), panels[0].e_TextMemberNum.text);

			panels[1].OnClickButton();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN1"), "Harbour Union")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN2"), "Harbour Union")), BaseDialog.Result.Ok);
			IDictionary request = (IDictionary)Assert.Single(host.Server.State.List("guild_join_proposals"));
			Assert.Equal((long)UNION_ID, ((IDictionary)request["guild"])["guild_id"]);
			panels = scene.e_UnionSearch.e_ListParent.GetComponentsInChildren<UnionSearchPanel>();
			Assert.Equal(TextDataManager.Change("MSG_GUILD_B_REQUESTCANCEL"), panels[1].e_BtnText.text);

			panels[1].OnClickButton();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN3"), "Harbour Union")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN4"), "Harbour Union")), BaseDialog.Result.Ok);
			Assert.Empty(host.Server.State.List("guild_join_proposals"));

			panels = scene.e_UnionSearch.e_ListParent.GetComponentsInChildren<UnionSearchPanel>();
			panels[1].OnClickButton();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN1"), "Harbour Union")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN2"), "Harbour Union")), BaseDialog.Result.Ok);
			Assert.Single(host.Server.State.List("guild_join_proposals"));
		}
	}

	// The wish to be scouted: a player in none opens the free top's offer form; posted, the server
	// holds the wish and the screen goes on to the list of offers, which shows a union's offer; its
	// decline, confirmed, drops the offer.
	[Fact]
	public void PlayerWithoutAUnionPostsTheWishToBeScouted()
	{
		using (GameHost host = new GameHost())
		{
			UnionScene scene = AtTheOfferForm(host);
			Assert.Equal(UnionScene.State.FREE_OFFER, scene.GetNowState());
			scene.e_UnionFreeOfferSet.OnClickSet();
			host.Press(host.WaitDialog(TextDataManager.Change(TextDataManager.MSG_GUILD_D_GUILDSCOUT2)), BaseDialog.Result.Ok);
			Assert.Equal(UnionScene.State.FREE_OFFER_LIST, scene.GetNowState());
			GuildScoutUser posted = UnionMessenger.Instance.mGuildScoutUser;
			Assert.Equal(host.Server.State.User["user_id"], (long)posted.other_user.user_id);
			Assert.Equal(((IDictionary)host.Server.State["guild_scout_user"])["message"], posted.message);

			UnionFreeOfferPanel[] offers = null;
			Assert.True(host.RunUntil(() => (offers = scene.e_UnionFreeOfferList.e_ListParent.GetComponentsInChildren<UnionFreeOfferPanel>()).Length == 1));
			Assert.Equal("Harbour Union", offers[0].e_TextGuildName.text);
			EngineHost.Tap(offers[0].e_BtnCancel.gameObject);
			host.Press(host.WaitDialog(TextDataManager.Change(TextDataManager.MSG_GUILD_D_DFFERCANCEL)), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => scene.e_UnionFreeOfferList.e_ListParent.childCount == 0));
			Assert.Empty(host.Server.State.List("guild_statuses"));
		}
	}

	// A request to join is no union's offer: a player in none, in the union from TOP's COMMUNITY, asks
	// Harbour Union to join from the search; back at the free top, the wish to be scouted posted, the
	// list of offers is empty, and the search opened again still shows the request. The phone's back key
	// does what the header's back does: the free top, then TOP.
	[Fact]
	public void AJoinRequestIsNoOfferAndTheBackKeyLeadsToTop()
	{
		using (GameHost host = new GameHost())
		{
			HomeTests.ToTop(host);
			HomeTests.OpenSubMenu(host, MenuCommon.FOOTER_MENUS.COMMUNITY);
			TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickCommunity", (int)MenuCommon.SUBMENU_COMMUNITY_PANELS.UNION);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.UNION));
			UnionScene scene = Object.FindObjectOfType<UnionScene>();
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.FREE_TOP));
			host.ReadSecretary();
			EngineHost.Tap(scene.e_UnionFreeTop.e_PanelList[(int)UnionFreeTop.PanelType.SEARCH].gameObject);
			UnionSearchPanel[] panels = null;
			Assert.True(host.RunUntil(() => (panels = scene.e_UnionSearch.e_ListParent.GetComponentsInChildren<UnionSearchPanel>()).Length == 2));
			panels[1].OnClickButton();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN1"), "Harbour Union")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDJOIN2"), "Harbour Union")), BaseDialog.Result.Ok);

			scene.OnButtonClickReturn();
			host.Frames(3);
			EngineHost.Tap(scene.e_UnionFreeTop.e_PanelList[(int)UnionFreeTop.PanelType.OFFER].gameObject);
			Assert.Equal(UnionScene.State.FREE_OFFER, scene.GetNowState());
			scene.e_UnionFreeOfferSet.OnClickSet();
			host.Press(host.WaitDialog(TextDataManager.Change(TextDataManager.MSG_GUILD_D_GUILDSCOUT2)), BaseDialog.Result.Ok);
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.FREE_OFFER_LIST && !UnionMessenger.Instance.IsConnect()));
			host.Frames(3);
			Assert.Empty(scene.e_UnionFreeOfferList.e_ListParent.GetComponentsInChildren<UnionFreeOfferPanel>());
			Assert.True(scene.e_UnionFreeOfferList.e_EmptyText.gameObject.activeSelf);

			Assert.True(Program.Command("back"));
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.FREE_TOP, 10));
			host.Frames(3);
			EngineHost.Tap(scene.e_UnionFreeTop.e_PanelList[(int)UnionFreeTop.PanelType.SEARCH].gameObject);
			host.Frames(1);
			Assert.True(host.RunUntil(() => (panels = scene.e_UnionSearch.e_ListParent.GetComponentsInChildren<UnionSearchPanel>()).Length == 2));
			Assert.Equal(TextDataManager.Change(TextDataManager.MSG_GUILD_B_REQUESTCANCEL), panels[1].e_BtnText.text);
			host.Frames(3);
			Assert.True(Program.Command("back"));
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.FREE_TOP, 10));
			host.Frames(3);
			Assert.True(Program.Command("back"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP, 10));
		}
	}

	// Accepting a union's offer: in the list of offers, the offer's accept opens the union window,
	// whose accept joins the union; back from the list, the lobby shows the union joined.
	[Fact]
	public void LobbyShowsTheUnionOfAnAcceptedOffer()
	{
		using (GameHost host = new GameHost())
		{
			UnionScene scene = AtTheOfferForm(host);
			scene.e_UnionFreeOfferSet.OnClickSet();
			host.Press(host.WaitDialog(TextDataManager.Change(TextDataManager.MSG_GUILD_D_GUILDSCOUT2)), BaseDialog.Result.Ok);
			UnionFreeOfferPanel[] offers = null;
			Assert.True(host.RunUntil(() => (offers = scene.e_UnionFreeOfferList.e_ListParent.GetComponentsInChildren<UnionFreeOfferPanel>()).Length == 1));
			EngineHost.Tap(offers[0].e_BtnOk.gameObject);
			host.Dialog<UnionInfoWindow>().OnButtonClickAccept();
			Assert.True(host.RunUntil(() => scene.e_UnionFreeOfferList.e_EmptyText.gameObject.activeSelf));

			scene.OnButtonClickReturn();
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.LOBBY));
			host.Frames(2);
			Assert.Equal("Harbour Union", scene.e_UnionLobby.e_CampaignTitleUnionName.text);
			Assert.Equal("2", scene.e_UnionLobby.e_MemberNowText.text);
		}
	}

	// Union box: from the lobby a member opens the union box, which lists what was put in; the
	// footballer in it, taken out (confirmed), joins the club. The send button offers the player's
	// items that the box takes; the first, confirmed, goes in and the box lists it. Taking out an
	// entry another member took meanwhile is refused by the server: an error dialog.
	[Fact]
	public void MemberTakesFromAndPutsIntoTheUnionBox()
	{
		using (GameHost host = new GameHost())
		{
			LogInAsMember(host);
			UnionScene scene = EnterUnion(host, UnionScene.State.LOBBY);
			host.ReadSecretary();
			scene.ClickUnionBox();
			UnionBoxPanel[] panels = null;
			Assert.True(host.RunUntil(() => (panels = scene.e_UnionBox.e_ListParent.GetComponentsInChildren<UnionBoxPanel>()).Length == 1));
			Assert.Equal("Harbour FC", panels[0].e_TextSendClubName.text);

			panels[0].OnClickReceive();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBOXRECEIVE1"), "Player Hunter")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBOXRECEIVE2"), "Player Hunter")), BaseDialog.Result.Ok);
			Assert.Contains(GameStateManager.mOwnedFootballerData.mValue.Values, f => f.footballer_id == 19);
			Assert.Empty(host.Server.State.List("guild_box_items"));

			host.Settle();
			scene.e_UnionBox.OnClickSend();
			SelectWindowDialog items = host.Dialog<SelectWindowDialog>();
			EngineHost.Tap(items.e_Content.GetComponentsInChildren<UnityEngine.UI.Text>().First(text => text.text == "Coach").GetComponentInParent<UnityEngine.UI.Toggle>().gameObject);
			items.OnButtonClickOk();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBOXSEND1"), "Coach")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBOXSEND2"), "Coach")), BaseDialog.Result.Ok);
			Assert.True(host.RunUntil(() => (panels = scene.e_UnionBox.e_ListParent.GetComponentsInChildren<UnionBoxPanel>()).Length == 1));
			Assert.Equal(new[] { "Coach", "Home FC" }, new[] { panels[0].e_TextName.text, panels[0].e_TextSendClubName.text });
			Assert.Equal(2L, LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", 301)["cnt"]);

			host.Server.State.List("guild_box_items").Clear();
			panels[0].OnClickReceive();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBOXRECEIVE1"), "Coach")), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null, 10));
			Assert.Equal(StatusCode.ALREADY_RECEIVED, UnionMessenger.Instance.mStatusCode);
		}
	}

	// Founding a union: a player in none opens the free top's make screen; its make button refuses
	// an empty name (the server is not asked); with a name, confirmed, the union is founded, led by
	// the player, and the scene opens its lobby.
	[Fact]
	public void PlayerFoundsAUnionFromTheFreeTop()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			UnionScene scene = EnterUnion(host, UnionScene.State.FREE_TOP);
			host.ReadSecretary();
			EngineHost.Tap(scene.e_UnionFreeTop.e_PanelList[(int)UnionFreeTop.PanelType.MAKE].gameObject);
			Assert.Equal(UnionScene.State.FREE_MAKE, scene.GetNowState());
			int unions = host.Server.State.List("guilds").Count;
			UnionFreeMake form = scene.e_UnionFreeMake;
			form.OnClickMake();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_COMMON_D_NGWORD_02")), BaseDialog.Result.Ok);
			Assert.Equal(unions, host.Server.State.List("guilds").Count);

			form.e_InputName.text = "First Union";
			form.OnInputNameEndEdit();
			form.OnClickMake();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBUILD1"), "First Union")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBUILD2"), "First Union")), BaseDialog.Result.Ok);
			Assert.Equal(UnionScene.State.LOBBY, scene.GetNowState());
			host.Frames(2);
			Assert.Equal("First Union", scene.e_UnionLobby.e_CampaignTitleUnionName.text);
			Assert.Equal(host.Server.State.User["user_id"], (long)UnionMessenger.Instance.mGuild.master_user_id);
			Assert.Equal(unions + 1, host.Server.State.List("guilds").Count);
		}
	}

	// A leader removes a member and invites a player: on the member screen the staff button opens
	// the staff menu; its dismissal turns the rows into dismissal rows, and a row's button,
	// confirmed, removes that member from the union; the list is read again without it. The
	// candidates' tab searches players in no union by invitation id; a found player's invitation,
	// with its message and confirmed, goes to the server and the union's invitations list it.
	[Fact]
	public void LeaderDismissesAMemberAndInvitesAPlayer()
	{
		using (GameHost host = new GameHost())
		{
			UnionScene scene;
			UnionHumanResourceWindow menu = OpenStaffMenu(host, out scene);
			menu.OnButtonClickMemberDischage();
			Assert.True(host.RunUntil(() => menu == null));
			host.Frames(2);
			UnionMemberPanel row = System.Array.Find(scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>(), p => p.e_ClubNameText.text == "Harbour FC");
			row.OnClickActionButton((int)UnionMemberPanel.ButtonType.DISCHAGE);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER12"), "Harbour FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER13"), "Harbour FC")), BaseDialog.Result.Ok);

			Assert.True(host.RunUntil(() => scene.e_UnionMember.e_GridLayout.transform.childCount == 1));
			Assert.Equal(new[] { "Home FC" }, UnionMessenger.Instance.mGuildMembers.ConvertAll(m => m.other_user.club_name));
			Assert.Equal(0L, ((IDictionary)host.Server.State.List("other_users")[1])["guild_id"]);

			host.Frames(2);
			scene.e_UnionMember.ClickToggleButton((int)UnionMember.ToggleType.TO_OFFER);
			SearchDialog search = host.Dialog<SearchDialog>();
			search.e_InputField.text = "100000004";
			search.OnButtonClickDecide();
			Assert.True(host.RunUntil(() => (row = System.Array.Find(scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>(), p => p.e_ClubNameText.text == "North FC")) != null));
			host.Frames(2);
			row.OnClickActionButton((int)UnionMemberPanel.ButtonType.OFFER);
			UnionInvitationWindow invitation = host.Dialog<UnionInvitationWindow>();
			invitation.e_InputField.text = "Join us";
			invitation.OnButtonClickOk();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO10"), "North FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO13"), "North FC")), BaseDialog.Result.Ok);
			GuildMember invited = Assert.Single(UnionMessenger.Instance.mGuildInvited);
			Assert.Equal(4, invited.other_user.user_id);
			Assert.Equal("Join us", invited.comment);

			// The invitations' tab lists it; its row's cancel, confirmed, takes the invitation back.
			host.Frames(2);
			scene.e_UnionMember.ClickToggleButton((int)UnionMember.ToggleType.OFFER);
			Assert.True(host.RunUntil(() => (row = System.Array.Find(scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>(), p => p.e_ClubNameText.text == "North FC")) != null));
			host.Frames(2);
			row.OnClickActionButton((int)UnionMemberPanel.ButtonType.CANCEL);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO8"), "North FC")), BaseDialog.Result.Yes);
			host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO11"), "North FC"));
			Assert.Empty(host.Server.State.List("guild_invited"));
			Assert.Empty(UnionMessenger.Instance.mGuildInvited);
		}
	}

	// A leader answers the requests to join: the requests' tab lists them; one row's approval,
	// with its window's OK, lets that club into the union (the member list then counts it); the
	// other's denial, confirmed, drops its request.
	[Fact]
	public void LeaderAcceptsOneRequestToJoinAndDeclinesAnother()
	{
		using (GameHost host = new GameHost())
		{
			LogInAsMember(host);
			((IDictionary)host.Server.State.List("guilds")[1])["master_user_id"] = host.Server.State.User["user_id"];
			foreach (int user in new[] { 0, 2 })
			{
				host.Server.State.List("guild_inviting").Add(new Dictionary<string, object> { { "other_user", host.Server.State.List("other_users")[user] }, { "comment", "Let me in" }, { "propose_time", "2024-01-05 10:00:00" } });
			}
			UnionScene scene = EnterUnion(host, UnionScene.State.LOBBY);
			host.ReadSecretary();
			scene.e_UnionLobby.ClickButtonMember();
			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.MEMBER));
			host.Frames(3);
			scene.e_UnionMember.ClickToggleButton((int)UnionMember.ToggleType.TO_JOIN);
			UnionMemberPanel row = null;
			Assert.True(host.RunUntil(() => (row = System.Array.Find(scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>(), p => p.e_ClubNameText.text == "Rival FC")) != null));
			host.Frames(2);

			row.OnClickActionButton((int)UnionMemberPanel.ButtonType.APPROVAL);
			host.Dialog<UnionInvitationWindow>().OnButtonClickOk();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO14"), "Rival FC")), BaseDialog.Result.Ok);
			Assert.Equal((long)UNION_ID, ((IDictionary)host.Server.State.List("other_users")[0])["guild_id"]);

			Assert.True(host.RunUntil(() => (row = System.Array.Find(scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>(), p => p.e_ClubNameText.text == "North FC")) != null));
			host.Frames(2);
			row.OnClickActionButton((int)UnionMemberPanel.ButtonType.DENIAL);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO15"), "North FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO16"), "North FC")), BaseDialog.Result.Ok);
			Assert.Empty(host.Server.State.List("guild_inviting"));
			Assert.Equal(0L, ((IDictionary)host.Server.State.List("other_users")[2])["guild_id"]);

			host.Frames(2);
			scene.e_UnionMember.ClickToggleButton((int)UnionMember.ToggleType.MEMBER);
			Assert.True(host.RunUntil(() => scene.e_UnionMember.e_MemberNumText.text == "3/30"));
		}
	}

	// A leader names a sub leader: the staff menu's sub leader change turns the rows into
	// appointment rows; Harbour FC's, confirmed, makes that club a sub leader, and the union read
	// again (the scene entered anew) holds it.
	[Fact]
	public void LeaderAppointsASubLeader()
	{
		using (GameHost host = new GameHost())
		{
			UnionScene scene;
			UnionHumanResourceWindow menu = OpenStaffMenu(host, out scene);
			menu.OnButtonClickSubLeaderChange();
			Assert.True(host.RunUntil(() => menu == null));
			host.Frames(2);
			UnionMemberPanel row = System.Array.Find(scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>(), p => p.e_ClubNameText.text == "Harbour FC");
			row.OnClickActionButton((int)UnionMemberPanel.ButtonType.APPOINT_SUB_LEADER);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER6"), "Harbour FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER7"), "Harbour FC")), BaseDialog.Result.Ok);

			scene.OnButtonClickReturn();
			scene.OnButtonClickReturn();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP && !SceneChanger.Instance.IsSceneChanging));
			EnterUnion(host, UnionScene.State.LOBBY);
			Assert.Equal(UnionUtility.UnionPosition.SUB_LEADER1, UnionUtility.CheckUnionPosition(3));
		}
	}

	// A leader hands the lead to a member who is no sub leader: the staff menu's leader change turns
	// the rows into hand-over rows; Harbour FC's, confirmed, makes that club the leader, and the union
	// read again (the scene entered anew) holds it.
	[Fact]
	public void LeaderHandsTheLeadToAMember()
	{
		using (GameHost host = new GameHost())
		{
			UnionScene scene;
			UnionHumanResourceWindow menu = OpenStaffMenu(host, out scene);
			menu.OnButtonClickLeaderChange();
			Assert.True(host.RunUntil(() => menu == null));
			host.Frames(2);
			UnionMemberPanel row = System.Array.Find(scene.e_UnionMember.e_GridLayout.GetComponentsInChildren<UnionMemberPanel>(), p => p.e_ClubNameText.text == "Harbour FC");
			row.OnClickActionButton((int)UnionMemberPanel.ButtonType.APPOINT_LEADER);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER1"), "Harbour FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER2"), "Harbour FC")), BaseDialog.Result.Ok);

			Assert.True(host.RunUntil(() => scene.GetNowState() == UnionScene.State.LOBBY));
			scene.OnButtonClickReturn();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP && !SceneChanger.Instance.IsSceneChanging));
			EnterUnion(host, UnionScene.State.LOBBY);
			Assert.Equal(3, UnionMessenger.Instance.mGuild.master_user_id);
		}
	}

	// The leader of Harbour Union (the player made its leader) on the member screen, its staff button's menu.
	static UnionHumanResourceWindow OpenStaffMenu(GameHost host, out UnionScene scene)
	{
		LogInAsMember(host);
		((IDictionary)host.Server.State.List("guilds")[1])["master_user_id"] = host.Server.State.User["user_id"];
		UnionScene union = scene = EnterUnion(host, UnionScene.State.LOBBY);
		host.ReadSecretary();
		union.e_UnionLobby.ClickButtonMember();
		Assert.True(host.RunUntil(() => union.GetNowState() == UnionScene.State.MEMBER));
		host.Frames(3);
		union.e_UnionMember.ClickButtonResource();
		return host.Dialog<UnionHumanResourceWindow>();
	}

	static GuildMember Member(int id, string played_at)
	{
		return new GuildMember { other_user = new OtherUser { user_id = id, played_at = played_at } };
	}

	// The member list's order: the latest played first; entries without a user go last.
	[Fact]
	public void MembersAreOrderedByLastPlayNewestFirst()
	{
		List<GuildMember> members = new List<GuildMember> {
			Member(1, "2024-01-01 10:00:00"),
			new GuildMember(),
			Member(2, "2024-03-01 10:00:00"),
			Member(3, "2024-02-01 10:00:00"),
		};
		members.Sort(new GuildMemberToSortAtPlayedAt());
		Assert.Equal(new[] { 2, 3, 1, -1 }, members.ConvertAll(m => m.other_user == null ? -1 : m.other_user.user_id));
	}
}
