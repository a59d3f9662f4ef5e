using System.Globalization;
using System.Reflection;
using Billing;
using GoogleMobileAds.Api;
using Marathon;
using Play;
using Xunit;

/// <summary>
/// The coin shop and ads through play's scene, then the rules they rest on: purchases
/// pay only when the store says paid, the free-coin day, the ruby-video cap, the interstitial period.
/// </summary>
public class CoinShopAdsTests
{
	static GameProperty Property { get { return Singleton<GameProperty>.Instance; } }

	static bool BannerShowing()
	{
		AdMobController ads = Singleton<AdMobCenter>.Instance.admobController;
		// The banner is read from AdMobController's private bannerView field by reflection; if
		// that field is renamed, GetField returns null and this line throws.
		BannerView banner = (BannerView)typeof(AdMobController).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
		return banner.IsShowing;
	}

	// A normal round cut short: the zoom and countdown, a second of play, time over, the tally.
	static void PlayRound()
	{
		// "wait 4" covers the zoom and countdown. Lowering maxGameTime to 1 mid-round lets the
		// clock run out, and the last wait leaves time for the tally.
		GameRun.Run("call GameController StartNormalMode", "wait 4", "set GameController maxGameTime 1", "wait 6");
	}

	[Fact]
	public void CoinShopExchangesRubiesBuysThroughStoreAndGivesFreeRewards()
	{
		GameRun.StartOnMain();
		GameRun.Run("call UIController ShowCoinShopNoneIapPanel");
		string screen = GameRun.Show();
		Assert.Contains("nameText: 1,000 coins", screen);
		Assert.Contains("nameText: Free 50 coins", screen);
		Assert.Contains("priceText: FREE", screen);

		// 1,000 coins cost 10 rubies; with none, the confirm leads to the ruby list.
		GameRun.Run("call IapItemCell#0 BuyAction");
		// The player has 0 rubies and the item costs 10, so the confirm turns into an offer to get
		// rubies.
		Assert.Contains("alert: Not enough rubies. Get more rubies? (open)", GameRun.Show());
		GameRun.Run("call AlertView okButtonClicked");
		screen = GameRun.Show();
		// Confirming that offer swaps the shop to the paid list, whose cell 0 is the 10-ruby pack.
		Assert.Contains("nameText: 10 rubies", screen);
		Assert.Contains("priceText: $0.99", screen);
		Assert.Contains("nameText: Remove ads", screen);
		Assert.Contains("priceText: $2.99", screen);

		// The store answers unpaid: nothing granted, the player is told.
		GameRun.Run("call IapItemCell#0 BuyAction");
		screen = GameRun.Show();
		Assert.Contains("alert: The purchase was not completed. (open)", screen);
		// Nothing was approved, so the store answers unpaid and both balances stay 0.
		Assert.Contains("coins 0, rubies 0,", screen);
		GameRun.Run("call AlertView okButtonClicked");

		// The approval covers only the next purchase; the store-purchase test below shows a second
		// buy straight after it is not paid.
		BillingStore.ApproveNextPurchaseForTest();
		GameRun.Run("call IapItemCell#0 BuyAction");
		Assert.Contains("coins 0, rubies 10,", GameRun.Show());

		// Rubies to coins only after the confirm.
		GameRun.Run("call UIController ShowCoinShopNoneIapPanel", "call IapItemCell#0 BuyAction");
		// With 10 rubies the same cell now asks to confirm instead of sending the player to the
		// store.
		Assert.Contains("alert: Buy 1,000 coins? (open)", GameRun.Show());
		GameRun.Run("call AlertView okButtonClicked");
		// The exchange 10 rubies → 1,000 coins leaves rubies at 0.
		Assert.Contains("coins 1000, rubies 0,", GameRun.Show());

		// Free coins once, then by video.
		int videos = RewardBasedVideoAd.ShowCount;
		// Cell 2 is the free 50 coins. The first claim shows no video, so 1000 → 1050 and
		// ShowCount is unchanged.
		GameRun.Run("call IapItemCell#2 BuyAction");
		screen = GameRun.Show();
		Assert.Contains("coins 1050,", screen);
		Assert.Contains("priceText: Watch video", screen);
		Assert.Equal(videos, RewardBasedVideoAd.ShowCount);
		GameRun.Run("call IapItemCell#2 BuyAction");
		// Once the free claim is used, the cell pays by video: one more show, 1050 → 1100.
		Assert.Contains("coins 1100,", GameRun.Show());
		Assert.Equal(videos + 1, RewardBasedVideoAd.ShowCount);

		// Free rubies by video, three a day, the count shown.
		GameRun.Run("call IapItemCell#3 BuyAction");
		// Cell 3 pays one ruby per video. After three tries the button turns off and reads (3/3).
		Assert.Contains("priceText: (1/3)", GameRun.Show());
		GameRun.Run("call IapItemCell#3 BuyAction", "call IapItemCell#3 BuyAction");
		screen = GameRun.Show();
		Assert.Contains("rubies 3,", screen);
		Assert.Contains("priceButton: [off]", screen);
		Assert.Contains("priceText: (3/3)", screen);
	}

	[Fact]
	public void BannerOutsideRoundsInterstitialByRotationRewardedVideosPayAndNoAdsStopsAll()
	{
		GameRun.StartOnMain();
		Assert.True(BannerShowing());
		int interstitials = InterstitialAd.ShowCount;

		GameRun.Run("call GameController StartNormalMode", "wait 4");
		// The banner is hidden while a round is running, comes back on pause and comes back again
		// at game over.
		Assert.False(BannerShowing());
		GameRun.Run("key Escape");
		Assert.Contains("[PausePanel]", GameRun.Show());
		Assert.True(BannerShowing());
		// Setting acquiredCoin to 40 before time runs out makes the round's payout a known number
		// for the bonus check.
		GameRun.Run("call PausePanel BackAction", "wait 4", "set GameController acquiredCoin 40", "set GameController maxGameTime 1", "wait 6");
		Assert.Contains("[GameoverPanel]", GameRun.Show());
		Assert.True(BannerShowing());

		// The game-over video pays the round's coins once more and spends its button.
		int coins = Property.GetCoin();
		GameRun.Run("call GameoverPanel WatchAdForBonusCoin");
		string screen = GameRun.Show();
		Assert.Equal(coins + 40, Property.GetCoin());
		// The round already paid 40, and the video adds the same 40 again, giving 80 on the panel.
		Assert.Contains("coinText: 80", screen);
		Assert.Contains("watchAdButton: [off]", screen);
		Assert.Equal(interstitials, InterstitialAd.ShowCount);

		// Config rotation [3, 2, 3]: the first interstitial after the third round.
		GameRun.Run("call GameController ReloadLevel", "wait 1");
		Assert.True(BannerShowing());
		PlayRound();
		Assert.Equal(interstitials, InterstitialAd.ShowCount);
		GameRun.Run("call GameController ReloadLevel", "wait 1");
		PlayRound();
		Assert.Equal(interstitials + 1, InterstitialAd.ShowCount);
		GameRun.Run("call GameController ReloadLevel", "wait 1");

		// The gamble and instant-bomb videos pay a lucky ticket and a bomb.
		int tickets = Property.GetLuckyTicket();
		int bombs = Property.GetHeroInstantBom();
		GameRun.Run("call UIController ShowGamblePanel", "call GamblePanel WatchAds");
		GameRun.Run("call BuyInstantItemPanel SetActive true", "call BuyInstantItemPanel WatchAD");
		Assert.Equal(tickets + 1, Property.GetLuckyTicket());
		Assert.Equal(bombs + 1, Property.GetHeroInstantBom());

		// No-ads bought: the banner goes, and no interstitial comes any more.
		BillingStore.ApproveNextPurchaseForTest();
		// Cell 2 of the paid list is the no-ads item, as the GetRemoveAds check confirms.
		GameRun.Run("call UIController ShowCoinShopIapPanel", "call IapItemCell#2 BuyAction");
		Assert.True(Property.GetRemoveAds());
		Assert.False(BannerShowing());
		// Four more rounds would pass the rotation's next period, so an interstitial would come
		// here if no-ads were not honoured.
		for (int i = 0; i < 4; i++)
		{
			PlayRound();
			Assert.Contains("[GameoverPanel]", GameRun.Show());
			Assert.False(BannerShowing());
			GameRun.Run("call GameController ReloadLevel", "wait 1");
		}
		Assert.False(BannerShowing());
		Assert.Equal(interstitials + 1, InterstitialAd.ShowCount);
	}

	[Fact]
	public void StorePurchaseGrantsItsItemOnlyWhenPaidAndOnce()
	{
		GameRun.StartOnMain();
		Purchaser purchaser = Host.Find<Purchaser>();
		int tickets = Property.GetHeroDeathModeTicket();
		foreach (string product in new[] { "rubi_60", "death_ticket_5", "no_ads" })
			purchaser.BuyCoinByUniversialType(product);
		Assert.Equal(0, Property.GetRubi());
		Assert.Equal(tickets, Property.GetHeroDeathModeTicket());
		Assert.False(Property.GetRemoveAds());

		BillingStore.ApproveNextPurchaseForTest();
		purchaser.BuyCoinByUniversialType("rubi_60");
		// The approval was used by the first buy, so the second pays nothing and the total stays
		// 60.
		purchaser.BuyCoinByUniversialType("rubi_60");
		Assert.Equal(60, Property.GetRubi());
		BillingStore.ApproveNextPurchaseForTest();
		purchaser.BuyCoinByUniversialType("death_ticket_5");
		Assert.Equal(tickets + 5, Property.GetHeroDeathModeTicket());
		// An approved ticket pack adds its 5 tickets and leaves the rubies alone.
		Assert.Equal(60, Property.GetRubi());
	}

	[Fact]
	public void FreeCoinsComeBackAfterADayAndRubyTriesResetAfterADayOrStayShutWithoutConfig()
	{
		GameRun.StartOnMain();
		FreeRewardController free = Singleton<FreeRewardController>.Instance;
		double now = Singleton<AttendanceController>.Instance.currentUTCTimeStamp;
		Assert.True(free.IsAvaliableGetFreeCoin());
		Property.SetLocalFreeCoinStartTimestamp(now - 23 * 3600);
		// The free coin is back at exactly 24 hours: 23h before now is refused and 24h is allowed.
		Assert.False(free.IsAvaliableGetFreeCoin());
		Property.SetLocalFreeCoinStartTimestamp(now - 24 * 3600);
		Assert.True(free.IsAvaliableGetFreeCoin());
		// Claimed just now under a locale that writes a decimal comma, read under another.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// The timestamp is written under a culture with a decimal comma and read under the
		// restored one. Half a second ago must still read as just claimed.
		Property.SetLocalFreeCoinStartTimestamp(now - 0.5);
		CultureInfo.CurrentCulture = culture;
		Assert.False(free.IsAvaliableGetFreeCoin());

		Property.SetLocalFreeRubiTryCount(3);
		Property.SetLocalFreeRubiStartTimestamp(now - 23 * 3600);
		free.CheckResetingTryCount();
		// At 23 hours the ruby tries are kept at 3; at 24 hours they reset to 0.
		Assert.Equal(3, Property.GetLocalFreeRubiTryCount());
		Property.SetLocalFreeRubiStartTimestamp(now - 24 * 3600);
		free.CheckResetingTryCount();
		Assert.Equal(0, Property.GetLocalFreeRubiTryCount());

		// Even with the tries reset to 0, the cell shows (3/3) when no config has arrived, so ruby
		// videos stay shut.
		Singleton<GameConfigCenter>.Instance.didReceiveConfig = false;
		GameRun.Run("call UIController ShowCoinShopNoneIapPanel");
		Assert.Contains("priceText: (3/3)", GameRun.Show());
	}

	[Fact]
	public void InterstitialFollowsSavedPeriodUntilRotationArrivesAndNeverWithNoAds()
	{
		GameRun.StartOnMain();
		AdMobCenter ads = Singleton<AdMobCenter>.Instance;
		// With the rotation cleared the saved period applies: period 2 over four calls gives 2
		// shows.
		ads.admobController.interstitialADPeriods = null;
		Property.SetLocalInterstitialPeriod(2);
		int shown = InterstitialAd.ShowCount;
		for (int i = 0; i < 4; i++)
			ads.ShowInterstitial();
		Assert.Equal(shown + 2, InterstitialAd.ShowCount);

		Property.SetRemoveAds(true);
		for (int i = 0; i < 4; i++)
			ads.ShowInterstitial();
		ads.HideBottomBanner();
		ads.ShowBottomBanner();
		// Once RemoveAds is set, four more calls show nothing, and ShowBottomBanner leaves the
		// banner hidden.
		Assert.Equal(shown + 2, InterstitialAd.ShowCount);
		Assert.False(BannerShowing());
	}
}
