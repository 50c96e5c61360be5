/*
 * Calls AndroidLogic's pay, login and ad methods and reads the console through Output, because
 * AndroidJavaObject.Call writes each call there with its arguments. Credits are checked on
 * PlayerInfo, the saved file and the labels. The channel decides what PaySuccess does: online, it
 * prints a request to a route for that channel, and offline it credits the product.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

// AndroidLogic: the phone's activity is a stand-in that pays nothing; PaySuccess and SDKLoginSuccess,
// its answers, are called here by the tests' own calls.
public class StoreJobs : GameTest
{
	private static AndroidLogic Android { get { return AndroidLogic.Instance; } }

	public StoreJobs() { Android.Login(); }

	[Fact]
	public void PayHandsTheProductToTheActivityAndCreditsNothing()
	{
		foreach (var (buy, product) in new (Action, string)[] { (() => Android.BuyGold(0), "1001"), (() => Android.BuyGold(2), "1003"), (Android.BuyGoldGift, "1100"), (Android.BuyPhyGift, "1200") })
		{
			// The net box is hidden before each buy, so the Shown check proves that this
			// particular buy opened it.
			ViewMsg.NetBoxEnable(false);
			string output = Output(buy);
			Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.Pay({", output);
			Assert.Contains("\"productID\":\"" + product + "\"", output);
			Assert.True(Shown("NetBox"));
		}
		string body = Output(() => Android.BuyGold(1));
		foreach (string field in new[] { "\"id\":\"" + PlayerInfo.ID, "\"deviceID\":\"", "\"payCode\":\"002\"", "\"productName\":\"150金砖\"", "\"productPrice\":\"1200\"" })
			Assert.Contains(field, body);
		// Nothing has been paid yet, so the gold stays at the new player's 100.
		Assert.Equal(100, PlayerInfo.Gold);
	}

	[Fact]
	public void PaySuccessAsksTheServerOfTheChannelAndResultCreditsOnlyMoreGold()
	{
		Android.BuyGold(0);
		Channel.CurChannel = Channel.ChannelCode.UC;
		Android.PaySuccess("支付成功");
		Assert.Equal("支付成功", Label("Tip/Label"));
		// For each channel, one PaySuccess must print output that contains that channel's route.
		foreach (var (channel, route) in new[] { (Channel.ChannelCode.IOS, "IOS/pay_callback.php"), (Channel.ChannelCode.MIGU, "MiGu/pay_callback.php"), (Channel.ChannelCode.WO, "WO/pay_callback.php"), (Channel.ChannelCode.AiGame, "AiGame/pay_callback.php"), (Channel.ChannelCode.QIHOO, "/Store/GetGold/") })
		{
			Channel.CurChannel = channel;
			Assert.Contains(route, Output(() => Android.PaySuccess("")));
		}
		Assert.Equal(100, PlayerInfo.Gold);

		Android.BuyPhyGift();
		int chicken = PlayerInfo.Chicken;
		// 160 is more than the 100 held, so this Result is applied. It also grants 10 chicken for
		// the phy gift bought just before and sets BuyGift1200.
		Android.Result(new Hashtable { { "gold", 160 }, { "charm", 5 }, { "maxChicken", "1" }, { "plotCool", "0" } });
		Assert.Equal(160, PlayerInfo.Gold);
		Assert.Equal(5, PlayerInfo.Charm);
		Assert.True(PlayerInfo.MaxChicken);
		Assert.Equal(chicken + 10, PlayerInfo.Chicken);
		Assert.Equal(1, PlayerPrefs.GetInt("BuyGift1200"));
		Assert.Equal("160", Label("NavPanel/Top/Gold"));
		Assert.Equal("160", Label("StorePanel/Gold"));
		// 150 is below the 160 now held, so this Result changes neither gold nor charm.
		Android.Result(new Hashtable { { "gold", 150 }, { "charm", 9 }, { "maxChicken", "0" }, { "plotCool", "1" } });
		Assert.Equal(160, PlayerInfo.Gold);
		Assert.Equal(5, PlayerInfo.Charm);
	}

	[Fact]
	public void OfflinePayCreditsTheProduct()
	{
		Channel.CurChannel = Channel.ChannelCode.WO;
		Offline();
		int gold = 100;
		// Each pair is a gold product index and the gold it adds: 100 + 60 = 160, then 310, then
		// 700.
		foreach (var (id, add) in new[] { (0, 60), (1, 150), (2, 390) })
		{
			Android.BuyGold(id);
			Android.PaySuccess("");
			Assert.Equal(gold += add, PlayerInfo.Gold);
		}
		Android.BuyGoldGift();
		Android.PaySuccess("");
		Assert.Equal(gold += 100, SavedInt("gold"));
		Assert.Equal(50, PlayerInfo.Charm);
		Assert.True(PlayerInfo.PlotCool);
		Android.BuyPhyGift();
		Android.PaySuccess("");
		Assert.Equal(gold + 60, PlayerInfo.Gold);
		Assert.True(PlayerInfo.MaxChicken);

		// A price of "500" for product 1001 is refused: the error box shows and the callback must
		// never run.
		HTTPSend.OfflinePay(1001, "500", table => Assert.Fail("credited"));
		Assert.Equal("商品金额不符", Label("MsgBox/Label"));
	}

	[Fact]
	public void SdkLoginHandsOverToTheActivityAndLogsInOnItsAnswer()
	{
		string id = PlayerInfo.ID;
		Channel.CurChannel = Channel.ChannelCode.OPPO;
		Assert.Contains("currentActivity.Login()", Output(Android.Login));
		Assert.Contains("/Login/UserInfo/", Output(() => Android.SDKLoginSuccess(id)));
		Assert.Equal(id, Label("Tip/Label"));
		Assert.Equal(id, PlayerInfo.ID);
	}

	[Fact]
	public void AdsShowOnQihooOnlyAndDebugTipShows()
	{
		// On the GENERAL channel that Restart sets, ShowAD writes nothing to the console.
		Assert.Equal("", Output(() => Android.ShowAD("video")));
		Channel.CurChannel = Channel.ChannelCode.QIHOO;
		Assert.Contains("currentActivity.ShowAD(video)", Output(() => Android.ShowAD("video")));
		Android.DebugTip("debug");
		Assert.Equal("debug", Label("Tip/Label"));
	}

	[Fact]
	public void GetNewCardAddsItsSixFields()
	{
		Hashtable card = HTTPSend.GetNewCard(new Hashtable { { "id", 1 } }, 4);
		// The one entry passed in plus the six added make 7, and chips takes the number passed.
		Assert.Equal(7, card.Count);
		Assert.Equal(4, card["chips"]);
		Assert.True(card.ContainsKey("star"));
	}
}
