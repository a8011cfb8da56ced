using System.Collections.Generic;
using System.Linq;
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
	// once signed up, the form's OK opens no confirm window again (no second sign-up); leaving the
	// opening, the title takes the player to TOP with that club.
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

			host.Settle();
			TitleSteps.Send("OpeningDemo06", "OnButtonClickOk");
			Assert.Null(GameObject.Find("eDialogObj"));
			TitleSteps.Frames(host);
			TitleSteps.Send("OPENING_DEMO_05", "OnClickSkip");
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_ClubNameText") == "Riverside FC"));
			Assert.True(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TOP));
		}
	}

	// The tutorial from TOP, in one session: after the sign-up TOP's guide tells the new player to
	// scout; once it is read, the footer's tap cursor leads to the scout screen, whose own guide opens
	// once, then to the tutorial's scout (its panel, the detail's draw button, the direction, the
	// result's guide); back from the result, the footer's cursor leads on to GAME, its career to the
	// first league's area and its three matches (the server's steps reach the client with its
	// replies), the last of them ending the league and its area: the area bonus leads back to TOP,
	// whose guide leads to the achievement's award; the scout's cursor to the premium scout, drawn,
	// drawn again and accepted; the training's cursor to coaching (a coach used, then the profile's
	// bonus points); back at TOP the teacher question, whose yes leads the community's cursor to the
	// teacher screen, whose guide opens the assistant; back at TOP the footer's cursor is on TOP, whose
	// tap opens the last guide and ends the compulsory part. Each step as the user types it, the
	// guides read as they open (never two at once); nothing throws on the way.
	[Fact]
	public void TheNewPlayersTutorialLeadsFromTopToTheEndOfItsCompulsoryPart()
	{
		using (GameHost host = new GameHost())
		{
			List<string> thrown = new List<string>();
			Application.logMessageReceivedThreaded += (text, stack, type) => { if (type == LogType.Exception) { lock (thrown) { thrown.Add(text); } } };
			FillTheForm(host, "Riverside FC");
			TitleSteps.Send("OpeningDemo06", "OnButtonYes");
			Assert.True(host.RunUntil(() => "Riverside FC".Equals(host.Server.State.User["club_name"])));
			TitleSteps.Frames(host);
			TitleSteps.Send("OPENING_DEMO_05", "OnClickSkip");
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_ClubNameText") == "Riverside FC"));
			SecretaryManager guide = host.Dialog<SecretaryManager>(s => s.mIsDialog);
			Assert.True(host.RunUntil(() => guide.eText.text == "Welcome, manager. I am your assistant."));
			HomeTests.TapUntilClosed(host);

			Assert.True(host.RunUntil(() => GameObject.Find("MenuFooter(Clone)/Scout/TutorialTapHere5") != null, 5));
			TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickFooterMenu", (int)MenuCommon.FOOTER_MENUS.SCOUT);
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

			int mostGuides = 0;
			System.Action<string> step = command =>
			{
				Assert.True(Program.Command(command), command);
				int frame = 0;
				host.RunUntil(() =>
				{
					mostGuides = System.Math.Max(mostGuides, UnityEngine.Object.FindObjectsOfType<SecretaryManager>().Count(s => s.mIsDialog));
					if (++frame % 10 == 0 && GameObject.Find("DialogSecretary(Clone)") != null) { Program.Command("send DialogSecretary(Clone) Close"); }
					return frame > 150;
				});
			};
			System.Func<string, bool> reached = name => SaveDataManager.Data.m_TutorialEventData.GetEventFlag(name);
			System.Func<string, bool> saved = name => (long)host.Server.State.User["tutorial_status"] >= TitleSteps.TutorialId(name);
			foreach (string command in new[] { "send e_FooterSubMenu[1]/animCtrl OnAnimationFinish", "send MenuCommon(Clone) OnButtonClickGame 0",
				"send eCareerAreaSelect/e_ScrollAnimCtrl OnAnimationFinish", "send eAreaObjectPrefab(Clone)/e_ObjectAnimCtrl@1 OnAnimationFinish",
				"send eAreaObjectPrefab(Clone)/e_ObjectAnimCtrl@2 OnAnimationFinish", "send eAreaObjectPrefab(Clone)@2 OnClickButton" })
			{
				step(command);
			}
			Assert.True(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.LEAGUE_SITUATION), "the league not entered");
			string[] match = { "send LEAGUE_SITUATION OnButtonClickGetReady", "send MATCH GoToFormationScene", "send eStartBtn OnClickGameStartBtn", "send CutScene SkipAllScenes",
				"send eStartBtn OnClickGameStartBtn", "send CutScene SkipAllScenes", "send CutScene GoToNextScene", "send e_ResultWindowManager PushNextButton", "send LEAGUE_RANKING OnButtonClickOk" };
			foreach (string end in new[] { "TUTORIAL_STATUS_MATCH_1_END", "TUTORIAL_STATUS_MATCH_2_END", "TUTORIAL_STATUS_MATCH_3_END" })
			{
				Assert.False(reached(end));
				foreach (string command in match)
				{
					step(command);
				}
				Assert.True(reached(end) && saved(end), end);
			}
			Assert.True(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.LEAGUE_RESULT), "the league not ended");
			foreach (string command in new[] { "send LEAGUE_RESULT OnButtonClickLeagueResult", "send LEAGUE_RESULT OnButtonClickAreaResult", "send DialogSecretaryWindow(Clone) OnButtonClick",
				"send DialogSecretaryWindow(Clone) OnButtonClick", "send DialogSecretaryWindow(Clone) OnButtonClick", "send DialogSecretaryWindow(Clone) OnButtonClick" })
			{
				step(command);
			}
			Assert.True(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TOP));
			Assert.True(SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET"));

			foreach (string command in new[] { "send TOP OnButtonClickAchievement", "send ePanelObjectPrefab(Clone) OnClickButton", "send DialogBase(Clone) OnButtonClickOk" })
			{
				step(command);
			}
			Assert.True(reached("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD"));

			foreach (string command in new[] { "send MenuCommon(Clone) OnButtonClickFooterMenu 4", "send e_FooterSubMenu[4]/animCtrl OnAnimationFinish", "send MenuCommon(Clone) OnButtonClickScout 0",
				"send TutorialManager(Clone)/e_ButtonLayer/eScoutButton(Clone)(Clone) ClickScoutButton", "click eLayer4/eButtonScout(Clone)", "send eScoutObject[1](Clone) ClickScoutButton",
				"send DialogBase(Clone) OnButtonClickYes", "send SCOUT_DIRECTOR_CONTROLLER ClickSkipButton" })
			{
				step(command);
			}
			Assert.True(reached("TUTORIAL_STATUS_PLAY_GACHA_2"));
			foreach (string command in new[] { "send eScoutObject[2](Clone) ClickRetryButton", "send DialogBase(Clone) OnButtonClickYes", "send SCOUT_DIRECTOR_CONTROLLER ClickSkipButton", "send eScoutObject[2](Clone) ClickOkButton" })
			{
				step(command);
			}
			Assert.NotNull(GameObject.Find("eScoutObject[0](Clone)"));
			Assert.NotNull(GameObject.Find("MenuFooter(Clone)/Training/TutorialTapHere3"));

			foreach (string command in new[] { "send MenuCommon(Clone) OnButtonClickFooterMenu 2", "send e_FooterSubMenu[2]/animCtrl OnAnimationFinish", "send MenuCommon(Clone) OnButtonClickTraining 1",
				"send e_DataScript ClickSelectButton", "send ePlayerObjectPrefab(Clone) OnClickButton", "send COACHING ClickCoachSettingButton", "send eCoachObjectPrefab(Clone) OnClickButton",
				"send e_CoachList ClickOKButton", "send COACHING ClickStartButton", "send DialogLevelUpSingle(Clone) OnButtonClickOk" })
			{
				step(command);
			}
			Assert.True(SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_USE_COACH"));
			// Back at TOP the last opened sub-menu (the training's) opens again.
			foreach (string command in new[] { "send e_DataScript ClickProfileButton", "send ProfileWindow(Clone) OnButtonClickAllocate", "send AllocateWindow(Clone) OnClickClose",
				"send ProfileWindow(Clone) OnButtonClickClose", "send MenuCommon(Clone) OnButtonClickReturn", "send e_FooterSubMenu[2]/animCtrl OnAnimationFinish" })
			{
				step(command);
			}
			Assert.True(reached("TUTORIAL_STATUS_COACH_DESCRIPTION"));
			Assert.Equal("Shall I show you how a teacher can help your club?", GameHost.DialogMessage());

			foreach (string command in new[] { "send DialogBase(Clone) OnButtonClickYes", "send MenuCommon(Clone) OnButtonClickFooterMenu 5", "send e_FooterSubMenu[2]/animCtrl OnAnimationFinish",
				"send e_FooterSubMenu[5]/animCtrl OnAnimationFinish", "send MenuCommon(Clone) OnButtonClickCommunity 2" })
			{
				step(command);
			}
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.INVITE));
			Assert.True(reached("TUTORIAL_STATUS_ASSISTANT_OPEN") && saved("TUTORIAL_STATUS_ASSISTANT_OPEN"));

			foreach (string command in new[] { "send MenuCommon(Clone) OnButtonClickReturn", "send e_FooterSubMenu[5]/animCtrl OnAnimationFinish" })
			{
				step(command);
			}
			Assert.True(MenuCommon.Instance.IsDispFooterTapCursor());
			Assert.False(reached("TUTORIAL_STATUS_COMPULSORY_END"));
			step("send MenuCommon(Clone) OnButtonClickFooterMenu 0");
			Assert.True(reached("TUTORIAL_STATUS_COMPULSORY_END") && saved("TUTORIAL_STATUS_COMPULSORY_END"));
			Assert.Equal(1, mostGuides);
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
