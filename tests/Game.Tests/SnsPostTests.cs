using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SnsPostTests
{
	// A screen's post button: the trigger its anchor attaches (as the scout and cup screens do).
	static SNSPostTrigger AttachTrigger()
	{
		GameObject screen = new GameObject("Screen");
		new GameObject("Anchor").AddComponent<SNSPostTriggerAnchor>().transform.SetParent(screen.transform, false);
		return SNSPostTriggerAnchor.AttachPostTrigger(screen);
	}

	// Posting a screenshot to Facebook: nobody is signed in (the Facebook stand-in refuses every
	// sign-in), so the post dialog ends in its sign-in error and the post button is free again.
	[Fact]
	public void FacebookPostWithoutSignInEndsInTheSignInError()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			SNSPostTrigger trigger = AttachTrigger();

			trigger.OnPostCaptureClicked();

			BaseDialog error = host.WaitDialog(TextDataManager.Change("MSG_SNS_POST_LOGIN_ERROR"));
			Assert.True(trigger.IsCapturing);
			host.Press(error, BaseDialog.Result.Ok);
			Assert.False(trigger.IsCapturing);
		}
	}

	// The post button while the screen hides it: a tap starts nothing.
	[Fact]
	public void HiddenPostButtonStartsNothing()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			SNSPostTrigger trigger = AttachTrigger();
			trigger.IsActive = false;

			trigger.OnPostCaptureClicked();
			host.Frames(10);

			Assert.False(trigger.IsCapturing);
			Assert.Null(Object.FindObjectOfType<SNSPostDialog>());
		}
	}

	// Spreading the word on Twitter from the disciple search of a teacher (level above the
	// disciple limit): the Twitter stand-in refuses the sign-in and the screen shows its sign-in
	// failure; nothing is reported to the server.
	[Fact]
	public void TwitterSpreadWithoutSignInShowsTheSignInFailure()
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

			host.WaitDialog(TextDataManager.Change("MSG_SNS_D_LOGINFAILED"));
			Assert.Null(host.Server.State["spread_time"]);
		}
	}
}
