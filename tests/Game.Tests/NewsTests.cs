using System.Collections;
using System.Collections.Generic;
using System.IO;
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

	// Settings: the options the settings screen keeps (sound, notifications and their hours) are
	// written with the save data and read back from it.
	[Fact]
	public void SettingsAreSavedAndReadBack()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			SaveDataManager.Data.m_EnableBgm = false;
			SaveDataManager.Data.m_SeEnable = false;
			SaveDataManager.Data.m_LocalNotificationFlag = LocalNotificationManager.FLAG_OFF;
			SaveDataManager.Data.m_LocalNotificationStartHour = 10;
			SaveDataManager.Data.m_LocalNotificationEndHour = 20;
			SaveDataManager.Save();

			SaveDataManager.Data = null;
			Assert.True(SaveDataManager.Load());

			Assert.False(SaveDataManager.Data.m_EnableBgm);
			Assert.False(SaveDataManager.Data.m_SeEnable);
			Assert.Equal(LocalNotificationManager.FLAG_OFF, SaveDataManager.Data.m_LocalNotificationFlag);
			Assert.Equal(10, SaveDataManager.Data.m_LocalNotificationStartHour);
			Assert.Equal(20, SaveDataManager.Data.m_LocalNotificationEndHour);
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

	// Club information: the header's emblem opens the player's club information with its name.
	[Fact]
	public void EmblemOpensThePlayersClubInformation()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FRIEND);

			MenuCommon.Instance.OnButtonClickEmblem();

			Assert.True(host.RunUntil(() => ClubInformation.IsInstance && ClubInformation.Instance.gameObject.activeSelf));
			Assert.Equal("Home FC", ClubInformation.Instance.e_BasicInfoPanel.e_TextClubNameValue.text);
		}
	}

	// Help: the help of the others menu opens with its categories built from the help table.
	[Fact]
	public void HelpOpensWithTheCategoriesOfTheHelpTable()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FRIEND);

			MenuCommon.Instance.OnButtonClickOthers((int)MenuCommon.SUBMENU_OTHERS_PANELS.HELP);

			Assert.True(host.RunUntil(() => HelpWindowManager.mInstance.eHelp.m_isOpen));
			Assert.Equal(new[] { "Playing matches", "Your club" }, HelpWindowManager.mInstance.eHelp.mLargeCategorys.ConvertAll(c => c.mCategory.text));
			Assert.Equal("Help", HelpWindowManager.mInstance.eTitle.text);
		}
	}
}
