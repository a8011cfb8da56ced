using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// Achievements (AchievementDialog, AchievementPanelList). Seed: 1 fulfilled (a coach), 2 received,
// 3 at 3 of 10, 4 at 14 of 20.
public class AchievementTests
{
	const int COACH = 301;

	static AchievementDialog Open(GameHost host)
	{
		AchievementDialog achievements = DialogManager.mInstance.CallAchievementListDialog((dialog, result) => { }).GetComponent<AchievementDialog>();
		Assert.True(host.RunUntil(() => achievements.GetDataGetAchievement(1) != null, 10));
		EngineHost.RunFrames(3);
		return achievements;
	}

	// The unclaimed list's panels, top to bottom.
	static AchievementPanelInfo[] Panels(AchievementDialog achievements)
	{
		return achievements.e_UngetPanelList.eScrollView.GetComponentsInChildren<AchievementPanelInfo>()
			.Where(p => p.gameObject.activeInHierarchy).OrderByDescending(p => p.transform.localPosition.y).ToArray();
	}

	// Award: the fulfilled achievement's claim button receives its award, which is reported; it moves
	// to the received ones.
	[Fact]
	public void ReceivingAnAwardGivesItsItems()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			AchievementDialog achievements = Open(host);
			Panels(achievements).First(p => p.e_AchievementId == 1).e_ReceiveButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			BaseDialog award = host.Dialog<BaseDialog>();
			Assert.Contains(ItemDataManager.Get(COACH).name + " x1", award.eMessageText.text);
			award.OnButtonClickOk();
			Assert.True(host.RunUntil(() => achievements.GetDataGetAchievement(1)?.achievement_status == 3, 10));
			IDictionary coaches = LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", COACH);
			Assert.Equal(4L, LocalServer.PlayerState.Long(coaches, "cnt"));
		}
	}

	// Mistake: the award of an achievement already received (it stays listed at the end). The server
	// refuses it (the network error notice), the list stays open and nothing is given again.
	[Fact]
	public void ReceivingAnAwardTwiceIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			AchievementDialog achievements = Open(host);
			Panels(achievements).First(p => p.e_AchievementId == 2).OnClickButton();
			BaseDialog refused = host.Dialog<BaseDialog>();
			refused.OnButtonClickOk();
			EngineHost.RunFrames(5);
			Assert.True(achievements.gameObject.activeInHierarchy);
			IDictionary tickets = LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", 401);
			Assert.Equal(5L, LocalServer.PlayerState.Long(tickets, "cnt"));
		}
	}

	// Texts: the list's title and its two tabs show their texts, not their keys.
	[Fact]
	public void TitleAndTabsShowTheirTexts()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			AchievementDialog achievements = Open(host);
			Assert.Equal(new[] { "Achievements", "In progress", "Completed" },
				new[] { achievements.e_TitleText.text, achievements.e_LabelToggle[0].view.text, achievements.e_LabelToggle[1].view.text });
		}
	}

	// Progress: the unclaimed list shows fulfilled ones first, then the others by progress (14 of 20
	// before 3 of 10), then received ones that no higher one of their category outranks; a row shows
	// its achievement's name, its progress and its item award; a fulfilled row its claim button, a
	// received one its received mark.
	[Fact]
	public void UnclaimedListOrdersByFulfilmentThenProgress()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			AchievementDialog achievements = Open(host);
			Assert.Equal(new[] { 1, 4, 3, 2 }, Panels(achievements).Select(p => p.e_AchievementId).ToArray());
			AchievementPanelInfo row = Panels(achievements)[1];
			Assert.Equal(new[] { AchievementsDataManager.Get(4).name, "14/20", ItemDataManager.Get(801).name + " x2" },
				row.GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text));
			Assert.Equal(0.7f, row.e_ProgressBar.fillAmount, 3);
			AchievementPanelInfo fulfilled = Panels(achievements)[0];
			Assert.Equal(new[] { AchievementsDataManager.Get(1).name, "Claim", ItemDataManager.Get(COACH).name + " x1" },
				fulfilled.GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text));
			AchievementPanelInfo received = Panels(achievements)[3];
			Assert.True(received.e_AlreadyMark.activeInHierarchy);
			Assert.False(received.e_ReceiveButton.activeSelf);
			Assert.Equal("Received", received.e_ReceivedText.text);
			Assert.Equal("on " + LocalTimeZone.ConvertToLocalTime(new DateTime(2024, 1, 3)).ToString("dd/MM/yyyy hh:mm:ss tt"), received.e_AlreadyTime.text);
		}
	}
}
