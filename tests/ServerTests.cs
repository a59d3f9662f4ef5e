/*
 * Launches the app with Host.Start against GameRun.ServerUrl and checks what the server's config,
 * coupon codes, the attendance diary and the connect reward do to saved GameProperty values and to
 * the screen. Property reads the GameProperty singleton on each access. Now is the current Unix
 * time in whole seconds. Several tests restart Host in the same folder to act as a later launch,
 * so values set between two starts are what the next start reads.
 */
using System;
using Marathon;
using Play;
using Xunit;

/// <summary>
/// The config at start, coupons, attendance and the connect reward, through play's
/// scene against the game-server stand-in.
/// </summary>
public class ServerTests
{
	static GameProperty Property
	{
		get { return Singleton<GameProperty>.Instance; }
	}

	static int Now
	{
		// Now is truncated to int, the same unit the saved timestamps are compared in below.
		get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	[Fact]
	public void ConfigAtStartOverwritesSettingsCountsConnectRewardsAndOpensTheDiaryOnANewDay()
	{
		string dir = GameRun.NewFolder();
		Host.Start(dir, GameRun.ServerUrl);
		// A new folder starts from an empty save. The first start skips the tutorial and claims
		// day 1, so later starts begin from a known attendance state.
		GameRun.Run("call TutorialScene SkipTutorial", "wait 1", "call AttendanceCell#0 OnClick", "call AlertView okButtonClicked");

		// The same day: no diary, and a last connect of just now pays no connect reward.
		Property.SetConnectRewardCount(0);
		// Restarting in the same folder acts as a later launch on the same day. The last connect
		// is just now, so no reward accrues.
		Host.Start(dir, GameRun.ServerUrl);
		Assert.DoesNotContain("[AttendancePanel]", GameRun.Show());
		Assert.Equal(0, Property.GetConnectRewardCount());

		// Ten minutes and a day later, with other settings saved: the config replaces them.
		Property.SetLastConnectTimestamp(Now - 600);
		// The last connect was 600 s ago and attendance started a day ago. The bird and period
		// settings are set to values away from the config's, so that the replacement can be seen.
		Property.SetLocalAttendanceStartTimestamp(Now - 86400);
		Property.SetLocalBombBirdProbability(0.9);
		Property.SetLocalCoinBirdProbability(0.5);
		Property.SetLocalRageBirdProbability(0.9);
		Property.SetLocalTimeBirdProbability(0.9);
		Property.SetLocalGamblePeriod(9);
		Property.SetLocalInterstitialPeriod(9);
		Host.Start(dir, GameRun.ServerUrl);
		string screen = GameRun.Show();

		Assert.Equal(0.3f, Property.GetLocalBombBirdProbability());
		Assert.Equal(1f, Property.GetLocalCoinBirdProbability());
		Assert.Equal(0.4f, Property.GetLocalRageBirdProbability());
		Assert.Equal(0.3f, Property.GetLocalTimeBirdProbability());
		Assert.Equal(3, Property.GetLocalGamblePeriod());
		Assert.Equal(3, Property.GetLocalInterstitialPeriod());
		Assert.Equal(0.3f, Singleton<GameConfigCenter>.Instance.itemBirdProbabilityDic[101]);
		Assert.Equal("https://example.com/fanpage", Singleton<GameConfigCenter>.Instance.fanpageURL);
		// One connect reward is stored per 120 s since the last connect, so 600 s gives 5. The
		// last-connect time then moves to about now.
		Assert.Equal(600 / 120, Property.GetConnectRewardCount());
		Assert.InRange(Property.GetLastConnectTimestamp(), Now - 60, Now);

		// A day later the diary opens: day 2's button is on and day 3's stays off.
		Assert.Contains("[AttendancePanel]", screen);
		Assert.DoesNotContain("day2.button: [off]", screen);
		Assert.Contains("day3.button: [off]", screen);
	}

	[Fact]
	public void CouponsPayOnceLocallyOrThroughTheServer()
	{
		GameRun.StartAfterTutorial();
		// The diary opened after the tutorial is closed so that the coupon panel can be reached.
		GameRun.Run("call AttendancePanel SetActive false");
		// Coupon 9 was redeemed in an earlier version and has left the table since.
		Property.SetUsedCouponListJsonString("[9]");
		string screen = GameRun.Run("call CouponPanel SetActive true", "show");
		// With the input field empty, the submit button is off.
		Assert.Contains("submitButton: [off]", screen);

		int coins = Property.GetCoin();
		// welcome100 is in the local coupon table, so 100 coins are paid at once and id 1 is
		// appended after the old 9.
		screen = GameRun.Run("text CouponPanel inputField welcome100", "call CouponPanel VerifyCoupon", "show");
		Assert.DoesNotContain("submitButton: [off]", screen);
		Assert.Contains("alert: You got 100 coins! (open)", screen);
		Assert.Equal(coins + 100, Property.GetCoin());
		Assert.Equal("[9,1]", Property.GetUsedCouponListJsonString());

		// The same code again is refused using the used list, and pays nothing.
		screen = GameRun.Run("call AlertView okButtonClicked", "call CouponPanel VerifyCoupon", "show");
		Assert.Contains("alert: This coupon has already been used. (open)", screen);
		Assert.Equal(coins + 100, Property.GetCoin());

		// Codes not in couponInfo go to the server stand-in.
		int rubies = Property.GetRubi();
		// The server reply arrives within the 0.1 s wait. A successful reply pays 10 rubies and
		// clears the input field.
		screen = GameRun.Run("call AlertView okButtonClicked", "text CouponPanel inputField SRVRUBI10", "call CouponPanel VerifyCoupon", "wait 0.1", "show");
		Assert.Contains("alert: You got 10 rubies! (open)", screen);
		Assert.Contains("inputField: \"\"", screen);
		Assert.Equal(rubies + 10, Property.GetRubi());

		// The server also refuses a code it has already redeemed, and answers an unknown code with
		// the invalid message.
		screen = GameRun.Run("call AlertView okButtonClicked", "text CouponPanel inputField SRVRUBI10", "call CouponPanel VerifyCoupon", "wait 0.1", "show");
		Assert.Contains("alert: This coupon has already been used. (open)", screen);
		screen = GameRun.Run("call AlertView okButtonClicked", "text CouponPanel inputField NOSUCHCODE", "call CouponPanel VerifyCoupon", "wait 0.1", "show");
		Assert.Contains("alert: This coupon is not valid. (open)", screen);
		// With the server out of reach the player is told, and the wait ends.
		screen = GameRun.Run("call AlertView okButtonClicked", "set WebClientCenter baseURL http://127.0.0.1:1", "call CouponPanel VerifyCoupon", "wait 1", "show");
		// With nothing answering at that address, the request fails within 1 s. The error alert
		// shows, the activity indicator is gone, and the wallet is unchanged.
		Assert.Contains("alert: Network error. Please try again. (open)", screen);
		Assert.DoesNotContain("[ActivityIndicatorController]", screen);
		Assert.Equal(rubies + 10, Property.GetRubi());
		Assert.Equal(coins + 100, Property.GetCoin());
	}

	[Fact]
	public void AttendancePaysTheNextDayAfterTheAlertAndAsksBeforeLeavingUnclaimed()
	{
		GameRun.StartAfterTutorial();
		// Leaving with today's reward unclaimed asks first. Cancel keeps the diary open, with day
		// 2 still off.
		string screen = GameRun.Run("call AttendancePanel BackAction", "show");
		Assert.Contains("alert: You have not claimed today's reward. Close anyway? (open)", screen);
		screen = GameRun.Run("call AlertView cancelButtonClicked", "show");
		Assert.Contains("[AttendancePanel]", screen);
		Assert.Contains("day2.button: [off]", screen);

		int coins = Property.GetCoin();
		// Tapping day 1 records the attendance and shows the alert, but the coins are only paid
		// when OK is pressed.
		screen = GameRun.Run("call AttendanceCell#0 OnClick", "show");
		Assert.Contains("alert: You got 100 coins! (open)", screen);
		Assert.Equal(coins, Property.GetCoin());
		Assert.Equal(1, Property.GetLocalAttendanceDays());

		screen = GameRun.Run("call AlertView okButtonClicked", "wait 0.5", "show");
		Assert.Equal(coins + 100, Property.GetCoin());
		Assert.DoesNotContain("[AttendancePanel]", screen);
		// The first cell's check mark stays on after the panel has closed.
		Assert.True(Host.Find<AttendanceCell>(0).checkMark.activeSelf);
	}

	[Fact]
	public void ConnectRewardPaysCoinsOrARubyPerStoredReward()
	{
		GameRun.StartAfterTutorial();
		GameRun.Run("call AttendancePanel SetActive false");
		GameConfigCenter config = Singleton<GameConfigCenter>.Instance;
		Property.SetConnectRewardCount(2);
		int coins = Property.GetCoin(), rubies = Property.GetRubi();

		// A rubiDropRatio of 0 makes the reward 50 coins, and each tap spends one of the two
		// stored rewards.
		config.rubiDropRatio = 0;
		string screen = GameRun.Run("call MainPanel RewardButtonAction", "show");
		Assert.Contains("coinText: " + (coins + 50), screen);
		Assert.Equal(1, Property.GetConnectRewardCount());

		// A rubiDropRatio of 1000 makes the second reward one ruby instead, with no coins.
		config.rubiDropRatio = 1000;
		screen = GameRun.Run("call MainPanel RewardButtonAction", "show");
		Assert.Contains("rubiText: " + (rubies + 1), screen);
		Assert.Equal(coins + 50, Property.GetCoin());
		Assert.Equal(0, Property.GetConnectRewardCount());

		// With no stored reward left, a tap pays nothing and the count stays at 0.
		GameRun.Run("call MainPanel RewardButtonAction");
		Assert.Equal(coins + 50, Property.GetCoin());
		Assert.Equal(rubies + 1, Property.GetRubi());
		Assert.Equal(0, Property.GetConnectRewardCount());
	}
}
