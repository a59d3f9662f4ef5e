using System.Collections.Generic;
using System.Linq;
using Marathon;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// The collection tab with bird levels, and the prize wheel, through play's
/// scene; then the wheel's rule (the roll picks the slot, the box and what it pays).
/// </summary>
public class CollectionWheelTests
{
	static GameProperty Save { get { return Singleton<GameProperty>.Instance; } }

	static List<Bird> Flying()
	{
		return EngineHost.SceneObjects.Select(go => go.GetComponent<Bird>()).Where(b => b != null && b.status != Bird.STATUS.DIE).ToList();
	}

	[Fact]
	public void CollectionShowsCaughtBirdsTheEggAndItemBirdsAndLevelUpPaysInTheNextRound()
	{
		ShopTests.OpenWith(0, 0);
		// Earlier rounds caught bird04 (the first unique bird) and hunted it ten times.
		Save.SetUniqueBirdCount(4);
		for (int i = 0; i < 10; i++)
			Singleton<BirdLevelController>.Instance.HuntBird("bird04");

		string screen = GameRun.Run("call ItemShopPanel CollectionTabClick", "call TutorialPanel ExitButtonAction", "show");
		// Newest first: the next bird as an egg, bird04, then the item birds.
		List<CircleUniqueBirdItem> cells = Enumerable.Range(0, 7).Select(n => Host.Find<CircleUniqueBirdItem>(n)).ToList();
		Assert.Equal(new[] { "bird05", "bird04", "item_bomb", "item_coin", "item_rage", "item_time", "item_key" }, cells.Select(c => c.uniqueBirdModel.id));
		Assert.True(cells[0].lockButton.gameObject.activeSelf);
		Assert.True(cells[1].button.gameObject.activeSelf && cells[1].upMark.activeSelf);
		Assert.Contains("birdLevelupPanel.titleText: ?", screen);

		screen = GameRun.Run("call CircleUniqueBirdItem#1 LoadBird", "show");
		Assert.Contains("birdLevelupPanel.titleText: Golden Oriole", screen);
		Assert.Contains("birdLevelupPanel.huntText: 10/10", screen);
		Assert.DoesNotContain("levelupButton: [off]", screen);
		screen = GameRun.Run("call BirdLevelupPanel Levelup", "show");
		Assert.Contains("birdLevelupPanel.levelText: Lv.2", screen);
		Assert.Contains("birdLevelupPanel.huntText: 0/12", screen);
		Assert.Contains("birdLevelupPanel.bonusText: +5%", screen);
		Assert.Contains("birdLevelupPanel.levelupButton: [off]", screen);
		Assert.False(cells[1].upMark.activeSelf);
		Assert.Contains("\"lv\":2", Save.GetBirdsLevelJsonstring());

		// In the next round a kill of bird04 pays its 30 coins with the level's 5%.
		RoundTests.StartRound();
		GameController gc = Host.Find<GameController>();
		List<Bird> flying = new List<Bird>();
		int coin = 0, paid = 0;
		ShopTests.Hunt(() =>
		{
			List<Bird> killed = flying.Where(b => b.status == Bird.STATUS.DIE).ToList();
			if (killed.Count == 1 && killed[0].Model.id == "bird04")
				paid = gc.acquiredCoin - coin;
			flying = Flying();
			coin = gc.acquiredCoin;
			return paid > 0;
		});
		Assert.Equal(31, paid);
	}

	[Fact]
	public void WheelSpendsATicketAndPaysTheBoxAdsAndKeyBirdsGiveTickets()
	{
		ShopTests.OpenWith(0, 0);
		string screen = GameRun.Run("call ItemShopPanel GamebleTabClick", "call TutorialPanel ExitButtonAction", "show");
		Assert.Contains("tryCountText: 1", screen);
		Assert.Contains("watchAdsButton: [off]", screen);

		screen = GameRun.Run("call GamblePanel PlayRoulette", "show");
		Assert.Contains("tryCountText: 0", screen);
		Assert.Contains("tryButton: [off]", screen);
		Assert.Contains("lucky tickets 0,", screen);
		screen = GameRun.Run("wait 5", "show");
		LuckyBoxPanel box = Host.Find<LuckyBoxPanel>();
		int reward = int.Parse(box.rewardText.text.Split(' ')[0]);
		bool rubies = box.rewardType == GamblePanel.REWARD_TYPE.RUBI;
		Assert.Contains("[LuckyBoxPanel]", screen);
		Assert.Contains("rewardText: " + reward + (rubies ? " rubies" : " coins"), screen);
		screen = GameRun.Run("call LuckyBoxPanel OpenReward", "show");
		Assert.DoesNotContain("[LuckyBoxPanel]", screen);
		Assert.Contains(rubies ? "coins 0, rubies " + reward + "," : "coins " + reward + ", rubies 0,", screen);

		// Every third round brings a key bird (gamble period 3); one that gets away waits three more.
		for (int round = 2; round < 9 && Save.GetLuckyTicket() == 0; round += 3)
		{
			Singleton<GameCenter>.Instance.totalGamePlayCount = round;
			Singleton<GameCenter>.Instance.totalShowRewardAdsForGamble = round;
			RoundTests.StartRound();
			ShopTests.Hunt(() => Save.GetLuckyTicket() > 0);
			GameRun.Run("wait 70", "call GameController ReloadLevel", "wait 1");
		}
		Assert.Equal(1, Save.GetLuckyTicket());

		// The round played leaves one ad for the wheel.
		screen = GameRun.Run("call ItemShopPanel GamebleTabClick", "show");
		Assert.Contains("tryCountText: 1", screen);
		Assert.DoesNotContain("watchAdsButton: [off]", screen);
		screen = GameRun.Run("call GamblePanel WatchAds", "show");
		Assert.Contains("tryCountText: 2", screen);
		Assert.Contains("watchAdsButton: [off]", screen);
	}

	[Fact]
	public void EachRollStopsOnItsSlotOpensItsBoxAndTheBoxPaysByType()
	{
		ShopTests.OpenWith(0, 0);
		Save.SetLuckyTicket(40);
		GameRun.Run("call ItemShopPanel GamebleTabClick", "call TutorialPanel ExitButtonAction");
		GamblePanel wheel = Host.Find<GamblePanel>();
		LuckyBoxPanel box = wheel.luckyBoxPanel;
		// The box each slot opens; slot 1's gold box keeps the last box and its reward.
		string[] boxes = { "ui04_gamBox02", null, "ui04_gamBox01", "ui04_gamBox00", "ui04_gamBox02", "ui04_gamBox00", "ui04_gamBox01", "ui04_gamBox00" };
		string lastBox = null;
		string lastText = null;
		HashSet<int> slots = new HashSet<int>();
		for (int spin = 0; spin < 40; spin++)
		{
			GameRun.Run("call GamblePanel PlayRoulette", "wait 5");
			int[] lit = Enumerable.Range(0, 8).Where(i => wheel.rouletteItems[i].color == Color.white).ToArray();
			Assert.Single(lit);
			int slot = lit[0];
			slots.Add(slot);
			string boxName = box.lockBoxImage.sprite ? box.lockBoxImage.sprite.name : null;
			int reward = int.Parse(box.rewardText.text.Split(' ')[0]);
			if (slot == 1)
			{
				Assert.Equal(lastBox, boxName);
				Assert.Equal(lastText ?? "0 coins", box.rewardText.text);
			}
			else
			{
				Assert.Equal(boxes[slot], boxName);
				// Gold (the big box): 5–6 rubies; middle box: 3–4 rubies; small box: the current bird's ad reward to twice it, in coins.
				if (boxName == "ui04_gamBox02")
					Assert.InRange(reward, 5, 6);
				else if (boxName == "ui04_gamBox01")
					Assert.InRange(reward, 3, 4);
				else
					Assert.InRange(reward, 50, 99);
				Assert.Equal(boxName == "ui04_gamBox00" ? GamblePanel.REWARD_TYPE.GOLD : GamblePanel.REWARD_TYPE.RUBI, box.rewardType);
			}
			lastBox = boxName;
			lastText = box.rewardText.text;

			int coins = Save.GetCoin(), rubies = Save.GetRubi();
			GameRun.Run("call LuckyBoxPanel OpenReward");
			bool ruby = box.rewardType == GamblePanel.REWARD_TYPE.RUBI;
			Assert.Equal(coins + (ruby ? 0 : reward), Save.GetCoin());
			Assert.Equal(rubies + (ruby ? reward : 0), Save.GetRubi());
		}
		Assert.Equal(0, Save.GetLuckyTicket());
		Assert.True(slots.Count >= 5);
	}
}
