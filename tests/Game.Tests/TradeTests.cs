using System.Collections;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TradeTests
{
	// A footballer of the seed's player who is in no deck.
	const long FREE_FOOTBALLER = 8;

	// The trade scene of a player who has seen its guide: the partner list, then the trade window
	// opened from the seed's one friend (Rival FC).
	static CanvasTrade OpenTradeWithTheFriend(GameHost host)
	{
		host.LogIn();
		SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("trade_guide_end");
		host.Enter(SceneChanger.SceneName.TRADE);
		TradeScene scene = Object.FindObjectOfType<TradeScene>();
		Assert.True(host.RunUntil(() => scene.e_CanvasFriend.e_Content.childCount == 1));
		scene.e_CanvasFriend.e_Content.GetChild(0).GetComponent<FriendList.FriendImageWindow>().OnClickYes();
		Assert.True(host.RunUntil(() => scene.e_CanvasTrade.gameObject.activeSelf));
		host.Frames(3);
		return scene.e_CanvasTrade;
	}

	// Trade: a footballer offered to a friend; the server holds the offer and marks him as on
	// trade, the reply's footballers reach the player's data, the window reports the offer and
	// goes back to the top.
	[Fact]
	public void OfferingAFootballerToAFriendMarksHimAsOnTrade()
	{
		using (GameHost host = new GameHost())
		{
			CanvasTrade trade = OpenTradeWithTheFriend(host);
			trade.AddSendPlayer(new TradePlayerInfo(GameStateManager.mOwnedFootballerData.mValue[FREE_FOOTBALLER]));

			trade.OnClickYesButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_TRADE_D_TRADESTART")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADEAPPLYCOMPLETION"), "Rival FC")), BaseDialog.Result.Ok);

			IDictionary offer = (IDictionary)host.Server.State["trade"];
			Assert.Equal(2L, ((IDictionary)offer["other_user"])["user_id"]);
			Assert.True(GameStateManager.mOwnedFootballerData.mValue[FREE_FOOTBALLER].IsTrade());
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP));
		}
	}

	// An offer without a footballer: the window refuses it with its own dialog and sends nothing.
	[Fact]
	public void AnOfferWithoutAFootballerIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			CanvasTrade trade = OpenTradeWithTheFriend(host);

			trade.OnClickYesButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_TRADE_D_TRADESTART")), BaseDialog.Result.Yes);

			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADESETTINGNOT")));
			Assert.Null(host.Server.State["trade"]);
		}
	}
}
