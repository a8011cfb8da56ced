using System.Collections;
using Network;
using UnityEngine;
using Xunit;
using Served = LocalServer.PlayerState;

public class PlayerListTests
{
	// The footballer whose bonus points are spent: a reserve defender of the club (owned id 8).
	const long FOOTBALLER = 8;

	static AllocateWindow OpenAllocateWindow(long footballerId, out Player player)
	{
		player = new GameObject("Player").AddComponent<FieldPlayer>();
		player.SetParameter(GameStateManager.mOwnedFootballerData.mValue[footballerId]);
		AllocateWindow window = AllocateWindow.InstantiateAllocateWindow();
		window.Init(player, null);
		return window;
	}

	// Bonus points: two points raised on finishing and one on speed in the bonus point window and
	// confirmed are sent with MessageAssignBonusPoints; the server and the client's footballer both
	// hold the new abilities and the points left.
	[Fact]
	public void AssigningBonusPointsRaisesTheAbilities()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OwnedFootballerData before = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			int finish = before.ability_finish, speed = before.ability_speed, points = before.ability_bonus_point;
			Player player;
			AllocateWindow window = OpenAllocateWindow(FOOTBALLER, out player);
			window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SHOOT].OnClickPlusButton();
			window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SHOOT].OnClickPlusButton();
			window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SPEED].OnClickPlusButton();

			window.OnClickDecideButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_PLAYERLIST_D_STATUS_01")), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => window == null));

			OwnedFootballerData after = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			Assert.Equal(finish + 2, after.ability_finish);
			Assert.Equal(speed + 1, after.ability_speed);
			Assert.Equal(points - 3, after.ability_bonus_point);
			Assert.Equal(points - 3, player.mAllocatablePt);
			IDictionary served = Served.Find(host.Server.State.List("user_footballers"), "id", FOOTBALLER);
			Assert.Equal(finish + 2, Served.Long(served, "ability_finish"));
			Assert.Equal(points - 3, Served.Long(served, "ability_bonus_point"));
		}
	}

	// More bonus points than the footballer has: the window raises the ability only while points
	// are left, so seven presses with five points send five.
	[Fact]
	public void BonusPointsBeyondThoseHeldAreNotAssigned()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OwnedFootballerData before = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			int finish = before.ability_finish, points = before.ability_bonus_point;
			Player player;
			AllocateWindow window = OpenAllocateWindow(FOOTBALLER, out player);
			for (int i = 0; i < points + 2; i++)
			{
				window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SHOOT].OnClickPlusButton();
			}

			window.OnClickDecideButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_PLAYERLIST_D_STATUS_01")), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => window == null));

			IDictionary served = Served.Find(host.Server.State.List("user_footballers"), "id", FOOTBALLER);
			Assert.Equal(finish + points, Served.Long(served, "ability_finish"));
			Assert.Equal(0, Served.Long(served, "ability_bonus_point"));
			Assert.Equal(0, GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER].ability_bonus_point);
		}
	}

	// The bonus point window's OK stays locked while nothing is newly assigned: a point taken back
	// locks it again, and an ability cannot go below the bonus it had when the window opened.
	[Fact]
	public void TheBonusPointWindowSendsOnlyNewlyAssignedPoints()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Player player;
			AllocateWindow window = OpenAllocateWindow(FOOTBALLER, out player);
			AllocateParam finish = window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SHOOT];
			Assert.True(window.e_OkLockButton.mLocked);

			finish.OnClickMinusButton();
			Assert.True(window.e_OkLockButton.mLocked);
			finish.OnClickPlusButton();
			Assert.False(window.e_OkLockButton.mLocked);
			finish.OnClickMinusButton();
			Assert.True(window.e_OkLockButton.mLocked);
			finish.OnClickMinusButton();
			finish.OnClickPlusButton();
			Assert.False(window.e_OkLockButton.mLocked);
		}
	}
}
