/*
 * Plays rounds through GameRun script commands and checks the screen text that a "show" command
 * prints, along with GameController and GameProperty state. StartOnMain and StartRound are setup
 * steps that SettingsTests and ShopTests also use, and they must run in that order. StartOnMain
 * leaves the player on a bare main panel, and StartRound then starts a mode and waits through the
 * zoom and the countdown. Shoot polls the scene one frame at a time until a targeted bird is close
 * enough to a scope, then fires that scope, so a test that needs a hit does not rely on a blind
 * CheckShot.
 */
using System.Linq;
using Marathon;
using Play;
using UnityEngine;
using Xunit;

/// <summary>A round, pause, the back key and GameController's rules, through play's scene.</summary>
public class RoundTests
{
	/// <summary>Tutorial skipped, today's attendance claimed: the main panel with nothing over it.</summary>
	internal static void StartOnMain()
	{
		// Starting after the tutorial still opens the attendance diary. Claiming the first cell
		// and dismissing its alert clears it, and the one-second wait lets the panel finish
		// closing.
		GameRun.StartAfterTutorial();
		GameRun.Run("call AttendanceCell OnClick", "call AlertView okButtonClicked", "wait 1");
	}

	/// <summary>Mode select → normal (or death) start, through the zoom and the countdown.</summary>
	internal static string StartRound(string start = "StartNormalMode")
	{
		// The mode-select panel is activated before the start call. Five seconds is just enough:
		// at 3 s the status is still NONE, and at 5 s it is START.
		return GameRun.Run("call SelectGameModePanel SetActive true", "call GameController " + start, "wait 5");
	}

	/// <summary>
	/// Waits (up to 15 s) until the bird a scope aims at (aim 0 left, 1 right, -1 either) is
	/// nearer than reach × the scope's hit diameter, then taps that scope's shot button.
	/// </summary>
	internal static string Shoot(int aim, float reach)
	{
		// 32 polls per second for 15 seconds gives 480 polls, and each one advances the game by
		// 1/32 s.
		for (int frame = 0; frame < 32 * 15; frame++)
		{
			for (int n = 0; n < 2; n++)
			{
				AimController scope = Host.Find<AimController>(n);
				// An aim of 0 or 1 restricts the search to that scope, while -1 tries both. A
				// scope that is inactive in the hierarchy is skipped.
				if ((aim >= 0 && n != aim) || !scope.gameObject.activeInHierarchy)
					continue;
				GameObject target = null;
				foreach (GameObject go in GameObject.FindGameObjectsWithTag(Tags.BIRD))
				{
					Bird bird = go.GetComponent<Bird>();
					// A bird counts only if it is a rage target and its status flags mark it as
					// aimed by this scope: LEFTAIM for scope 0, RIGHTAIM for scope 1. Among those
					// birds, the one horizontally nearest the scope is kept.
					if (bird.bRageTarget && (bird.StatusFlag & (int)(n == 0 ? Bird.STATUS.LEFTAIM : Bird.STATUS.RIGHTAIM)) != 0
						&& (target == null || Mathf.Abs(go.transform.position.x - scope.transform.position.x) < Mathf.Abs(target.transform.position.x - scope.transform.position.x)))
						target = go;
				}
				// The scope's x scale serves as the hit size. With scale 1.5 and reach 0.2, the
				// bird must be within 0.3 units, which is how a PERFECT is forced; reach 1 accepts
				// a much looser hit.
				if (target != null && Vector3.Distance(scope.transform.position, target.transform.position) < reach * scope.transform.localScale.x)
					return GameRun.Run("call AimController#" + n + " CheckShot", "show");
			}
			GameRun.Run("wait 0.03125");
		}
		// The caller's Assert.Contains fails on this text, so a round where no bird comes close
		// fails instead of hanging.
		return "no bird came";
	}

	/// <summary>
	/// The controller is looked up on every access rather than cached, so each read sees the one
	/// present in the scene at that moment.
	/// </summary>
	static GameController Game { get { return Host.Find<GameController>(); } }

	[Fact]
	public void NormalRoundHitsPerfectsMissesAndEndsOnTheTally()
	{
		StartOnMain();
		GameProperty save = Singleton<GameProperty>.Instance;
		// The costume is changed before ReloadLevel so that the round picks it up; the tally later
		// shows it as a +20% coin bonus.
		save.SetCostumeID(1003);
		GameRun.Run("call GameController ReloadLevel", "wait 1");
		// These are the wallet coins before the round, used at the end to check that exactly
		// TotalCoin was added.
		int coins = save.GetCoin();

		// Three seconds after the start, the in-game panel is up but the status is still NONE.
		string screen = GameRun.Run("call SelectGameModePanel SetActive true", "call GameController StartNormalMode", "wait 3", "show");
		Assert.Contains("[InGamePanel]", screen);
		Assert.Contains("game NONE", screen);
		// Two more seconds reach START, with 65 s on the clock and a full magazine of 10.
		screen = GameRun.Run("wait 2", "show");
		Assert.Contains("game START, score 0, combo 0, bullets 10/10", screen);
		Assert.Contains("timeText: 65", screen);

		// A shot with no bird in the scope costs a bullet and shows MISS without adding to the
		// combo.
		screen = GameRun.Run("call AimController#0 CheckShot", "show");
		Assert.Contains("missText: MISS", screen);
		Assert.Contains("bullets 9/10", screen);
		screen = Shoot(0, 1f);
		Assert.Contains(", combo 1,", screen);
		Assert.DoesNotContain("PERFECT", screen);
		// Scope 1 with reach 0.2 only fires on a near-centre hit, which counts as PERFECT. Three
		// shots so far leave 7 of the 10 bullets.
		screen = Shoot(1, 0.2f);
		Assert.Contains("perfectText: PERFECT", screen);
		Assert.Contains("combo 2, bullets 7/10", screen);

		// Seventy seconds outlasts the 65 s clock, so the game-over panel must have replaced the
		// in-game one.
		screen = GameRun.Run("wait 70", "show");
		Assert.Contains("[GameoverPanel]", screen);
		Assert.DoesNotContain("[InGamePanel]", screen);
		GameController game = Game;
		// The totals exceed the raw score and the kill coins, so the tally adds bonuses on top of
		// them.
		Assert.True(game.TotalScore > game.Score && game.TotalCoin > game.acquiredCoin);
		Assert.Contains("scoreText: " + Util.ToFormattedThousands(game.TotalScore), screen);
		Assert.Contains("coinText: " + Util.ToFormattedThousands(game.TotalCoin), screen);
		Assert.Contains("coinCostumeBonusText: +20%", screen);
		Assert.Contains("perfectText: 1", screen);
		// The saved wallet grows by exactly TotalCoin, and the best score and best combo come from
		// this round.
		Assert.Contains("coins " + (coins + game.TotalCoin) + ",", screen);
		Assert.Equal(game.TotalScore, save.GetBestScore());
		Assert.Equal(2, save.GetBestCombo());
		// The play counter starts from 0 after a fresh start;
		// KeyBirdComesOnceEveryGamblePeriodOfRounds sets it by hand instead.
		Assert.Equal(1, Singleton<GameCenter>.Instance.totalGamePlayCount);
	}

	[Fact]
	public void EscapePausesAndBackResumesAfterTheCountdown()
	{
		StartOnMain();
		StartRound();
		// Escape during play opens the pause panel, and the clock holds at 60 while paused.
		string screen = GameRun.Run("key Escape", "wait 2", "show");
		Assert.Contains("[PausePanel]", screen);
		Assert.Contains("game PAUSE", screen);
		Assert.Contains("time 60", screen);
		GameRun.Run("call PausePanel ToggleMusicOn");
		Assert.False(Singleton<GameProperty>.Instance.GetMusicOn());

		// A second Escape closes the panel, but the game stays paused until the resume countdown
		// ends.
		screen = GameRun.Run("key Escape", "wait 1", "show");
		Assert.DoesNotContain("[PausePanel]", screen);
		Assert.Contains("game PAUSE", screen);
		// After 2.5 more seconds play is back at START, with one second gone from the clock.
		screen = GameRun.Run("wait 2.5", "show");
		Assert.Contains("game START", screen);
		Assert.Contains("time 59", screen);
	}

	[Fact]
	public void BackKeyClosesTheTopPanelThenAsksToQuit()
	{
		StartOnMain();
		// Escape closes the topmost panel, here the coin shop, without asking to quit. Only an
		// Escape with nothing over the main panel opens the quit panel.
		string screen = GameRun.Run("call UIController ShowCoinShopNoneIapPanel", "key Escape", "wait 1", "show");
		Assert.DoesNotContain("[CoinShopPanel]", screen);
		Assert.DoesNotContain("[QuitPanel]", screen);
		screen = GameRun.Run("key Escape", "wait 1", "show");
		Assert.Contains("[QuitPanel]", screen);
		Assert.Contains("[app] Quit", GameRun.Run("call GameController QuitGame"));
	}

	[Fact]
	public void RoundReadsUpgradesWornCostumeAndOnlyActiveBalloons()
	{
		StartOnMain();
		GameProperty save = Singleton<GameProperty>.Instance;
		// Game-time level 1, reload-capacity level 2 and costume 1003 are expected to give a 75 s
		// round and 14 bullets.
		save.SetGameTimeLevel(1);
		save.SetReloadCapacityLevel(2);
		save.SetCostumeID(1003);
		double now = Singleton<SubscriptionController>.Instance.CurrentUTCTime();
		save.SetHeroBallonsJsonString("[7001,7002]");
		// Both balloons are worn, but 7001 expired 10 s ago and 7002 has 1000 s left. Only 7002
		// should count, so the unique bird weight stays 0 and the item bird weight becomes 1.3.
		save.SetSubscriptionItemsJsonstring("[{\"id\":7001,\"expire\":" + (long)(now - 10) + "},{\"id\":7002,\"expire\":" + (long)(now + 1000) + "}]");
		// The balloon list is reloaded from the saved JSON before ReloadLevel so that the round
		// reads the new list.
		Singleton<BalloonController>.Instance.LoadFromJsonstring();
		GameRun.Run("call GameController ReloadLevel", "wait 1");

		StartRound();
		GameController game = Game;
		Assert.Equal(75f, game.maxGameTime);
		Assert.Equal(14, game.maxBullets);
		Assert.Equal(0f, game.uniqueBirdWeight);
		Assert.Equal(1.3f, game.itemBirdWeight, 3);
	}

	[Fact]
	public void FullRageGaugeStartsRageModeUntilItsTimeRunsOut()
	{
		StartOnMain();
		StartRound();
		// RageScore 10 fills the gauge, but half a second later rage has not begun. One more
		// second switches both the state and the music.
		string screen = GameRun.Run("set GameController RageScore 10", "wait 0.5", "show");
		Assert.Contains("game START", screen);
		screen = GameRun.Run("wait 1", "show");
		Assert.Contains("game RAGEMODE", screen);
		Assert.Contains("musicTitle: Dysfunction_AL", screen);
		// Rage shots cost no bullet.
		Assert.Contains("bullets 10/10", GameRun.Run("call AimController#0 CheckShot", "show"));
		// Ten seconds outlasts rage mode: the state returns to START, the gauge resets to 0, and
		// the normal track plays again.
		screen = GameRun.Run("wait 10", "show");
		Assert.Contains("game START", screen);
		Assert.Contains("rage 0,", screen);
		Assert.Contains("musicTitle: Blue_Wave_Theory", screen);
	}

	[Fact]
	public void EmptyMagazineShootsNothingUntilReloaded()
	{
		StartOnMain();
		StartRound();
		// Ten misses empty the 10-bullet magazine, so the eleventh shot changes nothing and leaves
		// 0/10.
		for (int i = 0; i < 10; i++)
			GameRun.Run("call AimController#0 CheckShot");
		string screen = GameRun.Run("call AimController#0 CheckShot", "show");
		Assert.Contains("bullets 0/10", screen);
		Assert.Contains("reloadText: 0", screen);
		// Reload is called directly and refills the magazine to 10 by the next screen dump.
		screen = GameRun.Run("call GameController Reload", "show");
		Assert.Contains("bullets 10/10", screen);
	}

	[Fact]
	public void BombBirdHitKillsEveryBirdInFlightEachOnce()
	{
		StartOnMain();
		// Item bird 101 is the bomb bird, the entry the bomb probability lands in according to
		// ServerTests. A value of 100 is set before the round so that bombs come.
		Singleton<GameConfigCenter>.Instance.itemBirdProbabilityDic[101] = 100f;
		StartRound();
		Assert.Contains(", combo ", Shoot(-1, 1f));
		// Each bird the blast kills adds once to the combo, so after the single shot the combo
		// equals the number of birds in DIE state.
		int killed = GameObject.FindGameObjectsWithTag(Tags.BIRD).Count(go => go.GetComponent<Bird>().status == Bird.STATUS.DIE);
		Assert.True(killed > 0);
		Assert.Equal(killed, Game.Combo);
	}

	[Fact]
	public void KeyBirdComesOnceEveryGamblePeriodOfRounds()
	{
		StartOnMain();
		// With a play count of 1, no key bird is scheduled and its appear time stays -1.
		Singleton<GameCenter>.Instance.totalGamePlayCount = 1;
		StartRound();
		Assert.Equal(-1f, Game.keyBirdApperTime);
		Assert.False(Game.ReadyToKeyBird());

		StartOnMain();
		Singleton<GameCenter>.Instance.totalGamePlayCount = 2;
		StartRound();
		// With a play count of 2, the key bird is scheduled between 12 and 48 s into the round.
		float at = Game.keyBirdApperTime;
		Assert.InRange(at, 12f, 48f);
		Assert.False(Game.ReadyToKeyBird());
		// Waiting 3 s past the scheduled time lets the key bird spawn, which the log shows by
		// name. The time then resets to -1, so it comes only once.
		string log = GameRun.Run("wait " + (at + 3));
		Assert.Contains("birdname -->item_key", log);
		Assert.Equal(-1f, Game.keyBirdApperTime);
	}

	[Fact]
	public void NewUniqueBirdPanelPausesAndBackResumes()
	{
		StartOnMain();
		StartRound();
		// The panel is shown directly for unique bird 4, and this pauses the round. Escape closes
		// it, and 3.5 s covers the resume countdown.
		Game.ShowUniqueBirdPanel(Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(4));
		string screen = GameRun.Run("wait 1", "show");
		Assert.Contains("[GasconadePanel]", screen);
		Assert.Contains("game PAUSE", screen);
		screen = GameRun.Run("key Escape", "wait 3.5", "show");
		Assert.DoesNotContain("[GasconadePanel]", screen);
		Assert.Contains("game START", screen);
	}
}
