/*
 * Calls the game's singleton rule classes in-process, without scripted taps: CSV parsing,
 * encrypted prefs, tutorials, subscriptions, bird levels, death-mode tiers, costume and balloon
 * ownership, and attendance. The assembly attribute turns off parallel runs for every test class
 * in the assembly. This matters because all of them share the same singletons, PlayerPrefs and
 * scene through GameRun and Host. xUnit builds a new instance for each test, so the constructor's
 * fresh start runs before every test, and state set in one test does not reach the next.
 */
using System;
using System.IO;
using System.Linq;
using Marathon;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Rules of the classes the jobs rest on, called in-process the way the game calls them.
/// </summary>
public class RuleTests
{
	public RuleTests()
	{
		GameRun.StartFresh();
	}

	static int DataRows(string file)
	{
		// Counts a resources CSV's data rows: the header is skipped and blank or whitespace-only
		// lines are not counted. For example, a header, two rows and a trailing empty line give 2.
		return File.ReadAllLines(Path.Combine(EngineHost.ResourcesPath, file)).Skip(1).Count(l => l.Trim().Length > 0);
	}

	[Fact]
	public void CsvGridFeedsEveryParserAllItsRows()
	{
		Assert.Equal(DataRows("costumeInfo.csv"), Singleton<CostumeInfoParser>.Instance.infoDic.Count);
		Assert.Equal(DataRows("gunInfo.csv"), Singleton<GunInfoParser>.Instance.infoDic.Count);
		Assert.Equal(DataRows("accessaryInfo.csv"), Singleton<AccessaryInfoParser>.Instance.infoDic.Count);
		Assert.Equal(DataRows("couponInfo.csv"), Singleton<CouponInfoParser>.Instance.infos.Count);
		UniqueBirdInfoParser birds = Singleton<UniqueBirdInfoParser>.Instance;
		int events = 0;
		while (birds.GetEventBird(events) != null) events++;
		Assert.Equal(DataRows("uniqueBirdInfo.csv"), birds.infos.Count + birds.itemBirdInfos.Count + events);

		// The grid is indexed [column, row]. The quoted field keeps its comma and newline and
		// turns each doubled quote into one. The blank line is dropped, so "2,3" lands in row 2,
		// and the row bound comes out as 3.
		string[,] grid = CSVReader.SplitCsvGrid("a,b\r\n1,\"x, \"\"y\"\"\nz\"\n\n2,3\n");
		Assert.Equal(3, grid.GetUpperBound(1));
		Assert.Equal("x, \"y\"\nz", grid[1, 1]);
		Assert.Equal("3", grid[1, 2]);
	}

	[Fact]
	public void EncryptedPrefsRoundTripAndRejectTamperedValues()
	{
		GameProperty property = Singleton<GameProperty>.Instance;
		// The keys field is static and every later read uses it, so the game's keys are saved here
		// and put back at the end.
		string[] gameKeys = EncryptedPlayerPrefs.keys;
		EncryptedPlayerPrefs.keys = new string[] { "k1", "k2" };
		EncryptedPlayerPrefs.SetInt("t_int", 42);
		EncryptedPlayerPrefs.SetFloat("t_float", 0.25f);
		EncryptedPlayerPrefs.SetString("t_string", "hello");
		EncryptedPlayerPrefs.SetBool("t_bool", true);
		Assert.Equal(42, EncryptedPlayerPrefs.GetInt("t_int", 0));
		Assert.Equal(0.25f, EncryptedPlayerPrefs.GetFloat("t_float", 0));
		Assert.Equal("hello", EncryptedPlayerPrefs.GetString("t_string", ""));
		Assert.True(EncryptedPlayerPrefs.GetBool("t_bool", false));
		// A key that was never written returns the given default, here 7.
		Assert.Equal(7, EncryptedPlayerPrefs.GetInt("t_missing", 7));

		// A plain PlayerPrefs write under the same name bypasses the encryption, so GetInt rejects
		// the value and returns the default.
		PlayerPrefs.SetString("t_int", "9999");
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("t_int", -1));

		// With a different key set, the stored string no longer checks out, and the default comes
		// back.
		EncryptedPlayerPrefs.keys = new string[] { "other" };
		Assert.Equal("none", EncryptedPlayerPrefs.GetString("t_string", "none"));
		EncryptedPlayerPrefs.keys = gameKeys;
	}

	[Fact]
	public void TutorialTypesCompleteOnceAndNoneIsAlwaysDone()
	{
		TutorialController tutorials = Singleton<TutorialController>.Instance;
		// NONE reports complete before anything is done. Completing a type twice is harmless and
		// marks only that type.
		Assert.True(tutorials.IsCompleteTutorial(TutorialController.TYPE.NONE));
		Assert.False(tutorials.IsCompleteTutorial(TutorialController.TYPE.COSTUME_TAP));
		tutorials.CompleteTutorial(TutorialController.TYPE.COSTUME_TAP);
		tutorials.CompleteTutorial(TutorialController.TYPE.COSTUME_TAP);
		Assert.True(tutorials.IsCompleteTutorial(TutorialController.TYPE.COSTUME_TAP));
		Assert.False(tutorials.IsCompleteTutorial(TutorialController.TYPE.REWARD_TAP));
		// Tutorial types and tutorial-scene phases are separate enums, and this pins ENCHANT_TAP
		// and RAGE_DESCRIPTION to different values.
		Assert.NotEqual((int)TutorialController.TYPE.ENCHANT_TAP, (int)TutorialScene.PHASE.RAGE_DESCRIPTION);
	}

	[Fact]
	public void SubscriptionIsActiveUntilItsExpiry()
	{
		SubscriptionController subscriptions = Singleton<SubscriptionController>.Instance;
		double now = subscriptions.CurrentUTCTime();
		// An entry that expired 10 s ago is inactive, and so is an id with no entry at all.
		Singleton<GameProperty>.Instance.SetSubscriptionItemsJsonstring("[{\"id\":5002,\"expire\":" + (long)(now - 10) + "}]");
		Assert.False(subscriptions.IsActiveItem(5002));
		Assert.False(subscriptions.IsActiveItem(5003));

		subscriptions.AddSubscription(5002, 7);
		Assert.True(subscriptions.IsActiveItem(5002));
		// Adding 7 days to an expired item counts from now. Adding 7 more to an active item
		// extends from its expiry, and the single entry at index 0 is updated in place. The stored
		// expiry should therefore be 14 × 86400 = 1,209,600 s ahead, within 5 s.
		subscriptions.AddSubscription(5002, 7);
		string json = Singleton<GameProperty>.Instance.GetSubscriptionItemsJsonstring();
		long expire = (long)LitJson.JsonMapper.ToObject(json)[0]["expire"];
		Assert.InRange(expire - now, 14 * 86400 - 5, 14 * 86400 + 5);
	}

	[Fact]
	public void BirdLevelUpSpendsHuntsAndRaisesTheBonus()
	{
		BirdLevelController levels = Singleton<BirdLevelController>.Instance;
		string bird = "rule_bird";
		// Nine hunts are not enough for a level-up, but fifteen are. The level-up spends 10 of
		// them and leaves 5, and the next level asks for 12.
		for (int i = 0; i < 9; i++) levels.HuntBird(bird);
		Assert.False(levels.CanLevelup(bird));
		for (int i = 0; i < 6; i++) levels.HuntBird(bird);
		Assert.True(levels.CanLevelup(bird));
		levels.Levelup(bird);
		Assert.Equal(2, levels.GetLevel(bird));
		Assert.Equal(5, levels.GetHuntBird(bird));
		Assert.Equal(12, levels.NumberOfBirdForLevelup(bird));
		// A bird never hunted sits at the base bonus, so a level-2 bird must pay more.
		Assert.True(levels.BonusRate(bird) > levels.BonusRate("unhunted_bird"));
	}

	[Fact]
	public void DeathModeTiersAdvanceAndStopAtTheLast()
	{
		DeathModeCenter center = Singleton<DeathModeCenter>.Instance;
		// Reset puts rewardIndex back to the first tier, which gives reward 0 with the next tier
		// at 5 hunts. The second tier gives 1 and asks for 10.
		center.Reset();
		Assert.Equal(0, center.CurrentReward());
		Assert.Equal(5, center.NextHuntCount());
		center.rewardIndex++;
		Assert.Equal(1, center.CurrentReward());
		Assert.Equal(10, center.NextHuntCount());
		// On the last tier there is no next tier, so both next values are 0. A final Reset leaves
		// the center at its first tier.
		center.rewardIndex = center.rewards.Count - 1;
		Assert.Equal(0, center.NextHuntCount());
		Assert.Equal(0, center.NextReward());
		center.Reset();
	}

	[Fact]
	public void CostumesAreOwnedOnceAndBalloonsOnePerTarget()
	{
		CostumeController costumes = Singleton<CostumeController>.Instance;
		int before = costumes.CountBuyItems;
		// Adding an owned costume again creates no second entry, so the bought count grows by one.
		costumes.AddItem(1001, true);
		costumes.AddItem(1001, true);
		Assert.True(costumes.Contains(1001));
		Assert.Equal(before + 1, costumes.CountBuyItems);

		BalloonController balloons = Singleton<BalloonController>.Instance;
		balloons.RemoveAllItem();
		// 7001 and 7003 share a target, so adding 7003 replaces 7001, while 7002 has its own
		// target.
		balloons.AddItem(7001, true);
		balloons.AddItem(7002, true);
		balloons.AddItem(7003, true);
		Assert.False(balloons.Contains(7001));
		Assert.True(balloons.Contains(7002));
		Assert.True(balloons.Contains(7003));
		// Reloading from the saved JSON gives the same two balloons, so the replacement was
		// written to the save.
		balloons.LoadFromJsonstring();
		Assert.Equal(2, balloons.ballonList.Count);
	}

	[Fact]
	public void AttendanceShowsOncePerCalendarDay()
	{
		GameObject panelObject = Play.Host.Find<AttendancePanel>().gameObject;
		// The panel is hidden first so that activeSelf shows whether CheckShowingDiary opened it.
		panelObject.SetActive(false);
		AttendanceController attendance = Singleton<AttendanceController>.Instance;
		GameProperty property = Singleton<GameProperty>.Instance;
		int now = (int)Singleton<SubscriptionController>.Instance.CurrentUTCTime();
		attendance.currentUTCTimeStamp = now;
		property.SetLocalAttendanceDays(1);
		property.SetLocalAttendanceStartTimestamp(now);
		// With attendance started at this same timestamp on day 1, the diary stays shut.
		attendance.CheckShowingDiary();
		Assert.False(panelObject.activeSelf);

		attendance.currentUTCTimeStamp = now + 86400;
		// One day later, the diary opens for the next day.
		attendance.CheckShowingDiary();
		Assert.True(panelObject.activeSelf);
		panelObject.SetActive(false);

		attendance.currentUTCTimeStamp = now + 5 * 86400;
		// Five days later it opens too, and the attendance day count goes back to 0.
		attendance.CheckShowingDiary();
		Assert.True(panelObject.activeSelf);
		Assert.Equal(0, property.GetLocalAttendanceDays());
	}
}
