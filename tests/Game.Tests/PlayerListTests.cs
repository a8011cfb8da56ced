using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Network;
using UnityEngine;
using Xunit;
using Served = LocalServer.PlayerState;

public class PlayerListTests
{
	// The footballer whose bonus points are spent: a reserve defender of the club (owned id 8).
	const long FOOTBALLER = 8;

	// The player list, entered as its menu enters it, once each of the club's players has his panel.
	static PlayerList OpenList(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.PLAYER_LIST);
		PlayerList list = SceneChanger.Instance.GetScene(SceneChanger.SceneName.PLAYER_LIST).GetComponent<PlayerListScene>().ePlayerList;
		Assert.True(host.RunUntil(() => Names(list).Length == GameStateManager.mOwnedFootballerData.mValue.Count && !Names(list).Contains("")), "the list did not show the club");
		return list;
	}

	// The list's panels, top to bottom.
	static PlayerListPanel[] Panels(PlayerList list)
	{
		List<PlayerListPanel> panels = new List<PlayerListPanel>();
		foreach (Transform row in list.ePanelManager.eScroll.eContentPanel.transform)
		{
			if (row.gameObject.activeSelf)
			{
				panels.Add(row.GetComponent<PlayerListPanel>());
			}
		}
		return panels.ToArray();
	}

	// The names the list's panels show, top to bottom.
	static string[] Names(PlayerList list)
	{
		return Panels(list).Select(panel => panel.eInfo.eNameText.text).ToArray();
	}

	// A tap on the footballer's panel (his name on it) opens his profile.
	static ProfileWindow OpenProfile(GameHost host, PlayerList list, long footballerId)
	{
		string name = GameStateManager.mOwnedFootballerData.mValue[footballerId].commonData.name;
		EngineHost.Tap(Panels(list).First(panel => panel.eInfo.eNameText.text.Contains(name)).gameObject);
		ProfileWindow shown = null;
		Assert.True(host.RunUntil(() => (shown = UnityEngine.Object.FindObjectOfType<ProfileWindow>()) != null && shown.gameObject.activeInHierarchy, 10), "no profile");
		return shown;
	}

	// The footballer's profile; its allocate button opens the bonus point window.
	static AllocateWindow OpenAllocateWindow(GameHost host, PlayerList list, long footballerId, out ProfileWindow profile)
	{
		ProfileWindow shown = OpenProfile(host, list, footballerId);
		Assert.True(shown.eAllocateButton.activeSelf);
		shown.OnButtonClickAllocate();
		AllocateWindow window = null;
		Assert.True(host.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<AllocateWindow>()) != null, 10), "no bonus point window");
		host.Frames(2);
		profile = shown;
		return window;
	}

	// The sort window's decide button with the sort type and direction toggled on: the list is shown
	// again in the new order (rarity, lowest first, puts the rarity 1 players on top; highest first
	// the rarity 3 players).
	[Theory]
	[InlineData(PlayerSort.Define.SortRole.Up, 1)]
	[InlineData(PlayerSort.Define.SortRole.Down, 3)]
	public void TheSortWindowOrdersTheList(PlayerSort.Define.SortRole role, int topRarity)
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			PlayerList list = OpenList(host);
			Assert.False(list.e_TextSearchNotFind.e_Text.gameObject.activeInHierarchy);	// the club's list finds footballers
			SortBy(host, list, PlayerSort.Define.SortType.Rare, role);

			Assert.Null(UnityEngine.Object.FindObjectOfType<PlayerSort.SortManager>());
			int[] rarities = Panels(list).Select(panel => GameStateManager.mOwnedFootballerData.mValue[panel.mPlayer.mNumberInTheClub].commonData.rarity_id).ToArray();
			Assert.Equal(GameStateManager.mOwnedFootballerData.mValue.Count, rarities.Length);
			Assert.Equal(topRarity, rarities[0]);
			Assert.Equal(role == PlayerSort.Define.SortRole.Up ? rarities.OrderBy(r => r) : rarities.OrderByDescending(r => r), rarities);
		}
	}

	// The list's sort window: a sort type and its direction chosen, then its decide button.
	static void SortBy(GameHost host, PlayerList list, PlayerSort.Define.SortType type, PlayerSort.Define.SortRole role)
	{
		list.OnClickSortBtn();
		PlayerSort.SortManager sort = null;
		Assert.True(host.RunUntil(() => (sort = UnityEngine.Object.FindObjectOfType<PlayerSort.SortManager>()) != null
			&& sort.eSortWindow.eScroll.eContentPanel.transform.childCount == PlayerSort.Define.SortTypeAll, 10), "no sort window");

		sort.eSortWindow.eScroll.GetItemObject((int)type).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
		sort.eSortWindow.eToggles[(int)role].isOn = true;
		sort.OnClickDecide();
		host.Frames(2);
	}

	// The sort by toughness, highest first: the field players come in the order of their
	// toughness (the seed's 55, 50 and 45).
	[Fact]
	public void TheSortByToughnessOrdersTheFieldPlayers()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			PlayerList list = OpenList(host);
			SortBy(host, list, PlayerSort.Define.SortType.Toughness, PlayerSort.Define.SortRole.Down);

			int[] toughness = Panels(list).Select(panel => panel.mPlayer.GetComponent<FieldPlayer>()).Where(player => player != null).Select(player => player.mToughness).ToArray();
			Assert.Equal(new[] { 55, 50, 45 }, toughness.Distinct());
			Assert.Equal(toughness.OrderByDescending(t => t), toughness);
		}
	}

	// Two footballers' profiles opened in turn from the list: each header shows its own footballer's
	// level (of the rarity's highest) and experience (of the level's), Anchor at Lv 3 with 100 of
	// 250, then Spark at Lv 2 with 50 of 150; the abilities' names label the field player's rows.
	[Fact]
	public void EachProfileShowsItsOwnFootballersLevelAndExperience()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				GameHost.SeenEveryGuide(state);
				IDictionary anchor = Served.Find(state.List("user_footballers"), "id", 8);
				anchor["level"] = 3L;
				anchor["level_experience"] = 100L;
				IDictionary spark = Served.Find(state.List("user_footballers"), "id", 14);
				spark["level"] = 2L;
				spark["level_experience"] = 50L;
			});
			PlayerList list = OpenList(host);
			ProfileWindow profile = OpenProfile(host, list, 8);
			Assert.Equal("Lv.3/10", profile.eHeader.eLv.eLvText.text);
			Assert.Equal("100/250", profile.eHeader.eLv.eNeedEXPText.text);
			Assert.True(host.RunUntil(() => profile.eStatus.eLabel.eField.GetComponentInChildren<UnityEngine.UI.Text>().text == TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_01"), 10), "no ability names");
			profile.OnButtonClickClose();
			Assert.True(host.RunUntil(() => profile == null, 10));

			profile = OpenProfile(host, list, 14);
			Assert.Equal("Lv.2/10", profile.eHeader.eLv.eLvText.text);
			Assert.Equal("50/150", profile.eHeader.eLv.eNeedEXPText.text);
		}
	}

	// The list on the screen is its footballers' panels, each holding its footballer: no blank panel
	// (the panel template) to tap into an empty profile.
	[Fact]
	public void EachPanelShownHoldsAFootballer()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			OpenList(host);
			Assert.All(UnityEngine.Object.FindObjectsOfType<PlayerListPanel>(), panel => Assert.NotNull(panel.mPlayer));
		}
	}

	// A club of 23 footballers: the list makes its 20 panels; a finger's swipe up the list moves it
	// to its end, its last panels show the 21st to 23rd footballers and the one past them shows none.
	[Fact]
	public void ASwipeUpTheListShowsTheFootballersPastItsPanels()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				GameHost.SeenEveryGuide(state);
				for (long id = 19; id <= 23; id++)
				{
					Dictionary<string, object> copy = new Dictionary<string, object>((IDictionary<string, object>)Served.Find(state.List("user_footballers"), "id", FOOTBALLER));
					copy["id"] = id;
					state.List("user_footballers").Add(copy);
				}
			});
			host.Enter(SceneChanger.SceneName.PLAYER_LIST);
			PlayerList list = SceneChanger.Instance.GetScene(SceneChanger.SceneName.PLAYER_LIST).GetComponent<PlayerListScene>().ePlayerList;
			ScrollPlayerGridViewControl scroll = list.ePanelManager.eScroll;
			Assert.True(host.RunUntil(() => scroll.mLength == 23 && Names(list).Length == 20 && !Names(list).Contains("")), "the list did not show the club");
			Player[] last = { scroll.GetPlayer(20), scroll.GetPlayer(21), scroll.GetPlayer(22) };
			Assert.Empty(Panels(list).Select(panel => panel.mPlayer).Intersect(last));

			EngineHost.Swipe(Panels(list)[0].gameObject, new Vector2(0f, 600f), 3);
			host.Frames(1);
			Assert.Equal(last, Panels(list).Skip(16).Take(3).Select(panel => panel.mPlayer));
			Assert.False(Panels(list)[19].eInfo.eNameText.gameObject.activeInHierarchy);
		}
	}

	// Bonus points: from the player list, the footballer's profile opens the bonus point window;
	// two points raised on finishing and one on speed and confirmed are sent with
	// MessageAssignBonusPoints; the server and the client's footballer both hold the new abilities
	// and the points left, and the profile shows the points left.
	[Fact]
	public void AssigningBonusPointsRaisesTheAbilities()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			OwnedFootballerData before = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			int finish = before.ability_finish, speed = before.ability_speed, points = before.ability_bonus_point;
			ProfileWindow profile;
			AllocateWindow window = OpenAllocateWindow(host, OpenList(host), FOOTBALLER, out profile);
			window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SHOOT].OnClickPlusButton();
			window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SHOOT].OnClickPlusButton();
			window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SPEED].OnClickPlusButton();
			// The header's total (a field player's twelve abilities) goes up by the points given.
			Assert.Equal(string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_PARAM_NUM"), before.GetTotal() + 3), window.eHeader.eTotalText.text);
			// He had nothing beyond his master's abilities (the client adds the two): the finishing
			// row's bonus is the two points alone.
			Assert.Equal(string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_STUTAS_01_02"), 2), window.eFpParam[(int)AllocateWindow.PLAYER_PARAM.SHOOT].eBonusText.text);

			window.OnClickDecideButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_PLAYERLIST_D_STATUS_01")), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => window == null));

			OwnedFootballerData after = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			Assert.Equal(finish + 2, after.ability_finish);
			Assert.Equal(speed + 1, after.ability_speed);
			Assert.Equal(points - 3, after.ability_bonus_point);
			Assert.Equal((points - 3).ToString(), profile.eStatus.eBadge.eText.text);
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
			host.LogIn(GameHost.SeenEveryGuide);
			OwnedFootballerData before = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			int finish = before.ability_finish, points = before.ability_bonus_point;
			ProfileWindow profile;
			AllocateWindow window = OpenAllocateWindow(host, OpenList(host), FOOTBALLER, out profile);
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
			host.LogIn(GameHost.SeenEveryGuide);
			ProfileWindow profile;
			AllocateWindow window = OpenAllocateWindow(host, OpenList(host), FOOTBALLER, out profile);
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
