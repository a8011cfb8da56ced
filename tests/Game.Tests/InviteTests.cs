using System.Collections;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class InviteTests
{
	// Users of the server's seed: North FC takes disciples, Harbour FC has as many as it may.
	static readonly OtherUser NORTH = new OtherUser { user_id = 4, club_name = "North FC", level = 22, played_at = "2024-01-02 10:00:00" };
	static readonly OtherUser HARBOUR = new OtherUser { user_id = 3, club_name = "Harbour FC", level = 25, played_at = "2024-01-02 10:00:00" };

	// The teacher search of a new player (level 1), and a teacher candidate's panel on it.
	static InvitePanel OpenTeacherSearch(GameHost host, OtherUser teacher, out InviteScene scene)
	{
		host.LogIn();
		host.Enter(SceneChanger.SceneName.INVITE);
		scene = Object.FindObjectOfType<InviteScene>();
		Assert.True(scene.e_TeacherSearch.gameObject.activeSelf);
		Assert.False(scene.e_TeacherAndStudent.gameObject.activeSelf);
		InvitePanel panel = new GameObject("InvitePanel").AddComponent<InvitePanel>();
		panel.SetParam(teacher, 0, null, InvitePanel.PanelType.TEACHER, scene.e_TeacherSearch);
		return panel;
	}

	// Teacher and disciple: a new player asks a teacher from the search; the server records the
	// teacher, and after the confirmation the scene reloads the relation and shows the view of
	// the player's teacher.
	[Fact]
	public void BecomingADiscipleSwitchesTheSceneToTheTeacherView()
	{
		using (GameHost host = new GameHost())
		{
			InviteScene scene;
			InvitePanel panel = OpenTeacherSearch(host, NORTH, out scene);

			panel.OnButtonClickDisciple();
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_PUPILS_D_CHECK"), "North FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_FOLLOWSEARCH_D_FOLLOWING"), "North FC")), BaseDialog.Result.Ok);

			Assert.True(host.RunUntil(() => scene.e_TeacherAndStudent.gameObject.activeSelf));
			Assert.False(scene.e_TeacherSearch.gameObject.activeSelf);
			Assert.Equal(4, InviteManager.Instance.mTeacherUser.user_id);
			Assert.Equal(4L, ((IDictionary)host.Server.State["teacher_user"])["user_id"]);
		}
	}

	// A teacher who has as many disciples as allowed: the server answers MAX_STUDENTS and the
	// panel shows its "no room" dialog; the player stays without a teacher.
	[Fact]
	public void AskingATeacherWithoutRoomShowsTheOverDialog()
	{
		using (GameHost host = new GameHost())
		{
			InviteScene scene;
			InvitePanel panel = OpenTeacherSearch(host, HARBOUR, out scene);

			panel.OnButtonClickDisciple();
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_PUPILS_D_CHECK"), "Harbour FC")), BaseDialog.Result.Yes);

			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_FOLLOWSEARCH_D_OVER"), "Harbour FC"));
			Assert.Null(host.Server.State["teacher_user"]);
			Assert.True(scene.e_TeacherSearch.gameObject.activeSelf);
		}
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
