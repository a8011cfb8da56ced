using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginBonusTests
{
	// The day's bonus the server holds for the player: day 1 of five, two coaches (items.csv 301) and
	// five coins (the coin item, FREE_MONEY_ITEM_ID).
	static Dictionary<string, object> DayOneBonus()
	{
		return new Dictionary<string, object> {
			{ "get_login_bonus_day", 1L },
			{ "login_bonus_five_days", new List<object> {
				new Dictionary<string, object> {
					{ "login_day", 1L },
					{ "login_bonus_items", new List<object> {
						new Dictionary<string, object> { { "target_type", 2L }, { "target_value", 301L }, { "cnt", 2L } },
						new Dictionary<string, object> { { "target_type", 2L }, { "target_value", 9002L }, { "cnt", 5L } },
					} },
				},
			} },
		};
	}

	// The assistant's pages (the bonus, then its items): a tap on the window for each, until TOP.
	static void TapOnToTop(GameHost host)
	{
		TapOnUntil(host, () => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP);
	}

	// The assistant's window tapped on (every 30 frames while it shows) until the condition holds.
	static void TapOnUntil(GameHost host, System.Func<bool> until)
	{
		int frame = 0;
		Assert.True(host.RunUntil(() =>
		{
			if (++frame % 30 == 0 && GameObject.Find("eSecretaryWindow") != null)
			{
				TitleSteps.Send("eSecretaryWindow", "OnButtonClick");
			}
			return until();
		}));
	}

	// The first login of the day brings the bonus: the login bonus scene shows it (the day's panel
	// its day, and its items' rows their names and counts), and a tap on the assistant's window goes
	// on to TOP, whose header shows the coins it gave.
	[Fact]
	public void TheDaysFirstLoginShowsTheBonusThenTop()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State["login_bonuses"] = DayOneBonus();
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LOGIN_BONUS));
			Assert.Null(host.Server.State["login_bonuses"]);
			Assert.Equal("Here is today's login bonus.", TitleSteps.TextOf("eSecretaryWindow/eSecretaryText"));
			Assert.Equal("1", TitleSteps.TextOf("eDailyBonus(Clone)/eDayText"));
			string row = "eDailyBonus(Clone)/eLayout/eBonusItem(Clone)/";
			Assert.Equal(new[] { "Coach", "2", "Coin", "5" }, new[] { row + "eName@1", row + "eNum@1", row + "eName@2", row + "eNum@2" }
				.Select(target => Program.Find(target).GetComponent<UnityEngine.UI.Text>().text));
			TapOnToTop(host);
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_PointText") == "Coins 105"));
			Assert.Equal(3L + 2L, LocalServer.PlayerState.Long(LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", 301L), "cnt"));
		}
	}

	// A day whose items hold a footballer (target type 1, pc_footballers.csv 3): the assistant's next
	// page names him beside the coins, and its taps go on to TOP.
	[Fact]
	public void ADayWithAFootballerShowsTheAssistantsLineAndLeavesTheBonus()
	{
		using (GameHost host = new GameHost())
		{
			Dictionary<string, object> bonus = DayOneBonus();
			List<object> items = (List<object>)((Dictionary<string, object>)((List<object>)bonus["login_bonus_five_days"])[0])["login_bonus_items"];
			items[0] = new Dictionary<string, object> { { "target_type", 1L }, { "target_value", 3L }, { "cnt", 1L } };
			host.Server.State["login_bonuses"] = bonus;
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LOGIN_BONUS));
			TitleSteps.Frames(host, 30);
			TitleSteps.Send("eSecretaryWindow", "OnButtonClick");
			TitleSteps.Frames(host, 30);
			Assert.Equal("Footballer: Player Stone (2020)\nCoin x5", TitleSteps.TextOf("eSecretaryWindow/eSecretaryText"));
			TapOnToTop(host);
		}
	}

	// A special (day 2 of 7, beside the day's bonus) whose next day holds nine items: after the day's
	// and today's special pages, the next day's panel lays them out in its two rows, five and four (the row threshold, three, is reached), none left out.
	[Fact]
	public void ASpecialsNineNextDayItemsShowInTwoRows()
	{
		using (GameHost host = new GameHost())
		{
			List<object> next = new List<object>();
			for (long cnt = 1; cnt <= 9; cnt++)
			{
				next.Add(new Dictionary<string, object> { { "target_type", 2L }, { "target_value", 9002L }, { "cnt", cnt } });
			}
			host.Server.State["login_bonuses"] = DayOneBonus();
			host.Server.State["login_specials"] = new List<object> {
				new Dictionary<string, object> {
					{ "name", "Winter Special" }, { "login_day", 2L }, { "last_day", 7L },
					{ "start_at", "2026-12-01 00:00:00" }, { "end_at", "2026-12-31 00:00:00" },
					{ "login_special_items", new List<object> { new Dictionary<string, object> { { "target_type", 2L }, { "target_value", 9002L }, { "cnt", 3L } } } },
					{ "login_special_next_items", next },
					{ "login_special_last_items", new List<object>() },
				},
			};
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LOGIN_BONUS));
			Login.SpecialNextItem panel = UnityEngine.Object.FindObjectOfType<LoginBonusScene>().eLoginBonusWindow.eSpecialNextBonus.eSpecialNextItem;
			TapOnUntil(host, () => panel.gameObject.activeInHierarchy);
			Assert.Equal(new[] { 5, 4 }, panel.eSubLayout.Select(row => row.transform.childCount));
		}
	}

	// A later login the same day: the bonus was received, the login goes straight to TOP.
	[Fact]
	public void ALaterLoginTheSameDayHasNoBonus()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Assert.False(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.LOGIN_BONUS));
		}
	}
}
