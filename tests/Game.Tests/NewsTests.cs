using System.Collections;
using System.Collections.Generic;
using System.IO;
using ClubInfoClient;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class NewsTests
{
	// The news dialog from the top's news button, once its notices have arrived.
	static NewsDialog OpenNews(GameHost host)
	{
		DialogManager.mInstance.CallNewsDialog(null);
		NewsDialog news = Object.FindObjectOfType<NewsDialog>();
		Assert.True(host.RunUntil(() => news.e_Content.childCount == 2));
		host.Frames(2);
		return news;
	}

	static WindowNewsPanel Panel(NewsDialog news, int index)
	{
		return news.e_Content.GetChild(index).GetComponent<WindowNewsPanel>();
	}

	// News: the dialog lists the player's notices, each titled by its kind; tapping an unread one
	// marks it read on the server and in the list.
	[Fact]
	public void NewsListsTheNoticesAndTappingOneMarksItRead()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			NewsDialog news = OpenNews(host);
			Assert.Equal("Rival FC sent you a friend request.", Panel(news, 0).eTextClub.text);
			Assert.Equal("Rival FC offered you a trade.", Panel(news, 1).eTextClub.text);

			Panel(news, 0).OnButtonClick();

			Assert.True(host.RunUntil(() => Panel(news, 0).GetParam().read_flag == 1));
			Assert.Equal(1L, ((IDictionary)host.Server.State.List("user_notices")[0])["read_flag"]);
		}
	}

	// The news badge counts the notices not read (the seed's one): read, it leaves the badge as the
	// news closes.
	[Fact]
	public void AReadNoticeLeavesTheNewsBadge()
	{
		using (GameHost host = new GameHost())
		{
			HomeTests.ToTop(host);
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("News_Text") == "1", 10));
			TitleSteps.Send("TOP", "OnButtonClickNews");
			NewsDialog news = Object.FindObjectOfType<NewsDialog>();
			Assert.True(host.RunUntil(() => news.e_Content.childCount == 2));
			host.Frames(2);
			Panel(news, 0).OnButtonClick();
			Assert.True(host.RunUntil(() => Panel(news, 0).GetParam().read_flag == 1));

			news.OnButtonClickClose();
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("News_Text") == null, 10));
		}
	}

	// A notice the list already shows as read is not sent again when tapped.
	[Fact]
	public void TappingAReadNoticeSendsNothing()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			NewsDialog news = OpenNews(host);
			IDictionary onServer = (IDictionary)host.Server.State.List("user_notices")[1];
			onServer["read_flag"] = 0L;

			Panel(news, 1).OnButtonClick();
			host.Frames(20);

			Assert.Equal(0L, onServer["read_flag"]);
		}
	}

	// The settings screen from the others menu's settings button.
	static OthersScene OpenSettings(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.FRIEND);
		host.Settle();
		MenuCommon.Instance.OnButtonClickOthers((int)MenuCommon.SUBMENU_OTHERS_PANELS.OPTION);
		Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.OTHERS), "no settings screen");
		return Object.FindObjectOfType<OthersScene>();
	}

	// The app closed and started again on the same device (the start's restart), and the title's
	// start button: the player logs in again and is at the top.
	static void Restart(GameHost host)
	{
		Program.Restart(host.Server);
		TitleSteps.WaitForTitle(host);
		TitleSteps.Start(false);
		Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP), "no top after the restart");
	}

	// Settings: the settings screen shows the saved settings; BGM turned off and the notifications
	// started an hour later are kept when the app starts again.
	[Fact]
	public void SettingsChangedOnTheSettingsScreenAreKeptAfterARestart()
	{
		using (GameHost host = new GameHost())
		{
			HomeTests.ToTop(host);
			OthersScene others = OpenSettings(host);
			Assert.True(others.eBgmToggle.isOn);
			Assert.Equal("08:00", others.eNotificationStartText.text);

			others.eBgmToggle.OnPointerClick(null);
			others.gameObject.SendMessage("OnButtonClickNotificationStart", 1);
			Assert.False(Sound.mEnableBgm);

			Restart(host);
			others = OpenSettings(host);
			Assert.False(others.eBgmToggle.isOn);
			Assert.True(others.eSeToggle.isOn);
			Assert.True(others.eNotificationToggle.isOn);
			Assert.Equal("09:00", others.eNotificationStartText.text);
		}
	}

	// A save file that is not save data: reading it fails, the answer the title takes to start
	// afresh.
	[Fact]
	public void ABrokenSaveFileIsNotRead()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			SaveDataManager.Save();
			string[] files = Directory.GetFiles(PathUtil.GetSaveDirectoryPath(), "game.sav*");
			Assert.NotEmpty(files);
			File.WriteAllBytes(files[0], new byte[] { 1, 2, 3, 4, 5 });

			Assert.False(SaveDataManager.Load());
		}
	}

	// The emblem window of the player's club information (the header's emblem, then a tap on its
	// emblem button), once the emblems held are listed.
	static ClubInfoDesignSelectWindow OpenEmblems(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.FRIEND);
		host.Settle();
		MenuCommon.Instance.OnButtonClickEmblem();
		Assert.True(host.RunUntil(() => ClubInformation.IsInstance && ClubInformation.Instance.gameObject.activeSelf));
		EngineHost.Tap(ClubInformation.Instance.e_BasicInfoPanel.e_BtnEmblem.gameObject);
		ClubInfoDesignSelectWindow window = ClubInformation.Instance.e_DesignSelectWindow;
		Assert.True(host.RunUntil(() => window.gameObject.activeSelf && window.eLayout.transform.childCount == 2));
		return window;
	}

	static ClubInfoDesignSelectPanel Emblem(ClubInfoDesignSelectWindow window, int index)
	{
		return window.eLayout.transform.GetChild(index).GetComponent<ClubInfoDesignSelectPanel>();
	}

	// Club information: the player's club (its name, its manager, its level with its supporters of
	// those the level needs, its friends (the seed's Rival FC) of the most the level allows) lists the emblems held, the
	// one worn marked; the one tapped is saved with OK and is the one worn when the app starts again.
	[Fact]
	public void EmblemChosenInClubInformationIsSavedAndWornAfterARestart()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["level"] = 2L;
			host.Server.State.User["level_supporter_cnt"] = 30L;
			HomeTests.ToTop(host);
			ClubInfoDesignSelectWindow window = OpenEmblems(host);
			ClubBasicInfoPanel panel = ClubInformation.Instance.e_BasicInfoPanel;
			Assert.Equal("Harbour United", panel.e_TextClubNameValue.text);
			Assert.Equal(string.Format(TextDataManager.Change("MSG_CLUBINFO_T_CHATNAME"), "Harbour"), panel.e_TextChatNameValue.text);
			Assert.Equal(string.Format(TextDataManager.Change("MSG_CLUBINFO_T_CLUBLEVEL"), 2, 30, 200), panel.e_TextLevelValue.text);
			Assert.Equal(string.Format(TextDataManager.Change("MSG_CLUBINFO_T_FRIENDNOWNUM"), 1, 22), panel.e_TextFriendValue.text);
			Assert.Equal("Lion Emblem", Emblem(window, 0).eText.text);
			Assert.True(Emblem(window, 1).eTelop.gameObject.activeSelf);

			EngineHost.Tap(Emblem(window, 0).gameObject);
			EngineHost.Tap(window.eBtnOk.gameObject);

			Assert.True(host.RunUntil(() => !window.gameObject.activeSelf));
			Assert.Equal(202L, host.Server.State.User["emblem_item_id"]);
			Restart(host);
			window = OpenEmblems(host);
			Assert.True(Emblem(window, 0).eTelop.gameObject.activeSelf);
			Assert.False(Emblem(window, 1).eTelop.gameObject.activeSelf);
		}
	}

	// Club information of the player's own club: its friend release and gift buttons are hidden, and
	// their labels with them.
	[Fact]
	public void OwnClubInformationShowsNoRemoveFriendOrGift()
	{
		using (GameHost host = new GameHost())
		{
			HomeTests.ToTop(host);
			host.Enter(SceneChanger.SceneName.FRIEND);
			host.Settle();
			MenuCommon.Instance.OnButtonClickEmblem();
			Assert.True(host.RunUntil(() => ClubInformation.IsInstance && ClubInformation.Instance.gameObject.activeSelf));
			ClubBasicInfoPanel panel = ClubInformation.Instance.e_BasicInfoPanel;
			Assert.False(panel.e_TextFriendReleaseBtn.gameObject.activeInHierarchy);
			Assert.False(panel.e_TextPresentBtn.gameObject.activeInHierarchy);
		}
	}

	// The help of the others menu, once open.
	static void OpenHelp(GameHost host)
	{
		host.LogIn();
		host.Enter(SceneChanger.SceneName.FRIEND);

		MenuCommon.Instance.OnButtonClickOthers((int)MenuCommon.SUBMENU_OTHERS_PANELS.HELP);

		Assert.True(host.RunUntil(() => HelpWindowManager.mInstance.eHelp.m_isOpen));
	}

	// Help: the help of the others menu opens with its categories built from the help table.
	[Fact]
	public void HelpOpensWithTheCategoriesOfTheHelpTable()
	{
		using (GameHost host = new GameHost())
		{
			OpenHelp(host);
			Assert.Equal(new[] { "Playing matches", "Your club" }, HelpWindowManager.mInstance.eHelp.mLargeCategorys.ConvertAll(c => c.mCategory.text));
			Assert.Equal("Help", HelpWindowManager.mInstance.eTitle.text);
		}
	}

	// Help: a tap on a category, then on its topic, shows the topic's title and text.
	[Fact]
	public void TappingAHelpTopicShowsItsText()
	{
		using (GameHost host = new GameHost())
		{
			OpenHelp(host);
			HelpCategorys matches = HelpWindowManager.mInstance.eHelp.mLargeCategorys[0];
			EngineHost.Tap(matches.mToggleObj.GetComponent<HelpToggleButton>().eToggle.gameObject);
			EngineHost.Tap(matches.mChildren[0].mToggleObj.GetComponent<HelpToggleButton>().eToggle.gameObject);
			host.Frames(2);
			Assert.Equal("Cups", HelpWindowManager.mInstance.eHelp.eTitleText.text);
			Assert.Equal("Enter a cup from the game menu.", HelpWindowManager.mInstance.eHelp.eTextWindowObj.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
		}
	}
}
