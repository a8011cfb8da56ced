using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	// The existing player logged in on this device and waiting at TOP, its menus ready.
	internal static void ToTop(GameHost host, string tutorialStep = "TUTORIAL_STATUS_COMPLETE")
	{
		TitleSteps.ExistingPlayerLogsIn(host, tutorialStep);
		Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
		Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_ClubNameText") != null));
	}

	/// <summary>TOP's footer button of a sub-menu, tapped once TOP has shown; the sub-menu's opening animation ends (its clip's event).</summary>
	internal static void OpenSubMenu(GameHost host, MenuCommon.FOOTER_MENUS menu)
	{
		TitleSteps.Frames(host);
		TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickFooterMenu", (int)menu);
		TitleSteps.Send("e_FooterSubMenu[" + (int)menu + "]/animCtrl", "OnAnimationFinish");
	}

	// The player taps the assistant's guide until it has closed (each tap shows the whole page,
	// then turns it, then closes the guide).
	public static void TapUntilClosed(GameHost host)
	{
		int frame = 0;
		Assert.True(host.RunUntil(() =>
		{
			if (GameObject.Find("DialogSecretary(Clone)") == null) { return true; }
			if (++frame % 10 == 0) { TitleSteps.Send("DialogSecretary(Clone)", "Close"); }
			return false;
		}, 20));
	}

	// Point regeneration: a match point short of the club level's 11, due back in 2 seconds; the
	// header shows it come back.
	[Fact]
	public void MatchPointsComeBackOverTime()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["match_point"] = 9L;
			host.Server.State.User["seconds_to_recover_match_point"] = 2L + 300L;
			ToTop(host);
			Assert.Equal("Match points 9/11", TitleSteps.TextOf("MenuCommon(Clone)/e_GameText"));
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_GameText") == "Match points 10/11", 10));
			// Full is full: the training points, at their maximum, stay there.
			Assert.Equal("Training points 10/11", TitleSteps.TextOf("MenuCommon(Clone)/e_TrainingText"));
		}
	}

	// Badges: TOP asks the server for them; the present box shows how many presents wait, at
	// most 999; the scout shop's badge names its sale (the seed's shop has a time-limited item).
	[Theory]
	[InlineData(2L, "2")]
	[InlineData(1200L, "999")]
	public void ThePresentBadgeCountsThePresents(long presents, string shown)
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State["user_boxes"] = new System.Collections.Generic.List<object>(System.Linq.Enumerable.Repeat(host.Server.State.List("user_boxes")[0], (int)presents));
			ToTop(host);
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("Box_Text") == shown, 10));
			Assert.Equal("Limited", TitleSteps.TextOf("e_FooterSubMenu[" + (int)MenuCommon.FOOTER_MENUS.SCOUT + "]/panel[" + (int)MenuCommon.SUBMENU_SCOUT_PANELS.SHOP + "]/e_Badge[1]/e_Text"));
		}
	}

	// A locked menu: the cup, before the career's excellence area is cleared, only says why; no
	// request goes out and TOP stays.
	[Fact]
	public void ALockedCupOnlySaysWhy()
	{
		using (GameHost host = new GameHost())
		{
			// The career's senior area is cleared, its excellence area not yet.
			ToTop(host, "TUTORIAL_STATUS_SENIOR_AREA_END");
			OpenSubMenu(host, MenuCommon.FOOTER_MENUS.GAME);
			// The first tap brings the cup's panel to the middle, the next one opens it.
			int frame = 0;
			Assert.True(host.RunUntil(() =>
			{
				if (++frame % 30 == 0)
				{
					TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickGame", (int)MenuCommon.SUBMENU_GAME_PANELS.CUP);
				}
				return GameHost.DialogMessage() != null;
			}, 10));
			Assert.Equal("Go further in your career to open this.", GameHost.DialogMessage());
			Assert.Equal(SceneChanger.SceneName.TOP, SceneChanger.Instance.GetNowScene());
		}
	}

	// A footer sub-menu: TEAM's, tapped, shows its own panels (Formation ... Footballers), no blank one beside them.
	[Fact]
	public void AFooterSubMenuShowsItsOwnPanels()
	{
		using (GameHost host = new GameHost())
		{
			ToTop(host);
			OpenSubMenu(host, MenuCommon.FOOTER_MENUS.TEAM);
			string[] shown = GameObject.Find("e_FooterSubMenu[" + (int)MenuCommon.FOOTER_MENUS.TEAM + "]").transform.Cast<Transform>()
				.Where(t => t.name.StartsWith("panel[") && t.gameObject.activeInHierarchy).Select(t => t.Find("e_Mode").GetComponent<UnityEngine.UI.Text>().text).ToArray();
			Assert.Equal((int)MenuCommon.SUBMENU_TEAM_PANELS.NUM, shown.Length);
			Assert.Equal("Formation", shown[0]);
			Assert.Equal("Footballers", shown[shown.Length - 1]);
		}
	}

	// Support, OTHERS' panel: its menu lists its rows (the purchase status check's too; in English no
	// parents' contact); its close button closes it, and opened again it lists them once; the back key closes it too.
	[Fact]
	public void TheSupportMenuListsItsRows()
	{
		using (GameHost host = new GameHost())
		{
			ToTop(host);
			OpenSubMenu(host, MenuCommon.FOOTER_MENUS.OTHERS);
			for (int open = 0; open < 2; open++)
			{
				TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickOthers", (int)MenuCommon.SUBMENU_OTHERS_PANELS.SUPPORT);
				string[] rows = GameObject.Find("e_choiceWindowPrefab(Clone)/e_ScrollRect/e_RectTransScrollMask/e_ObjScrollArea").transform.Cast<Transform>()
					.Where(t => t.gameObject.activeSelf).Select(t => t.Find("e_TextName").GetComponent<UnityEngine.UI.Text>().text).ToArray();
				Assert.Equal(new[] { "Help center", "Ask about a purchase", "Ask about a device transfer", "Ask about something else", "Your questions", "Restore purchases" }, rows);
				// First its close button, then the phone's back key.
				Assert.True(open == 0 ? Program.Command("click e_choiceWindowPrefab(Clone)/ButtonClose") : Program.Command("back"));
				TitleSteps.Frames(host, 2);
				Assert.Null(GameObject.Find("e_choiceWindowPrefab(Clone)"));
			}
		}
	}

	// The phone's back key on TEAM › Items, SCOUT › Shop and SCOUT › Medal exchange: pressed once the
	// screen (and the guide of its first opening) is up, it returns to TOP as the header's back does.
	[Fact]
	public void TheBackKeyReturnsFromTheItemListsToTop()
	{
		using (GameHost host = new GameHost())
		{
			ToTop(host);
			foreach ((MenuCommon.FOOTER_MENUS menu, string tap, int panel, SceneChanger.SceneName scene, bool guide) in new[] {
				(MenuCommon.FOOTER_MENUS.TEAM, "OnButtonClickTeam", (int)MenuCommon.SUBMENU_TEAM_PANELS.ITEM, SceneChanger.SceneName.ITEM, true),
				(MenuCommon.FOOTER_MENUS.SCOUT, "OnButtonClickScout", (int)MenuCommon.SUBMENU_SCOUT_PANELS.SHOP, SceneChanger.SceneName.ITEM_SHOP, true),
				(MenuCommon.FOOTER_MENUS.SCOUT, "OnButtonClickScout", (int)MenuCommon.SUBMENU_SCOUT_PANELS.MEDAL, SceneChanger.SceneName.MEDAL_TRADE, false) })
			{
				OpenSubMenu(host, menu);
				TitleSteps.Send("MenuCommon(Clone)", tap, panel);
				Assert.True(TitleSteps.WaitForScene(host, scene), scene + " not opened");
				if (guide) { host.ReadSecretary(); }
				TitleSteps.Frames(host, 10);
				Assert.True(Program.Command("back"));
				Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP, 10), scene + " stays up");
				// Back at TOP its sub-menu opens again; the footer's TOP closes it (each clip ended).
				TitleSteps.Frames(host);
				TitleSteps.Send("e_FooterSubMenu[" + (int)menu + "]/animCtrl", "OnAnimationFinish");
				TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickFooterMenu", (int)MenuCommon.FOOTER_MENUS.TOP);
				TitleSteps.Send("e_FooterSubMenu[" + (int)menu + "]/animCtrl", "OnAnimationFinish");
			}
		}
	}

	// TOP's event button opens the schedule page from the web view addresses; its upper button
	// switches to the events page.
	[Fact]
	public void TheEventButtonOpensTheSchedulePage()
	{
		using (GameHost host = new GameHost())
		{
			ToTop(host);
			TitleSteps.Send("TOP", "OnButtonClickEvent");
			Assert.Equal("Schedule", host.Dialog<WebViewDialog>().e_TitleText.text);
			TitleSteps.Send("DialogWebWindow(Clone)", "OnButtonClickUp");
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("DialogWebWindow(Clone)/e_TitleText") == "Events"));
		}
	}

	// Back to the title (what TOP's back key asks, GameStateManager.GotoTitle on yes): the game
	// ends, the return-to-title scene hands over to the title, and its start button logs in to TOP
	// again.
	[Fact]
	public void BackToTheTitleAndInAgain()
	{
		using (GameHost host = new GameHost())
		{
			ToTop(host);
			TitleSteps.Send("TOP", "confirmBackToTitle");
			host.Press(host.WaitDialog("Back to the title?"), BaseDialog.Result.Yes);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TITLE));
			Assert.False(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TOP));

			TitleSteps.Start(false);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
		}
	}

	// A screen's first-visit guide: the present box's opens with its text the first time only, and
	// a later login does not bring it back.
	[Fact]
	public void AScreensGuideOpensOnce()
	{
		using (GameHost host = new GameHost())
		{
			ToTop(host);
			TitleSteps.Send("TOP", "OnButtonClickBox");
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.USER_BOX));
			SecretaryManager guide = host.Dialog<SecretaryManager>(s => s.mIsDialog);
			Assert.True(host.RunUntil(() => guide.eText.text == "This is your present box. Tap a present to receive it."));
			TapUntilClosed(host);

			Program.Restart(host.Server);
			TitleSteps.WaitForTitle(host);
			TitleSteps.Start(false);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_ClubNameText") != null));
			TitleSteps.Frames(host, 30);
			TitleSteps.Send("TOP", "OnButtonClickBox");
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.USER_BOX));
			TitleSteps.Frames(host, 30);
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<SecretaryManager>(), s => s.mIsDialog);
		}
	}

	// The attract demo: TOP shows the assistant's hint (the daily training's, none played today, with
	// every notice read and no achievement);
	// once the player has stepped past it, TOP left alone for its idle time (30 seconds in the
	// scene) starts the demo: the menus go out (their clips end) and the demo's view shows, with the
	// banner strip; its first frame throws nothing and lights the first page of the strip.
	[Fact]
	public void TopLeftAloneStartsTheAttractDemo()
	{
		using (GameHost host = new GameHost())
		{
			((System.Collections.IDictionary)host.Server.State.List("user_notices")[0])["read_flag"] = 1L;
			host.Server.State["get_achievements"] = new List<object>();
			ToTop(host);
			TopScene top = UnityEngine.Object.FindObjectOfType<TopScene>();
			Assert.True(host.RunUntil(() => top.e_SecretaryManager.eText.text == GameStateManager.GetAssistantMessage("MSG_TOP_S_TRAINING"), 20));
			Assert.True(top.e_SecretaryManager.eWindowObj.activeInHierarchy);
			TitleSteps.Send("e_SecretaryManager", "SetNextNaviMessage");
			List<string> thrown = new List<string>();
			Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) { thrown.Add(text); } };
			Application.logMessageReceived += log;
			int frame = 0;
			Assert.True(host.RunUntil(() =>
			{
				if (++frame % 30 == 0)
				{
					foreach (string clip in new[] { "TopBtn(Clone)", "eSecretaryAnimCtrl", "Header", "MenuFooter(Clone)" })
					{
						Program.Command("send " + clip + " OnAnimationFinish");
					}
				}
				return top.e_Advertise.activeSelf;
			}));
			Application.logMessageReceived -= log;
			Assert.Empty(thrown);
			AdvertiseBannerPage page = GameObject.Find("BannerPageRoot/BannerPage(Clone)").GetComponent<AdvertiseBannerPage>();
			Assert.Same(page.e_OnImage, page.GetComponent<UnityEngine.UI.Image>().sprite);
			Assert.True(host.RunUntil(() => GameObject.Find("BannerImageRoot/View/Banner(Clone)") != null, 10));
		}
	}
}
