/*
 * Drives the settings, language, sign-in, leaderboard, achievement and share panels through
 * scripted commands, and checks the output lines each service prints. It then calls
 * GameCenter.LoadGame directly with JSON saves. Each test starts on the main panel in a new
 * folder, so savedgame.bin begins absent, and several restart Host in that folder to see what
 * persists. RequiredKeys builds a minimal save holding every key LoadGame insists on. Load
 * serializes that save to UTF-8 JSON bytes, the form LoadGame takes.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Marathon;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// Settings (cloud save and load), language, leaderboard, achievements and rank, and share,
/// through play's scene; then the rules of GameCenter.LoadGame.
/// </summary>
public class SettingsTests
{
	static GameProperty Property
	{
		get { return Singleton<GameProperty>.Instance; }
	}

	[Fact]
	public void SettingsToggleSoundAndSaveThenLoadTheCloudSave()
	{
		string dir = GameRun.NewFolder();
		GameRun.StartOnMain(dir);
		Assert.Contains("[SettingPanel]", GameRun.Run("call UIController ShowSettingPanel", "show"));

		// Each toggle flips its saved flag. Music off also mutes the game's background track and
		// shows the stop image.
		GameRun.Run("call SettingPanel ToggleMusicOn", "call SettingPanel ToggleSoundOn");
		Assert.False(Property.GetMusicOn());
		Assert.False(Property.GetSoundOn());
		Assert.True(Host.Find<AudioController>().bgGame.mute);
		Assert.True(Host.Find<SettingPanel>().musicStopImage.gameObject.activeSelf);

		// Without sign-in, both save and load stop at the sign-in alert, and no save file is
		// written.
		Assert.Contains("alert: Please sign in to Google Play Games first. (open)", GameRun.Run("call SettingPanel SaveGame", "show"));
		Assert.Contains("alert: Please sign in to Google Play Games first. (open)", GameRun.Run("call AlertView okButtonClicked", "call SettingPanel LoadGame", "show"));
		Assert.False(File.Exists(Path.Combine(dir, "savedgame.bin")));

		// Signed in from the leaderboard icon: a save, a change, a load that restores it.
		GameRun.Run("call AlertView okButtonClicked", "call PlayGameIconPanel ShowLeaderboard", "call SettingPanel SaveGame");
		// Opening the leaderboard signs in, so SaveGame now writes savedgame.bin into the data
		// folder.
		Assert.True(File.Exists(Path.Combine(dir, "savedgame.bin")));
		Assert.Contains("[playgames] saved game UI", GameRun.Run("call SettingPanel ShowSaveGameData"));
		Assert.Contains("[analytics] event ui/fanpage_en", GameRun.Run("call SettingPanel GotoFanPage"));
		// A connect reward and costume 1001 are added after the save, so the load can be seen
		// undoing both.
		Property.SetConnectRewardCount(1);
		GameRun.Run("call MainPanel RewardButtonAction");
		Singleton<CostumeController>.Instance.AddItem(1001, true);
		Assert.True(Property.GetCoin() + Property.GetRubi() > 0);

		string screen = GameRun.Run("call SettingPanel LoadGame", "show");
		Assert.Contains("alert: Your game has been loaded. (open)", screen);
		Assert.Equal(0, Property.GetCoin() + Property.GetRubi());
		Assert.False(Singleton<CostumeController>.Instance.Contains(1001));
		// The load-check flag is set only when the alert's OK is pressed. OK also returns to the
		// main panel, which shows the loaded coin count.
		Assert.False(Property.GetCheckLoadData());
		screen = GameRun.Run("call AlertView okButtonClicked", "wait 1", "show");
		Assert.True(Property.GetCheckLoadData());
		Assert.Contains("[MainPanel]", screen);
		Assert.DoesNotContain("[SettingPanel]", screen);
		Assert.Contains("coinText: 0", screen);

		// The toggles persist to the next start.
		Host.Start(dir, GameRun.ServerUrl);
		// The toggles persist to the next start.
		Assert.False(Property.GetMusicOn());
		Assert.False(Property.GetSoundOn());
	}

	[Fact]
	public void LanguageCellSavesTheCodeAndTheReloadedTextsUseIt()
	{
		string dir = GameRun.NewFolder();
		GameRun.StartOnMain(dir);
		// Cell #1 sets the code "ko", and after the 1 s wait the main texts are rebuilt in that
		// language.
		string screen = GameRun.Run("call LanguagePanel SetActive true", "call LanguageCell#1 ChangeLanguage", "wait 1", "show");
		Assert.Equal("ko", Property.GetLanguageCode());
		Assert.Contains("rankingText: 순위 -", screen);
		Assert.Contains("recordText: 최고 점수 0", screen);

		// A restart keeps the saved code, so the texts load in it from the start. Cell #0 then
		// sets "en" again.
		Host.Start(dir, GameRun.ServerUrl);
		Assert.Contains("comboText: 최고 콤보 0", GameRun.Show());
		screen = GameRun.Run("call LanguagePanel SetActive true", "call LanguageCell#0 ChangeLanguage", "wait 1", "show");
		Assert.Equal("en", Property.GetLanguageCode());
		Assert.Contains("rankingText: Rank -", screen);
	}

	[Fact]
	public void SignInShowsBoardsReportsScoreAndAchievementsAndTheTooltipShowsRank()
	{
		string dir = GameRun.NewFolder();
		GameRun.StartOnMain(dir);
		// The first leaderboard call signs in, then the leaderboard and achievement screens open
		// without a refusal, and the rank image turns on.
		string output = GameRun.Run("call PlayGameIconPanel ShowLeaderboard", "call PlayGameIconPanel ShowAchivement");
		Assert.Contains("[playgames] signed in", output);
		Assert.Contains("[playgames] leaderboard UI LEADERBOARD_ID_TOP_PLAYER", output);
		Assert.Contains("[playgames] achievements UI", output);
		Assert.DoesNotContain("refused", output);
		Assert.True(Host.Find<PlayGameIconPanel>().rankOnImage.gameObject.activeSelf);

		// A round reports its score at game over; back home, the leaderboard icon loads the rank.
		output = GameRun.Run("call GameController StartNormalMode", "wait 70");
		// The zero-score round reports 0 at game over. The local rank stays 0 until the
		// leaderboard is opened from home.
		Assert.Contains("[playgames] report score 0 to LEADERBOARD_ID_TOP_PLAYER", output);
		Assert.Equal(0, Property.GetLocalGameRank());

		// Buying a second costume reports its achievement.
		Property.SetCoin(1000);
		// Opening the leaderboard after the reload loads rank 15. Buying costume #1 makes a second
		// costume owned, which reports the achievement at 100.
		output = GameRun.Run("call GameController ReloadLevel", "wait 1", "call AttendancePanel SetActive false", "call PlayGameIconPanel ShowLeaderboard",
			"call UIController ShowShopPanelWithCostumeTab", "call CostumeCircleButton#1 ClickAction", "call CostumeRightIapPanel BuyAction", "call AlertView okButtonClicked");
		Assert.Equal(15, Property.GetLocalGameRank());
		Assert.Contains("[playgames] report progress ACHIEVEMENT_ID_COSTUME_BUY_2 100", output);

		// The next start: sign-in shows the kept rank; a round that climbs shows the climb back home.
		Property.SetBestScore(1234);
		Property.SetBestCombo(56);
		Host.Start(dir, GameRun.ServerUrl);
		string screen = GameRun.Run("call AttendancePanel SetActive false", "call PlayGameIconPanel ShowLeaderboard", "show");
		Assert.Contains("rankingText: Rank 15", screen);
		Assert.Contains("recordText: Best score 1,234", screen);
		Assert.Contains("comboText: Best combo 56", screen);

		RoundTests.StartRound();
		GameController gc = Host.Find<GameController>();
		// Hunt plays until the total score passes 500, and the clock then runs out. The rank stays
		// 15 until the leaderboard is opened again.
		ShopTests.Hunt(() => gc.TotalScore > 500);
		GameRun.Run("wait 70", "call GameController ReloadLevel", "wait 1", "call AttendancePanel SetActive false");
		Assert.Equal(15, Property.GetLocalGameRank());
		screen = GameRun.Run("call PlayGameIconPanel ShowLeaderboard", "show");
		int rank = Property.GetLocalGameRank();
		// The new rank must be at least two places better than 15. The climb shows with a red
		// arrow and the gain, so rank 12 shows 12<color=red>(▲3)</color>.
		Assert.InRange(rank, 1, 13);
		Assert.Contains("rankupStatusText: RANK UP!!!", screen);
		Assert.Contains("rankDiffText: " + rank + "<color=red>(▲" + (15 - rank) + ")</color>", screen);
		// After 6 s the RANK UP line is gone, but the ranking text keeps the rank and its climb.
		screen = GameRun.Run("wait 6", "show");
		Assert.DoesNotContain("RANK UP", screen);
		Assert.Contains("rankingText: Rank " + rank + "<color=red>(▲" + (15 - rank) + ")</color>", screen);
	}

	[Fact]
	public void SharePanelAndSettingsShareTheTextWithTheStoreLink()
	{
		string dir = GameRun.NewFolder();
		GameRun.StartOnMain(dir);
		// Every share is expected to end with this newline and store link.
		const string link = "\nhttps://play.google.com/store/apps/details?id=com.example.birdcrash";
		string output = GameRun.Run("call SocialSharePanel SetActive true", "call SocialSharePanel Share",
			"call SocialSharePanel ShareFacebook", "call SocialSharePanel ShareTwitter");
		Assert.Contains("[share] media: Have you ever hunt flying bird?", output);
		Assert.Contains("[share] facebook: Have you ever hunt flying bird?", output);
		Assert.Contains("[share] twitter: Have you ever hunt flying bird?", output);
		// Splitting on the link gives one more piece than there are links, so this asks for
		// exactly three: one per share.
		Assert.Equal(3, output.Split(link).Length - 1);
		Assert.Contains("[share] twitter: AAAA", GameRun.Run("call ShareTest ShareTwitter"));

		// After switching language, the settings share uses the translated text but the same link.
		output = GameRun.Run("call LanguageCell#1 ChangeLanguage", "wait 1", "call UIController ShowSettingPanel", "call SettingPanel ShareLink");
		Assert.Contains("[share] media: 혹시 날아가는 새", output);
		Assert.Contains(link, output);
	}

	static Dictionary<string, object> RequiredKeys()
	{
		Dictionary<string, object> save = new Dictionary<string, object>();
		// Eight of the required keys only need to be present, so they get 1. The version, coin,
		// best_record and costume_id get values that are checked after loading.
		foreach (string key in new[] { "best_combo", "confirm_costume_flag", "costume_flag", "killed_birds", "killed_uniquebirds", "reload_capacity", "scope_size", "unique_bird_count" })
			save[key] = 1;
		save["version"] = 2;
		save["coin"] = 123;
		save["best_record"] = 4567;
		save["costume_id"] = 1006;
		return save;
	}

	static void Load(Dictionary<string, object> save)
	{
		// LoadGame takes raw bytes, so the dictionary goes through LitJson and then UTF-8.
		Singleton<GameCenter>.Instance.LoadGame(Encoding.UTF8.GetBytes(LitJson.JsonMapper.ToJson(save)));
	}

	[Fact]
	public void LoadGameNeedsEveryRequiredKeyKeepsMissingOptionalOnesAndMigrates()
	{
		GameRun.StartOnMain(GameRun.NewFolder());
		Property.SetRubi(7);
		Property.SetHeroInstantBomb(2);

		Dictionary<string, object> save = RequiredKeys();
		save.Remove("best_record");
		save["rubi"] = 99;
		// Without best_record the load throws before changing anything. Rubi stays 7 although the
		// save carried 99, and no alert opens.
		Assert.Throws<KeyNotFoundException>(() => Load(save));
		Assert.Equal(7, Property.GetRubi());
		Assert.False(Singleton<AlertViewController>.Instance.IsActive());

		save = RequiredKeys();
		// This save wears costume 1002, which its bought list of [1006] lacks, and names gun 5002.
		// They are expected to load back as costume 1006 and gun 5001.
		save["costume_id"] = 1002;
		save["hero_gun_id"] = 5002;
		save["buy_items_jsonstring"] = "[1006]";
		save["used_coupon_list_jsonstring"] = "[1]";
		Load(save);
		Assert.Equal(123, Property.GetCoin());
		Assert.Equal(4567, Property.GetBestScore());
		// Rubi and hero_instant_bomb are absent from this save, so they keep their local values,
		// and a loaded-game alert opens.
		Assert.Equal(7, Property.GetRubi());
		Assert.Equal(2, Property.GetHeroInstantBom());
		Assert.Equal("[1]", Property.GetUsedCouponListJsonString());
		Assert.Equal(1006, Property.GetCostumeID());
		Assert.Equal(5001, Property.GetHeroGunID());
		Assert.True(Singleton<AlertViewController>.Instance.IsActive());

		// Optional keys that are present do overwrite: rubi 11, instant bombs 5, and remove_ads
		// true.
		save["rubi"] = 11;
		save["hero_instant_bomb"] = 5;
		save["remove_ads"] = true;
		Load(save);
		Assert.Equal(11, Property.GetRubi());
		Assert.Equal(5, Property.GetHeroInstantBom());
		Assert.True(Property.GetRemoveAds());
	}
}
