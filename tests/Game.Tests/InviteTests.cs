using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class InviteTests
{
	// COMMUNITY › TEACHERDISCIPLE from TOP's footer: the menu reads the relation, then the scene opens.
	static InviteScene OpenInvite(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.TOP);
		host.Settle();
		TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickFooterMenu", (int)MenuCommon.FOOTER_MENUS.COMMUNITY);
		TitleSteps.Send("e_FooterSubMenu[" + (int)MenuCommon.FOOTER_MENUS.COMMUNITY + "]/animCtrl", "OnAnimationFinish");
		// The first tap brings the panel to the middle, the next one opens it.
		int frame = 0;
		Assert.True(host.RunUntil(() =>
		{
			if (++frame % 30 == 0 && SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP && !SceneChanger.Instance.IsSceneChanging
				&& !DialogManager.mInstance.IsNetworkAccess)
			{
				TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickCommunity", (int)MenuCommon.SUBMENU_COMMUNITY_PANELS.TEACHERDISCIPLE);
			}
			return SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.INVITE && !SceneChanger.Instance.IsSceneChanging;
		}, 20), "no invite scene");
		return Object.FindObjectOfType<InviteScene>();
	}

	// The teacher search of a new player (level 1): one row for each club that may teach the player
	// (Rival FC, Harbour FC with as many disciples as it may take, North FC).
	static InviteScene OpenTeacherSearch(GameHost host)
	{
		host.LogIn(GameHost.SeenEveryGuide);
		InviteScene scene = OpenInvite(host);
		Assert.True(scene.e_TeacherSearch.gameObject.activeSelf);
		Assert.False(scene.e_TeacherAndStudent.gameObject.activeSelf);
		Assert.True(host.RunUntil(() => scene.e_TeacherSearch.e_Content.childCount == 3));
		host.Frames(2);
		return scene;
	}

	// Teacher and disciple: a new player asks a teacher from the search's row; the server records
	// the teacher, and after the confirmation the scene reloads the relation and shows the view of
	// the player's teacher, with the teacher's disciples counting the player.
	[Fact]
	public void BecomingADiscipleSwitchesTheSceneToTheTeacherView()
	{
		using (GameHost host = new GameHost())
		{
			InviteScene scene = OpenTeacherSearch(host);

			Assert.True(Program.Command("send e_TeacherSearch/e_Content/e_PanelPrefab(Clone)@3 OnButtonClickDisciple"));
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_PUPILS_D_CHECK"), "North FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_FOLLOWSEARCH_D_FOLLOWING"), "North FC")), BaseDialog.Result.Ok);

			Assert.True(host.RunUntil(() => scene.e_TeacherAndStudent.gameObject.activeSelf));
			Assert.False(scene.e_TeacherSearch.gameObject.activeSelf);
			Assert.Equal(4, InviteManager.Instance.mTeacherUser.user_id);
			Assert.Equal(4L, ((IDictionary)host.Server.State["teacher_user"])["user_id"]);
			Assert.True(host.RunUntil(() => scene.e_TeacherAndStudent.e_TeacherPanelText[(int)TeacherAndStudent.TeacherType.DISCIPLE].text == "1"), "the teacher's disciples do not count the player");
		}
	}

	// A teacher who has as many disciples as allowed: the server answers MAX_STUDENTS and the
	// panel shows its "no room" dialog; the player stays without a teacher.
	[Fact]
	public void AskingATeacherWithoutRoomShowsTheOverDialog()
	{
		using (GameHost host = new GameHost())
		{
			InviteScene scene = OpenTeacherSearch(host);

			Assert.True(Program.Command("send e_TeacherSearch/e_Content/e_PanelPrefab(Clone)@2 OnButtonClickDisciple"));
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_PUPILS_D_CHECK"), "Harbour FC")), BaseDialog.Result.Yes);

			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_FOLLOWSEARCH_D_OVER"), "Harbour FC"));
			Assert.Null(host.Server.State["teacher_user"]);
			Assert.True(scene.e_TeacherSearch.gameObject.activeSelf);
		}
	}

	// The teacher's side (level 21, North FC a disciple): the disciple's row (no button to become a
	// disciple) shows its dismiss and cheer buttons with their labels; a cheer sets the wait before the
	// next one, so the row hides its cheer button and shows the wait; the disciple dismissed leaves the
	// list.
	[Fact]
	public void ACheeredDiscipleWaitsForTheNextCheerAndADismissedOneLeaves()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(ATeacherOfNorthFC);
			DiscipleWanted disciples = OpenInvite(host).e_DiscipleWanted;
			Assert.True(host.RunUntil(() => disciples.e_ScrollRect.content.childCount == 1));
			InvitePanel row = disciples.e_ScrollRect.content.GetChild(0).GetComponent<InvitePanel>();
			Assert.True(row.e_CheerButton.activeSelf);
			// The row shows the disciple's club, and its dismiss and cheer buttons with their labels.
			Assert.Equal(new[] { "North FC", TextDataManager.Change("MSG_FOLLOWERLIST_B_UNFOLLOWER"), TextDataManager.Change("MSG_FOLLOWERLIST_B_SUPPORT") },
				new[] { row.e_ClubName, row.e_DiscipleCancelButtonText, row.e_CheerButtonText }.Where(text => text.gameObject.activeInHierarchy).Select(text => text.text));
			Assert.False(row.e_DiscipleButton.activeInHierarchy || row.e_LimitTimeText.gameObject.activeInHierarchy);

			TitleSteps.Send("e_DiscipleWanted/e_ScrollRect/Content/InvitePanel(Clone)", "OnButtonClickCheer");
			// The cheer's award (teacher_awards), told before and given after.
			string award = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_ITEMNAME_NUM"), "Club Money", 100);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_YELL_D_COMPLETE_GIVE"), "North FC") + award), BaseDialog.Result.Ok);
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_YELL_D_COMPLETE_GET") + award), BaseDialog.Result.Ok);

			Assert.True(host.RunUntil(() => disciples.e_ScrollRect.content.childCount == 1 && !disciples.e_ScrollRect.content.GetChild(0).GetComponent<InvitePanel>().e_CheerButton.activeSelf));
			row = disciples.e_ScrollRect.content.GetChild(0).GetComponent<InvitePanel>();
			Assert.True(row.e_LimitTimeObject.activeSelf);
			Assert.True(row.e_LimitTimeText.gameObject.activeInHierarchy && !row.e_CheerButtonText.gameObject.activeInHierarchy);

			TitleSteps.Send("e_DiscipleWanted/e_ScrollRect/Content/InvitePanel(Clone)", "OnButtonClickDiscipleCancel");
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_FOLLOWERLIST_D_UNFOLLOWER"), "North FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_FOLLOWINFO_D_EXCOMMUNICATION")), BaseDialog.Result.Ok);

			Assert.True(host.RunUntil(() => disciples.e_ScrollRect.content.childCount == 0));
			Assert.Empty(host.Server.State.List("student_users"));
		}
	}

	// The teacher's side with one disciple taken: all his disciples count it, the teacher award of one
	// disciple reaches the present box, and the screen offers the next award (3 disciples).
	[Fact]
	public void ATeacherAwardReachedGoesToThePresentBox()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(ATeacherOfNorthFC);
			DiscipleWanted disciples = OpenInvite(host).e_DiscipleWanted;

			Assert.True(host.RunUntil(() => disciples.e_ScrollRect.content.childCount == 1));
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_FOLLOWERLIST_T_TOTALEFOLLOWER2"), 1), disciples.e_TotalDiscipleNum.text);
			Assert.Contains(host.Server.State.List("user_boxes"), box => LocalServer.PlayerState.Long((IDictionary)box, "target_value") == 601);
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_FOLLOWERSCOUT_T_AWARD_CONDITIONS"), 3), disciples.e_AwardConditionText.text);
		}
	}

	// The player at level 21, a teacher with North FC as his disciple.
	static void ATeacherOfNorthFC(LocalServer.PlayerState state)
	{
		GameHost.SeenEveryGuide(state);
		state.User["level"] = 21L;
		state.List("student_users").Add(new Dictionary<string, object> { { "other_user", new Dictionary<string, object> { { "user_id", 4L }, { "club_name", "North FC" }, { "level", 5L }, { "played_at", "2024-01-02 10:00:00" } } }, { "cheer_release_time", null } });
	}

	// Who may take a player as disciple: only while the player is below LIMIT_DISCIPLE_LEVEL (20)
	// and the other club has reached it.
	[Fact]
	public void ATeacherMustHaveReachedTheDiscipleLimitLevel()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Assert.True(FriendList.OtherUserUtil.IsCanEnrolling(new OtherUser { level = 20 }));
			Assert.False(FriendList.OtherUserUtil.IsCanEnrolling(new OtherUser { level = 19 }));
			Assert.False(FriendList.OtherUserUtil.IsCanEnrolling(null));
			GameStateManager.mUserData.mValue.level = 20;
			Assert.False(FriendList.OtherUserUtil.IsCanEnrolling(new OtherUser { level = 30 }));
		}
	}
}
