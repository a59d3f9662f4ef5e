/*
 * Drives the game through GameRun command strings ("wait", "call", "key", "show") and checks the
 * printed screen text and the saved values read through Singleton accessors. The tutorial tests
 * walk each phase in order: wait for its panel text, match it against the localized description,
 * then tap exit. The others start on the main panel through RoundTests and cover death mode, its
 * ticket charge panel and the bomb item.
 */
using Marathon;
using Play;
using Xunit;

/// <summary>The tutorial, death mode and instant bombs, and the rules they rest on, through play's scene.</summary>
public class TutorialDeathModeTests
{
	// The tutorial panel's line for a phase, as show prints it once the text has typed out.
	static string PanelText(TutorialScene.PHASE phase)
	{
		// The phase's enum value is the parser's index; the entry carries a localization key, not
		// the text itself.
		string key = Singleton<TutorialInfoParser>.Instance.GetTutorialInfo((int)phase).description_key;
		// Newlines become " / " to match show's one-line output, so a description "A\nB" is
		// expected as "descriptionText: A / B".
		return "descriptionText: " + Util.LocalizedText(key).Replace("\n", " / ");
	}

	// Waits for the phase's text to type out, checks it and taps the panel's exit button.
	static void ClosePanel(TutorialScene.PHASE phase)
	{
		// The six-second wait gives the panel time to type its text out; a shorter wait could
		// match only part of the line.
		string screen = GameRun.Run("wait 6", "show");
		Assert.Contains("[TutorialPanel]", screen);
		Assert.Contains(PanelText(phase), screen);
		GameRun.Run("call TutorialPanel ExitButtonAction");
	}

	[Fact]
	public void TutorialRunsItsPhasesThenReloadsDoneWithThreeBombs()
	{
		GameRun.StartFresh();
		Assert.Contains("game TUTORIAL", GameRun.Show());
		ClosePanel(TutorialScene.PHASE.START_1);
		ClosePanel(TutorialScene.PHASE.START_2);
		ClosePanel(TutorialScene.PHASE.LEFT_SHOT);
		// Each phase's shot must raise the combo by one: the left shot gives combo 1, the right
		// shot combo 2.
		Assert.Contains(", combo 1,", RoundTests.Shoot(0, 1f));
		ClosePanel(TutorialScene.PHASE.RIGHT_SHOT);
		Assert.Contains(", combo 2,", RoundTests.Shoot(1, 1f));
		ClosePanel(TutorialScene.PHASE.COMBO);
		string screen = "";
		// This allows up to six shots and stops as soon as combo 3 shows; a test of the magazine
		// follows, which expects it empty.
		for (int i = 0; i < 6 && !screen.Contains(", combo 3,"); i++)
			screen = RoundTests.Shoot(-1, 1f);
		Assert.Contains("bullets 0/", GameRun.Run("wait 6", "show"));
		ClosePanel(TutorialScene.PHASE.RELOAD);
		GameRun.Run("call GameController Reload", "wait 1");
		ClosePanel(TutorialScene.PHASE.BOMB);
		// The bomb phase must have granted exactly one bomb before it is used.
		Assert.Contains("bombs 1", GameRun.Run("wait 1", "show"));
		GameRun.Run("call InGamePanel UseBombItem", "wait 2");
		ClosePanel(TutorialScene.PHASE.RAGE_DESCRIPTION);

		// Once the last phase closes, play returns to the main panel with three bombs, no game
		// running, and the saved tutorial flag set.
		screen = GameRun.Run("wait 1", "show");
		Assert.Contains("[MainPanel]", screen);
		Assert.Contains("bombs 3", screen);
		Assert.Contains("game NONE", screen);
		Assert.True(Singleton<GameProperty>.Instance.GetShowTutorial());
	}

	[Fact]
	public void SkipTutorialEndsItAtOnce()
	{
		GameRun.StartFresh();
		string screen = GameRun.Run("wait 1", "call TutorialScene SkipTutorial", "wait 1", "show");
		Assert.Contains("[MainPanel]", screen);
		Assert.DoesNotContain("[TutorialPanel]", screen);
		Assert.Contains("bombs 3", screen);
		Assert.True(Singleton<GameProperty>.Instance.GetShowTutorial());
	}

	[Fact]
	public void DeathModeSpendsATicketPaysItsTierAndEndsOnABrokenCombo()
	{
		RoundTests.StartOnMain();
		// No bomb birds: a bomb's kill would count the birds it takes into the combo.
		Singleton<GameConfigCenter>.Instance.itemBirdProbabilityDic[101] = 0f;
		int rubies = Singleton<GameProperty>.Instance.GetRubi();
		// Starting spends one ticket, so three become two, and sets a first target of 5 combo.
		string screen = RoundTests.StartRound("StartDeathMode") + GameRun.Run("key Escape", "show");
		Assert.Contains("tickets 2", screen);
		Assert.Contains("game START (death mode)", screen);
		Assert.Contains("deathModeTargetText: 5 combo:", screen);

		// Five hits in a row reach the first target, which then moves to 10.
		for (int i = 0; i < 5; i++)
			Assert.Contains(", combo " + (i + 1) + ",", RoundTests.Shoot(-1, 1f));
		Assert.Contains("deathModeTargetText: 10 combo:", GameRun.Show());

		// Ten seconds without a shot breaks the combo and ends the run; the tier reached pays one
		// ruby, checked both on screen and in the save.
		screen = GameRun.Run("wait 10", "show");
		Assert.Contains("[GameoverDeathModePanel]", screen);
		Assert.Contains("game GAMEOVER", screen);
		Assert.Contains("rubiText: 1", screen);
		Assert.Contains("maxComboText: " + Singleton<DeathModeCenter>.Instance.maxCombo, screen);
		Assert.Contains("coinText: " + Util.ToFormattedThousands(Host.Find<GameController>().acquiredCoin), screen);
		Assert.Equal(rubies + 1, Singleton<GameProperty>.Instance.GetRubi());
	}

	[Fact]
	public void WithoutTicketsTheChargePanelLeadsToGambleAttendanceAndTicketShop()
	{
		RoundTests.StartOnMain();
		// With no tickets, StartDeathMode shows the charge panel instead of the mode panel, and no
		// game starts.
		Singleton<GameProperty>.Instance.SetHeroDeathModeTicket(0);
		string screen = RoundTests.StartRound("StartDeathMode") + GameRun.Show();
		Assert.Contains("[ChargeDeathModePanel]", screen);
		Assert.DoesNotContain("[SelectGameModePanel]", screen);
		Assert.Contains("game NONE", screen);

		Assert.Contains("[GamblePanel]", GameRun.Run("call ChargeDeathModePanel GoGameble", "show"));
		// The charge panel is reopened before each button, since leaving through one is expected
		// to close it.
		screen = GameRun.Run("call ChargeDeathModePanel SetActive true", "call ChargeDeathModePanel GoAttenceDiary", "show");
		Assert.Contains("[AttendancePanel]", screen);
		screen = GameRun.Run("call ChargeDeathModePanel SetActive true", "call ChargeDeathModePanel GoBuyTicket", "show");
		Assert.Contains("[CoinShopPanel]", screen);
		Assert.DoesNotContain("[ChargeDeathModePanel]", screen);
	}

	[Fact]
	public void BombKillsTheBirdsInFlightAndMoreAreBoughtOrWatched()
	{
		RoundTests.StartOnMain();
		RoundTests.StartRound();
		GameRun.Run("wait 2");
		// Only live birds are gathered, so the bomb's combo can be compared with the exact count
		// it kills.
		Bird[] flying = System.Array.FindAll(System.Array.ConvertAll(UnityEngine.GameObject.FindGameObjectsWithTag(Tags.BIRD), go => go.GetComponent<Bird>()), bird => bird.status != Bird.STATUS.DIE);
		Assert.NotEmpty(flying);
		string screen = GameRun.Run("call InGamePanel UseBombItem", "show");
		Assert.All(flying, bird => Assert.Equal(Bird.STATUS.DIE, bird.status));
		Assert.Contains(", combo " + flying.Length + ",", screen);
		Assert.Contains("bombs 2", screen);
		Assert.Contains("bombCountText: 2", screen);
	}

	[Fact]
	public void BombShopSellsTwoForARubyElseOffersTheRubyShop()
	{
		RoundTests.StartOnMain();
		GameProperty save = Singleton<GameProperty>.Instance;
		// With no rubies, BuyBomb leaves the count at three and opens an alert whose ok leads to
		// the coin shop.
		save.SetRubi(0);
		GameRun.Run("call SelectGameModePanel SetActive true", "call UIController ShowInstanteItemPanel");
		string screen = GameRun.Run("call BuyInstantItemPanel BuyBomb", "show");
		Assert.Contains("bombs 3", screen);
		Assert.Contains("(open)", screen);
		Assert.Contains("[CoinShopPanel]", GameRun.Run("call AlertView okButtonClicked", "show"));

		save.SetRubi(1);
		screen = GameRun.Run("call BuyInstantItemPanel BuyBomb", "show");
		// One ruby buys two bombs, taking 3 to 5 and rubies 1 to 0; watching an ad then adds one
		// more, to 6, which the panel behind shows after BackAction.
		Assert.Contains("rubies 0, tickets 3, bombs 5", screen);
		screen = GameRun.Run("call BuyInstantItemPanel WatchAD", "show");
		Assert.Contains("bombs 6", screen);
		Assert.Contains("bombCountText: 6", screen);
		Assert.Contains("bombText: 6", GameRun.Run("call BuyInstantItemPanel BackAction", "show"));
	}
}
