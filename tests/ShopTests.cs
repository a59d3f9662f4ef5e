/*
 * Drives the item shop's tabs with scripted taps. It checks prices, the wallet, saved levels and
 * ids, and the hero's sprites, then what the next round reads from them. OpenWith starts on the
 * main panel with a chosen wallet. Hunt plays a round automatically and is also used by
 * SettingsTests. Shots counts recent shot effects to tell whether a held or automatic trigger is
 * firing. Each first tab click is followed by closing the tutorial panel.
 */
using System;
using System.Linq;
using Marathon;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop's enchant, costume, gun and balloon tabs, through play's scene; then the
/// rules they rest on (costume unlock by kills, subscription expiry as the shop and hero see it).
/// </summary>
public class ShopTests
{
	static GameProperty Save { get { return Singleton<GameProperty>.Instance; } }

	/// <summary>A start after the tutorial with the attendance diary closed and this wallet.</summary>
	internal static void OpenWith(int coins, int rubies)
	{
		GameRun.StartOnMain();
		// The wallet is set after the start so that the loaded save cannot replace it.
		Save.SetCoin(coins);
		Save.SetRubi(rubies);
	}

	/// <summary>
	/// Plays as a player: each frame a scope with a bird inside it fires; reloads when empty and
	/// closes a new unique bird's panel; until done (asked before each shot) or the round is over.
	/// </summary>
	internal static void Hunt(Func<bool> done)
	{
		GameController gc = Host.Find<GameController>();
		// The loop alternates n between scope 0 and scope 1 on each pass, and ends only when the
		// round reaches GAMEOVER.
		for (int n = 0; gc.gameStatus != GameController.GAMESTATUS.GAMEOVER; n = 1 - n)
		{
			// A pause, such as a new unique bird's panel, is closed with Escape, and 3.5 s covers
			// the resume countdown.
			if (gc.gameStatus == GameController.GAMESTATUS.PAUSE)
				GameRun.Run("key Escape", "wait 3.5");
			if (done())
				return;
			// An empty magazine is refilled directly before the shot check.
			if (gc.BulletCount == 0)
				GameRun.Run("call GameController Reload");
			Transform aim = Host.Find<AimController>(n).transform;
			// A living bird within half the scope's x scale counts as inside the scope: scale 1.5
			// gives 0.75 units.
			if (EngineHost.SceneObjects.Any(go => go.GetComponent<Bird>() != null && go.GetComponent<Bird>().status != Bird.STATUS.DIE
				&& Vector3.Distance(go.transform.position, aim.position) < aim.localScale.x * 0.5f))
				GameRun.Run("call AimController#" + n + " CheckShot");
			// Time advances 0.03 s only after scope 1's turn, so both scopes get a try in each
			// frame.
			if (n == 1)
				GameRun.Run("wait 0.03");
		}
	}

	// Shots fired within the last second: each leaves a hit effect or a miss text for a second.
	static int Shots()
	{
		return EngineHost.SceneObjects.Count(go => go.name == "successShot(Clone)" || go.name == "missText(Clone)");
	}

	[Fact]
	public void UpgradesRaiseTheNextRoundUntilMaxAndShortCoinsLeadToTheCoinShop()
	{
		OpenWith(1200, 0);
		GameRun.Run("call ItemShopPanel NormalTabClick", "call TutorialPanel ExitButtonAction");
		Assert.Contains("reloadSpeedCell.upgradeButtonText: Upgrade 100", GameRun.Show());

		// The first buy of cell #0 costs 100 and raises its next price to 300.
		string screen = GameRun.Run("call NormalItemCell#0 Buy", "show");
		Assert.Contains("reloadSpeedCell.upgradeButtonText: Upgrade 300", screen);
		Assert.Contains("coins 1100,", screen);
		// Two more #0 buys reach max level and turn its button off. The #1 and #2 buys spend
		// exactly the remaining coins.
		screen = GameRun.Run("call NormalItemCell#0 Buy", "call NormalItemCell#0 Buy", "call NormalItemCell#1 Buy", "call NormalItemCell#2 Buy", "show");
		Assert.Contains("reloadSpeedCell.upgradeButtonText: Max level!", screen);
		Assert.Contains("reloadSpeedCell.upgradeButton: [off]", screen);
		Assert.Contains("scopeSizeCell.upgradeButtonText: Upgrade 300", screen);
		Assert.Contains("coins 0,", screen);
		Assert.Equal(3, Save.GetGameTimeLevel());

		// With 0 coins, another buy opens the coin-shop prompt and leaves the level at 1. OK opens
		// the coin shop.
		screen = GameRun.Run("call NormalItemCell#2 Buy", "show");
		Assert.Contains("alert: Not enough coins. Go to the coin shop? (open)", screen);
		Assert.Equal(1, Save.GetReloadCapacityLevel());
		Assert.Contains("[CoinShopPanel]", GameRun.Run("call AlertView okButtonClicked", "show"));

		GameRun.Run("call CoinShopPanel SetActive false");
		// The next round reads the upgrades: 12 bullets, 90 s, and a scope scale of 1.5 × 1.1.
		screen = RoundTests.StartRound() + GameRun.Show();
		Assert.Contains("bullets 12/12,", screen);
		Assert.Equal(90f, Host.Find<GameController>().maxGameTime);
		Assert.Equal(1.5f * 1.1f, Host.Find<AimController>(0).transform.localScale.x, 3);
	}

	[Fact]
	public void CostumeBoughtForCoinsIsWornAndItsBonusCountsInTheNextRound()
	{
		OpenWith(1000, 0);
		GameRun.Run("call ItemShopPanel CostumTabClick", "call TutorialPanel ExitButtonAction");
		// 1003 needs 1002 owned before it can even be chosen.
		Assert.True(Host.Find<CostumeCircleButton>(3).lockImage.gameObject.activeSelf);
		Assert.False(Host.Find<CostumeCircleButton>(1).lockImage.gameObject.activeSelf);

		// Button #1 is costume 1001, priced at 1,000 coins. BuyAction only asks; the coins are
		// spent on OK, which also puts the costume on both hero figures.
		string screen = GameRun.Run("call CostumeCircleButton#1 ClickAction", "show");
		Assert.Contains("rightIapPanel.priceText: 1,000", screen);
		screen = GameRun.Run("call CostumePanel.rightIapPanel BuyAction", "show");
		Assert.Contains("alert: Buy Hunter? (open)", screen);
		Assert.Contains("coins 1000,", screen);
		screen = GameRun.Run("call AlertView okButtonClicked", "show");
		Assert.Contains("rightDetailPanel.titleText: Hunter", screen);
		Assert.Contains("coins 0,", screen);
		Assert.Equal(1001, Save.GetCostumeID());
		Assert.Equal("costume_back_1001", Host.Find<Hero>().backCostume.sprite.name);
		Assert.Equal("costume_front_1001", Host.Find<FigureHero>().frontCostumeAtMain.sprite.name);
		// The owned default costume can be worn again, and then 1001 once more for the round.
		GameRun.Run("call CostumeCircleButton#0 ClickAction");
		// 1006 is the default costume that is already owned.
		Assert.Equal(1006, Save.GetCostumeID());
		GameRun.Run("call CostumeCircleButton#1 ClickAction");

		RoundTests.StartRound();
		GameController gc = Host.Find<GameController>();
		// The round is played until the kills have earned at least 50 coins, and the saved coins
		// are read mid-round.
		Hunt(() => gc.acquiredCoin >= 50);
		int paid = Save.GetCoin();
		// At the end the costume adds 10% of the kills' coins to what the round paid.
		screen = GameRun.Run("wait 70", "show");
		Assert.Contains("coinCostumeBonusText: +10%", screen);
		// After the round the bonus is acquiredCoin / 10 in integer division: 55 kill coins add 5.
		Assert.Equal(paid + gc.acquiredCoin / 10, Save.GetCoin());
		Assert.Contains("coinText: " + Util.ToFormattedThousands(Save.GetCoin()), screen);
	}

	[Fact]
	public void GunBoughtForRubiesIsEquippedAndAutoShotFiresWhileHeldInRage()
	{
		OpenWith(0, 30);
		GameRun.Run("call ItemShopPanel GunTabClick", "call TutorialPanel ExitButtonAction");
		// Gun buttons: #0 the default 5001 (always usable), #2 the auto rifle 5003.
		Assert.False(Host.Find<AccessaryCircleButton>(0).lockMark.activeSelf);
		Assert.True(Host.Find<AccessaryCircleButton>(2).lockMark.activeSelf);
		// Button #2 costs all 30 rubies. The buy equips 5003 and unlocks the button.
		string screen = GameRun.Run("call AccessaryCircleButton#2 ClickAction", "call GunPanel.rightIapPanel BuyAction", "show");
		Assert.Contains("alert: Buy Auto Rifle? (open)", screen);
		screen = GameRun.Run("call AlertView okButtonClicked", "show");
		Assert.Contains("rightDetailPanel.titleText: Auto Rifle", screen);
		Assert.Contains("rubies 0,", screen);
		Assert.False(Host.Find<AccessaryCircleButton>(2).lockMark.activeSelf);
		Assert.Equal(5003, Save.GetHeroGunID());
		Assert.Equal("gun_front_5003", Host.Find<FigureHero>().frontGunAtMain.sprite.name);

		RoundTests.StartRound();
		GameController gc = Host.Find<GameController>();
		// Rage starts within 1.5 s of filling the gauge, and no shots happen until a trigger is
		// held.
		GameRun.Run("set GameController RageScore 10", "wait 1.5");
		Assert.Equal(GameController.GAMESTATUS.RAGEMODE, gc.gameStatus);
		Assert.Equal(0, Shots());
		// A scope hidden and shown again still fires.
		GameRun.Run("call AimController#0 SetActive false", "call AimController#0 SetActive true", "call AimController#0 OnPointDown", "wait 0.5");
		// Holding the trigger for 0.5 s with this gun leaves at least five shot effects, so it
		// fires repeatedly while held.
		Assert.True(Shots() >= 5);
		// After release plus 1.1 s, every earlier effect has lapsed, so a count of 0 means nothing
		// fired after release.
		GameRun.Run("call AimController#0 OnPointerUp", "wait 1.1");
		Assert.Equal(0, Shots());
	}

	[Fact]
	public void BalloonsReplaceOnePerTargetShowOnTheHeroAndRaiseBirdChances()
	{
		OpenWith(4000, 20);
		GameRun.Run("call ItemShopPanel AccessaryTabClick", "call TutorialPanel ExitButtonAction");
		// Balloon buttons #0–2: 7001 (rare birds, coins), 7002 (item birds, rubies), 7003 (rare birds, coins).
		Assert.True(Host.Find<AccessaryCircleButton>(0).lockMark.activeSelf);
		GameRun.Run("call AccessaryCircleButton#0 ClickAction", "call AccessaryPanel.rightIapPanel BuyAction", "call AlertView okButtonClicked",
			"call AccessaryCircleButton#1 ClickAction", "call AccessaryPanel.rightIapPanel BuyAction", "call AlertView okButtonClicked");
		Hero hero = Host.Find<Hero>();
		Assert.True(hero.balloonLeftObject.activeSelf && hero.balloonRightObject.activeSelf);
		Assert.Equal("balloon_7002", Host.Find<FigureHero>().balloonRightSprite.sprite.name);

		string screen = GameRun.Run("call AccessaryCircleButton#2 ClickAction", "call AccessaryPanel.rightIapPanel BuyAction", "call AlertView okButtonClicked", "show");
		// Buying 7003 spends exactly what was left of both currencies.
		Assert.Contains("coins 0, rubies 0,", screen);
		Assert.Contains("rightDetailPanel.titleText: " + "Gold Balloon", screen);
		Assert.False(Host.Find<AccessaryCircleButton>(2).lockMark.activeSelf);
		// 7003 took 7001's place (same target); two balloons still show.
		Assert.Equal(new long[] { 7002, 7003 }, Singleton<BalloonController>.Instance.ballonList.Cast<long>().OrderBy(x => x));
		Assert.True(hero.balloonLeftObject.activeSelf && hero.balloonRightObject.activeSelf);

		RoundTests.StartRound();
		GameController gc = Host.Find<GameController>();
		// With 7002 and 7003 worn, the round reads a unique bird weight of 0.4 and an item bird
		// weight of 1.3.
		Assert.Equal(0.4f, gc.uniqueBirdWeight, 3);
		Assert.Equal(1.3f, gc.itemBirdWeight, 3);
	}

	[Fact]
	public void KillsPastACostumesOpenConditionUnlockItFreeWithTheNewMark()
	{
		OpenWith(0, 0);
		GameRun.Run("call ItemShopPanel CostumTabClick", "call TutorialPanel ExitButtonAction");
		Assert.False(Host.Find<ItemShopPanel>().costumeNewmark.activeSelf);
		// 1002 opens at 20 kills.
		Save.SetKilledBirds(19);
		RoundTests.StartRound();
		Hunt(() => Save.GetKilledBirds() >= 20);
		// The round is run out, and the unlock is seen after ReloadLevel: no coins are taken, and
		// the costume tab's new mark is on.
		GameRun.Run("wait 70");
		int coins = Save.GetCoin();
		GameRun.Run("call GameController ReloadLevel", "wait 1");
		Assert.True(Singleton<CostumeController>.Instance.Contains(1002));
		Assert.Equal(coins, Save.GetCoin());
		Assert.True(Host.Find<ItemShopPanel>().costumeNewmark.activeSelf);

		// Choosing button #2, which is 1002, clears the new mark.
		string screen = GameRun.Run("call ItemShopPanel CostumTabClick", "call CostumeCircleButton#2 ClickAction", "show");
		Assert.False(Host.Find<ItemShopPanel>().costumeNewmark.activeSelf);
		Assert.Contains("rightDetailPanel.titleText: " + "Ranger", screen);
		// Owning 1002 lets 1003 be chosen.
		Assert.False(Host.Find<CostumeCircleButton>(3).lockImage.gameObject.activeSelf);
	}

	[Fact]
	public void ExpiredGunAndBalloonAreOffTheHeroAndLockedInTheShopAtTheNextStart()
	{
		OpenWith(0, 50);
		// Fifty rubies buy gun 5003 and balloon #4, and both are kept as subscriptions.
		GameRun.Run("call ItemShopPanel GunTabClick", "call TutorialPanel ExitButtonAction",
			"call AccessaryCircleButton#2 ClickAction", "call GunPanel.rightIapPanel BuyAction", "call AlertView okButtonClicked",
			"call ItemShopPanel AccessaryTabClick", "call TutorialPanel ExitButtonAction",
			"call AccessaryCircleButton#4 ClickAction", "call AccessaryPanel.rightIapPanel BuyAction", "call AlertView okButtonClicked");
		Assert.Equal(5003, Save.GetHeroGunID());
		Assert.True(Host.Find<FigureHero>().ballonAccessary.activeSelf);

		// Days later both subscriptions have run out.
		long past = (long)Singleton<SubscriptionController>.Instance.CurrentUTCTime() - 60;
		// Both entries expired a minute ago. The restart in the same data folder checks them,
		// returns the gun to the default 5001 and hides the balloon.
		Save.SetSubscriptionItemsJsonstring("[{\"id\":5003,\"expire\":" + past + "},{\"id\":7002,\"expire\":" + past + "}]");
		Host.Start(Application.persistentDataPath, GameRun.ServerUrl);
		Assert.Equal(5001, Save.GetHeroGunID());
		Assert.Equal("gun_front_5001", Host.Find<FigureHero>().frontGunAtMain.sprite.name);
		Assert.False(Host.Find<FigureHero>().ballonAccessary.activeSelf);

		// The expired gun is locked again and shows its price of 30.
		string screen = GameRun.Run("call ItemShopPanel GunTabClick", "call AccessaryCircleButton#2 ClickAction", "show");
		Assert.True(Host.Find<AccessaryCircleButton>(2).lockMark.activeSelf);
		Assert.Contains("rightIapPanel.priceText: 30", screen);

		RoundTests.StartRound();
		Assert.False(Host.Find<Hero>().ballonAccessary.activeSelf);
		// With the default gun back, holding a trigger in rage fires nothing.
		GameRun.Run("set GameController RageScore 10", "wait 1.5", "call AimController#0 OnPointDown", "wait 0.5");
		Assert.Equal(0, Shots());
	}
}
