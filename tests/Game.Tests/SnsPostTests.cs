using System.Collections;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SnsPostTests
{
	// The post button of a scout's result: a footballer drawn from the scout screen, its direction
	// skipped; the result screen shows its post button.
	static SNSPostTrigger ScoutResultPostButton(GameHost host)
	{
		host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["game_point"] = 250L; });
		ScoutScene scout = ScoutTests.OpenScout(host);
		ScoutTests.Draw(host, scout, ScoutTests.CLUB_SCOUT);
		SNSPostTrigger trigger = ScoutTests.Result(host, scout).GetComponentInChildren<SNSPostTrigger>(true);
		Assert.True(host.RunUntil(() => trigger.IsActive, 10), "the result shows no post button");
		return trigger;
	}

	// Posting a scout's result to Facebook (a tap on the post button): nobody is signed in (the
	// Facebook stand-in refuses every sign-in), so the post dialog ends in its sign-in error and the post button is free again.
	[Fact]
	public void FacebookPostWithoutSignInEndsInTheSignInError()
	{
		using (GameHost host = new GameHost())
		{
			SNSPostTrigger trigger = ScoutResultPostButton(host);

			EngineHost.Tap(trigger.ePostCaptureButton.gameObject);

			BaseDialog error = host.WaitDialog(TextDataManager.Change("MSG_SNS_POST_LOGIN_ERROR"));
			Assert.True(trigger.IsCapturing);
			host.Press(error, BaseDialog.Result.Ok);
			Assert.False(trigger.IsCapturing);
		}
	}

	// The post button while the screen hides it (the scout's direction hides its own until the drawn
	// footballer is shown): a tap starts nothing.
	[Fact]
	public void HiddenPostButtonStartsNothing()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["game_point"] = 250L; });
			ScoutScene scout = ScoutTests.OpenScout(host);
			ScoutTests.Draw(host, scout, ScoutTests.CLUB_SCOUT);
			ScoutDirectorController director = null;
			Assert.True(host.RunUntil(() => (director = Object.FindObjectOfType<ScoutDirectorController>()) != null && director.gameObject.activeInHierarchy, 20), "no direction");
			SNSPostTrigger trigger = director.GetComponentInChildren<SNSPostTrigger>(true);
			Assert.False(trigger.IsActive);

			trigger.OnPostCaptureClicked();
			host.Frames(10);

			Assert.False(trigger.IsCapturing);
			Assert.Null(Object.FindObjectOfType<SNSPostDialog>());
		}
	}

	// Spreading the word on Twitter from the disciple search of a teacher (level above the
	// disciple limit): the Twitter stand-in refuses the sign-in and the screen shows its sign-in
	// failure; nothing is reported to the server. On LINE the spread is reported: its reward (10
	// coins) is given and the screen waits for LINE's next reward, so a second spread gets none.
	[Fact]
	public void TwitterSpreadWithoutSignInShowsTheSignInFailureAndALineSpreadIsRewardedOnce()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["level"] = 21L;
			host.LogIn();
			host.Enter(SceneChanger.SceneName.INVITE);
			InviteScene scene = Object.FindObjectOfType<InviteScene>();
			Assert.True(scene.e_DiscipleWanted.gameObject.activeSelf);
			Assert.Equal("Disciples: 0", scene.e_DiscipleWanted.e_CurrentDiscipleNum.text);

			scene.e_DiscipleWanted.OnButtonClickTwitter();

			host.Press(host.WaitDialog(TextDataManager.Change("MSG_SNS_D_LOGINFAILED")), BaseDialog.Result.Ok);
			Assert.Null(((IDictionary)host.Server.State["spread_time"])["twitter_spread_release_time"]);

			scene.e_DiscipleWanted.OnButtonClickLine();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_FOLLOWERSCOUT_D_GETPRIZE")) + string.Format(TextDataManager.Change("MSG_COMMON_T_ITEMNAME_NUM"), "Coin", 10)), BaseDialog.Result.Ok);
			Assert.Equal(110L, host.Server.State.User["free_money"]);
			Assert.True(host.RunUntil(() => !scene.e_DiscipleWanted.e_GetAwardText[2].gameObject.activeSelf && scene.e_DiscipleWanted.e_NextTimeText[2].gameObject.activeSelf), "no wait for LINE's next reward");
			scene.e_DiscipleWanted.OnButtonClickLine();
			host.WaitDialog(TextDataManager.Change("MSG_FOLLOWERSCOUT_D_NOPRIZE"));
		}
	}
}
