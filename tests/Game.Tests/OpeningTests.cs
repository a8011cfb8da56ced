using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OpeningTests
{
	// The opening skipped to the contract scene; its form: city, hometown, club name (confirm window).
	static void FillTheForm(GameHost host, string clubName)
	{
		TitleSteps.NewPlayerToOpening(host);
		// The clip's event that arms the skip, then the skip.
		TitleSteps.Send("e_AnimatorTimelineEditorEvent", "SetChangeSceneIfInput", "OpeningDemo05");
		TitleSteps.Send("OPENING_DEMO_00", "OnClickSkip");
		Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.OPENING_DEMO_05));
		foreach (string step in new[] { "OnButtonClickCity", "OnButtonClickHometown" })
		{
			TitleSteps.Send("OpeningDemo06", step);
			TitleSteps.Frames(host);
			TitleSteps.Send("DialogSelectWindow(Clone)", "OnButtonClickOk");
			Assert.True(host.RunUntil(() => GameObject.Find("DialogSelectWindow(Clone)") == null));
		}
		TitleSteps.Type("eInputClubNameText", clubName);
		TitleSteps.Send("OpeningDemo06", "OnInputTextClubNameEnd");
		TitleSteps.Send("OpeningDemo06", "OnButtonClickOk");
	}

	// Sign-up: the form's club name reaches the server, which moves the player to the sign-up step;
	// leaving the opening, the title takes the player to TOP with that club.
	[Fact]
	public void SignUpNamesTheClubAndTheNewPlayerReachesTop()
	{
		using (GameHost host = new GameHost())
		{
			FillTheForm(host, "Riverside FC");
			Assert.Equal("Club: Riverside FC", TitleSteps.TextOf("eDialogClubNameText"));
			TitleSteps.Send("OpeningDemo06", "OnButtonYes");
			Assert.True(host.RunUntil(() => "Riverside FC".Equals(host.Server.State.User["club_name"])));
			Assert.Equal(TitleSteps.TutorialId("TUTORIAL_STATUS_SIGN_UP"), (long)host.Server.State.User["tutorial_status"]);
			Assert.Equal(2L, (long)host.Server.State.User["hometown_id"]);

			TitleSteps.Frames(host);
			TitleSteps.Send("OPENING_DEMO_05", "OnClickSkip");
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_ClubNameText") == "Riverside FC"));
			Assert.True(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TOP));
		}
	}

	// The tutorial from TOP: after the sign-up TOP's guide tells the new player to scout; once it
	// is read, the footer's tap cursor leads to the scout screen, whose own guide opens once, then
	// to the tutorial's scout (its panel, the detail's draw button, the direction, the result's
	// guide); back from the result, the footer's cursor leads on to GAME. Nothing throws on the way.
	[Fact]
	public void TheNewPlayersTutorialLeadsFromTopThroughTheScoutToTheGame()
	{
		using (GameHost host = new GameHost())
		{
			List<string> thrown = new List<string>();
			Application.logMessageReceivedThreaded += (text, stack, type) => { if (type == LogType.Exception) { lock (thrown) { thrown.Add(text); } } };
			FillTheForm(host, "Riverside FC");
			TitleSteps.Send("OpeningDemo06", "OnButtonYes");
			TitleSteps.Frames(host);
			TitleSteps.Send("OPENING_DEMO_05", "OnClickSkip");
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_ClubNameText") == "Riverside FC"));
			SecretaryManager guide = host.Dialog<SecretaryManager>(s => s.mIsDialog);
			Assert.True(host.RunUntil(() => guide.eText.text == "Welcome, manager. I am your assistant."));
			HomeTests.TapUntilClosed(host);

			Assert.True(host.RunUntil(() => GameObject.Find("MenuFooter(Clone)/Scout/TutorialTapHere5") != null, 5));
			TitleSteps.Click("MenuFooter(Clone)/Scout");
			TitleSteps.Send("e_FooterSubMenu[" + (int)MenuCommon.FOOTER_MENUS.SCOUT + "]/animCtrl", "OnAnimationFinish");
			TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickScout", (int)MenuCommon.SUBMENU_SCOUT_PANELS.GACHA);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.SCOUT));
			ScoutScene scout = SceneChanger.Instance.GetScene(SceneChanger.SceneName.SCOUT).GetComponent<ScoutScene>();
			guide = host.Dialog<SecretaryManager>(s => s.mIsDialog);
			Assert.True(host.RunUntil(() => guide.eText.text == "This is the scout. Tap a scout to see who it brings."));
			TitleSteps.Frames(host, 30);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<SecretaryManager>(), s => s.mIsDialog);
			HomeTests.TapUntilClosed(host);

			TitleSteps.Send("TutorialManager(Clone)/e_ButtonLayer/eScoutButton(Clone)(Clone)", "ClickScoutButton");
			guide = host.Dialog<SecretaryManager>(s => s.mIsDialog);
			Assert.True(host.RunUntil(() => guide.eText.text == "Press Scout to sign a footballer."));
			HomeTests.TapUntilClosed(host);
			TitleSteps.Click("eLayer4/eButtonScout(Clone)");
			TitleSteps.Send("eScoutObject[1](Clone)", "ClickScoutButton");
			ScoutTests.Result(host, scout);
			guide = host.Dialog<SecretaryManager>(s => s.mIsDialog);
			Assert.True(host.RunUntil(() => guide.eText.text == "A new footballer joined your club."));
			HomeTests.TapUntilClosed(host);
			Assert.Equal(TitleSteps.TutorialId("TUTORIAL_STATUS_PLAY_GACHA_1"), (long)host.Server.State.User["tutorial_status"]);

			TitleSteps.Send("eScoutObject[2](Clone)", "ClickQuitButton");
			Assert.True(host.RunUntil(() => GameObject.Find("MenuFooter(Clone)/Game/TutorialTapHere2") != null, 10), "no cursor on GAME");
			Assert.Null(GameObject.Find("MenuFooter(Clone)/Scout/TutorialTapHere5"));
			TitleSteps.Frames(host, 30);
			TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickFooterMenu", (int)MenuCommon.FOOTER_MENUS.GAME);
			Assert.True(MenuCommon.Instance.IsFooterMenuOpen(), "GAME refused");
			Assert.Empty(thrown);
		}
	}

	// A blank club name (spaces only): the form refuses it before anything is sent.
	[Fact]
	public void ABlankClubNameIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			FillTheForm(host, "   ");
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null));
			Assert.Equal("This name cannot be used.", GameHost.DialogMessage());
			Assert.Null(GameObject.Find("eDialogObj"));
			Assert.Equal("", host.Server.State.User["club_name"]);
		}
	}

	// The club name's length: LENGTH_CLUB_NAME (16) full-width characters, a half-width one
	// counting half; line breaks are removed.
	[Theory]
	[InlineData("Riverside FC", "Riverside FC")]
	[InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", "ABCDEFGHIJKLMNOPQRSTUVWXYZ012345")]
	[InlineData("ＦＣ東京ＦＣ東京ＦＣ東京ＦＣ東京ＦＣ", "ＦＣ東京ＦＣ東京ＦＣ東京ＦＣ東京")]
	[InlineData("River\nside", "Riverside")]
	public void ClubNamesAreCutToTheirLength(string typed, string kept)
	{
		using (GameHost host = new GameHost())
		{
			host.Boot();
			Assert.True(host.RunUntil(() => GameConstantDataManager.IsSetup()));
			Assert.Equal(kept, GameCommonManager.ConvertClubNameString(typed));
		}
	}
}
