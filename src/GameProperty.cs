/*
 * Wraps EncryptedPlayerPrefs as a singleton store of player progress and settings. Each value has
 * a string key, a setter that writes it, and a getter that returns a fixed default when nothing is
 * stored. The Add and Remove helpers read the value through the matching getter and write the
 * result back through the setter. The coin, rubi and death-mode ticket setters also push the new
 * value into on-screen UI right after saving, so that UI has to exist when they are called.
 * Doubles such as timestamps are stored as invariant-culture text and parsed back, while
 * probabilities are narrowed to float.
 */
using System.Globalization;
using UnityEngine;
using Marathon;

public class GameProperty : Singleton<GameProperty>
{
	public const string COIN = "coin";
	public const string RUBI = "rubi";
	public const string BEST_RECORD = "best_record";
	public const string BEST_COMBO = "best_combo";
	public const string GAME_TIMELEVEL = "game_timelevel";
	public const string SCOPE_SIZE = "scope_size";
	public const string RELOAD_CAPACITY = "reload_capacity";
	public const string KILLED_BIRDS = "killed_birds";
	public const string KILLED_UNIQUEBIRDS = "killed_uniquebirds";
	public const string UNIQUE_BIRD_COUNT = "unique_bird_count";
	public const string COSTUME_FLAG = "costume_flag";
	public const string CONFIRM_COSTUME_FLAG = "confirm_costume_flag";
	public const string COSTUME_ID = "costume_id";
	public const string ACHIVEMENT_JSONSTRING = "achivement_jsonstring";
	public const string USED_COUPON_LIST_JSONSTRING = "used_coupon_list_jsonstring";
	public const string RANK = "rank";
	public const string CHECK_LOADDATA = "check_loaddata";
	/// <summary>
	/// The music, sound and tutorial keys are private, so those three values can only be reached
	/// through the getters and setters below.
	/// </summary>
	private const string MUSIC_ON = "music_on";
	private const string SOUND_ON = "sound_on";
	private const string SHOW_TUTORIAL = "show_tutorial";
	public const string REMOVE_ADS = "remove_ads";
	public const string SUBSCRIPTION_ITEMS_JSONSTRING = "subscription_items_jsonstring_ver2";
	
	/// <summary>
	/// LUCKY_TICKET and the LOCAL_ keys below are mutable instance fields rather than const, so
	/// they are read through GameProperty.Instance and cannot be used in constant expressions;
	/// assigning one at run time would send later reads and writes to a different stored entry.
	/// </summary>
	public string LUCKY_TICKET = "lucky_ticket";
	public const string HERO_INSTANT_BOMB = "hero_instant_bomb";
	
	
	
	public string LOCAL_BOMBBIRD_PROBABILITY = "local_bombbird_probability";
	public string LOCAL_COINBIRD_PROBABILITY = "local_coinbird_probability";
	public string LOCAL_RAGEBIRD_PROBABILITY = "local_ragebird_probability";
	public string LOCAL_TIMEBIRD_PROBABILITY = "local_timebird_probability";
	public string LOCAL_POPUP_REVIEW_COUNT = "local_popup_review_count";
	public string LOCAL_GAMBLE_PERIOD = "local_gamble_period";
	public string LOCAL_INTERSTITIAL_PERIOD = "local_interstitial_period";
	public string LOCAL_ATTENDANCE_START_TIMESTAMP = "local_attendance_start_timestamp";
	public string LOCAL_ATTENDANCE_DAYS = "local_attendance_days";
	public string LOCAL_DID_SHOW_DEATHMODE_TUTORIAL = "local_did_show_deathmode_tutorial";
	public string LOCAL_ADS_WATCHED_TIMESTAMP = "local_ads_watched_timestamp";
	public string LOCAL_TUTORIAL_FLAGS = "local_tutorial_flags";
	public string LOCAL_FREE_COIN_START_TIMESTAMP = "local_free_coin_start_timestamp";
	public string LOCAL_FREE_RUBI_START_TIMESTAMP = "local_free_rubi_start_timestamp";
	public string LOCAL_FREE_RUBY_TRY_COUNT = "local_free_rubi_try_count";	
	public string LOCAL_GAME_RANK = "local_game_rank";
	
	
	public const int BASE_BUNDLE_VERSION = 52;
	
	public const string ACCESSARY_FLAG = "accessary_flag";
	public const string HERO_BALLON_ID = "hero_ballon_id";
	public const string HERO_GUN_ID = "hero_gun_id";
	public const string BUY_ITMES_JSONSTRING = "buy_items_jsonstring";
	public const string BUNDLE_VERSION_CODE = "bundle_version_code";
	public const string HERO_DEATHMODE_TICKET = "hero_deathmode_ticket";
	public const string GRANT_CELEBRATION_ITEM = "grant_celebration_item";
	public const string CONNECT_REWARD_COUNT = "connect_reward_count";
	public const string LAST_CONNECT_TIMESTAMP = "last_connect_timestamp";
	public const string HERO_BALLONS_JSONSTRING = "hero_ballons_jsonstring";
	public const string LANGUAGE_CODE = "";

	public const string BIRDS_LEVEL_JSONSTRING = "birds_level_jsonstring";
	
	
	protected override void Initialize() {
		// Installs the key array on EncryptedPlayerPrefs during singleton setup; because keys is
		// reached through the type name it is static state, so this array applies to every
		// EncryptedPlayerPrefs call in the program, not only those made from this class.
		EncryptedPlayerPrefs.keys = new string[] {
			"KEY_PLACEHOLDER_1",
			"KEY_PLACEHOLDER_2",
			"KEY_PLACEHOLDER_3",
			"KEY_PLACEHOLDER_4",
			"KEY_PLACEHOLDER_5"};			
	}

	public void SetBestScore(int score)
	{
		// Only a strictly higher score is recorded: with a best of 120, SetBestScore(120) does
		// nothing, while 121 logs the event and stores 121.
		if (GetBestScore () < score) {
			GACenter.Instance.LogEventValue("game","bestScore",score);
			EncryptedPlayerPrefs.SetInt(BEST_RECORD, score);
		}
	}

	public int GetBestScore()
	{
		return EncryptedPlayerPrefs.GetInt(BEST_RECORD, 0);
	}

	public void SetCoin(int coin)
	{
		// The value is saved before the two labels are touched, so if the panel references are
		// missing the store still holds the new amount even though the label update throws.
		EncryptedPlayerPrefs.SetInt(COIN, coin);

		RuntimeGameObject.Instance.uiController.ingamePanel.goldText.text = Util.ToFormattedThousands (coin);
		RuntimeGameObject.Instance.uiController.topOptionPanel.coinText.text = Util.ToFormattedThousands (coin);
	}

	public int GetCoin()
	{
		return EncryptedPlayerPrefs.GetInt(COIN, 0);
	}

	public void AddCoin(int coin)
	{
		// No bounds are applied: a negative argument subtracts, and the sum is stored exactly as
		// computed.
		SetCoin(GetCoin() + coin);
	}

	public void SetRubi(int rubi)
	{
		EncryptedPlayerPrefs.SetInt(RUBI, rubi);

		// Rubi is mirrored into the top panel and the in-game normal-mode label, in the same
		// save-then-display order as SetCoin.
		RuntimeGameObject.Instance.uiController.topOptionPanel.rubiText.text = Util.ToFormattedThousands(rubi);
		RuntimeGameObject.Instance.uiController.ingamePanel.normalModeRubiText.text = Util.ToFormattedThousands (rubi);
	}

	public int GetRubi()
	{
		return EncryptedPlayerPrefs.GetInt(RUBI, 0);
	}

	public void AddRubi(int val)
	{
		SetRubi (GetRubi () + val);
	}

	public void RemoveCoin(int coin)
	{
		// There is no floor at zero: holding 50 coins, RemoveCoin(80) stores and displays -30, so
		// any balance check has to happen before the call.
		SetCoin(GetCoin() - coin);
	}

	public void SetGameTimeLevel(int level)
	{
		EncryptedPlayerPrefs.SetInt(GAME_TIMELEVEL, level);
	}

	public int GetGameTimeLevel()
	{
		return EncryptedPlayerPrefs.GetInt(GAME_TIMELEVEL, 0);
	}

	public void SetScopeSizeLevel(int level)
	{
		EncryptedPlayerPrefs.SetInt(SCOPE_SIZE, level);
	}

	public int GetScopeSizeLevel()
	{
		return EncryptedPlayerPrefs.GetInt(SCOPE_SIZE, 0);
	}

	public void SetReloadCapacityLevel(int level)
	{
		EncryptedPlayerPrefs.SetInt(RELOAD_CAPACITY, level);
	}

	public int GetReloadCapacityLevel()
	{
		return EncryptedPlayerPrefs.GetInt(RELOAD_CAPACITY, 0);
	}

	public void SetShowTutorial(bool val)
	{
		EncryptedPlayerPrefs.SetBool(SHOW_TUTORIAL, val);
	}

	public bool GetShowTutorial()
	{
		return EncryptedPlayerPrefs.GetBool(SHOW_TUTORIAL, false);
	}

	public void SetUniqueBirdCount(int count)
	{
		EncryptedPlayerPrefs.SetInt(UNIQUE_BIRD_COUNT, count);
	}

	public int GetUniqueBirdCount()
	{
		// Defaults to 3 rather than 0 until a count has been stored.
		return EncryptedPlayerPrefs.GetInt(UNIQUE_BIRD_COUNT, 3);
	}

	public void SetKilledBirds(int val)
	{
		EncryptedPlayerPrefs.SetInt(KILLED_BIRDS, val);
	}

	public void AddKilledBirds()
	{
		// Each call reads the stored count and writes it back plus one, the same pattern
		// AddKilledUniqueBirds uses.
		SetKilledBirds(GetKilledBirds() + 1);
	}

	public int GetKilledBirds()
	{
		return EncryptedPlayerPrefs.GetInt(KILLED_BIRDS, 0);
	}

	public void SetKilledUniqueBirds(int val)
	{
		EncryptedPlayerPrefs.SetInt(KILLED_UNIQUEBIRDS, val);
	}

	public void AddKilledUniqueBirds()
	{
		SetKilledUniqueBirds(GetKilledUniqueBirds() + 1);
	}

	public int GetKilledUniqueBirds()
	{
		return EncryptedPlayerPrefs.GetInt(KILLED_UNIQUEBIRDS, 0);
	}

	public int GetCostumeFlag()
	{
		// Costume flags are stored and returned as raw ints; nothing here splits them into bits,
		// and both default to 0.
		return EncryptedPlayerPrefs.GetInt(COSTUME_FLAG, 0);
	}

	public void SetCostumeFlag(int flag)
	{
		EncryptedPlayerPrefs.SetInt(COSTUME_FLAG, flag);
	}

	public int GetConfirmCostumeFlag()
	{
		return EncryptedPlayerPrefs.GetInt(CONFIRM_COSTUME_FLAG, 0);
	}

	public void SetConfirmCostumeFlag(int flag)
	{
		EncryptedPlayerPrefs.SetInt(CONFIRM_COSTUME_FLAG, flag);
	}

	public void SetCostumeID(int val)
	{
		EncryptedPlayerPrefs.SetInt(COSTUME_ID, val);
	}

	public int GetCostumeID()
	{
		// Until a costume is saved this returns 1006, the same ID that appears in the default item
		// list of GetBuyItemJsonstring.
		return EncryptedPlayerPrefs.GetInt(COSTUME_ID, 1006);
	}

	public void SetSoundOn(bool val)
	{
		EncryptedPlayerPrefs.SetBool(SOUND_ON, val);
	}

	public bool GetSoundOn()
	{
		// Sound and music default to on, while the tutorial, load-data, remove-ads and death-mode
		// tutorial flags default to off.
		return EncryptedPlayerPrefs.GetBool(SOUND_ON, true);
	}

	public void SetMusicOn(bool val)
	{
		EncryptedPlayerPrefs.SetBool(MUSIC_ON, val);
	}

	public bool GetMusicOn()
	{
		return EncryptedPlayerPrefs.GetBool(MUSIC_ON, true);
	}

	public void SetBestCombo(int combo)
	{
		EncryptedPlayerPrefs.SetInt(BEST_COMBO, combo);
	}

	public int GetBestCombo()
	{
		return EncryptedPlayerPrefs.GetInt(BEST_COMBO, 0);
	}

	public void SetAchivementNameJsonString(string jsonstring)
	{
		EncryptedPlayerPrefs.SetString(ACHIVEMENT_JSONSTRING, jsonstring);
	}

	public string GetAchivementNameJsonString()
	{
		// Returns string.Empty rather than JSON text when nothing is stored, so anything parsing
		// it must handle that case; the subscription getter instead defaults to an empty JSON
		// array.
		return EncryptedPlayerPrefs.GetString(ACHIVEMENT_JSONSTRING, string.Empty);
	}

	public void SetUsedCouponListJsonString(string jsonstring)
	{
		EncryptedPlayerPrefs.SetString(USED_COUPON_LIST_JSONSTRING, jsonstring);
	}

	public string GetUsedCouponListJsonString()
	{
		return EncryptedPlayerPrefs.GetString(USED_COUPON_LIST_JSONSTRING, string.Empty);
	}

	public void SetCheckLoadData(bool val)
	{
		EncryptedPlayerPrefs.SetBool(CHECK_LOADDATA, val);
	}
	public bool GetCheckLoadData()
	{
		return EncryptedPlayerPrefs.GetBool(CHECK_LOADDATA, false);
	}
	
	public bool GetRemoveAds()
	{
		return EncryptedPlayerPrefs.GetBool(REMOVE_ADS, false);
	}
	
	public void SetRemoveAds(bool val)
	{
		EncryptedPlayerPrefs.SetBool(REMOVE_ADS, val);
	}
	

	public void SetLuckyTicket(int val)
	{
		EncryptedPlayerPrefs.SetInt(LUCKY_TICKET, val);
	}

	public int GetLuckyTicket()
	{
		// A fresh save reports one lucky ticket, so the first AddLuckyTicket call stores 2.
		return EncryptedPlayerPrefs.GetInt(LUCKY_TICKET, 1);
	}

	public void AddLuckyTicket()
	{
		SetLuckyTicket(GetLuckyTicket()+1);
	}
	
	#region HERO ACCESSARY 
	
	public int GetHeroBallonID()
	{
		return EncryptedPlayerPrefs.GetInt(HERO_BALLON_ID, 0);	
	}

	public void SetHeroBallonID(int val)
	{
		EncryptedPlayerPrefs.SetInt(HERO_BALLON_ID, val);	
	}
	
	public int GetHeroGunID ()
	{
		// Default gun 5001 is the same ID Hero.ResetGun loads, so a reset and a fresh save end up
		// with the same gun.
		return EncryptedPlayerPrefs.GetInt(HERO_GUN_ID, 5001);	
	}
	
	public void SetHeroGunID(int val)
	{
		EncryptedPlayerPrefs.SetInt(HERO_GUN_ID, val);	
	}
	
	public void SetHeroInstantBomb (int val)
	{
		EncryptedPlayerPrefs.SetInt(HERO_INSTANT_BOMB, val);
	}
	
	public int GetHeroInstantBom ()
	{
		// Defaults to 5; AddHeroInstantBomb with a negative value spends bombs, and nothing stops
		// the stored count from going below zero.
		return EncryptedPlayerPrefs.GetInt(HERO_INSTANT_BOMB, 5);
	}

	public void AddHeroInstantBomb (int val)
	{
		SetHeroInstantBomb(GetHeroInstantBom() + val);
	}
	
	public void SetHeroDeathModeTicket (int val)
	{
		EncryptedPlayerPrefs.SetInt (HERO_DEATHMODE_TICKET, val);
		// Unlike SetCoin, this setter finds the UI by scanning the scene with FindObjectOfType on
		// every call; if no UIController is active the lookup returns null, and Refresh throws
		// after the ticket count has already been saved.
		Object.FindObjectOfType<UIController>().mainPanel.Refresh();
	}

	public int GetHeroDeathModeTicket ()
	{
		// Defaults to 3 tickets until a value is stored.
		return EncryptedPlayerPrefs.GetInt (HERO_DEATHMODE_TICKET, 3);
	}

	public string GetSubscriptionItemsJsonstring()
	{
		return EncryptedPlayerPrefs.GetString(SUBSCRIPTION_ITEMS_JSONSTRING, "[]");		
	}
	
	public void SetSubscriptionItemsJsonstring (string jsonstring)
	{
		EncryptedPlayerPrefs.SetString(SUBSCRIPTION_ITEMS_JSONSTRING, jsonstring);
	}
	
	public string GetBuyItemJsonstring ()
	{
		return EncryptedPlayerPrefs.GetString(BUY_ITMES_JSONSTRING, "[1006]"); // initial item 1006
	}
	
	public void SetBuyItemJsonstring (string val)
	{
		EncryptedPlayerPrefs.SetString(BUY_ITMES_JSONSTRING, val);
	}
	
	
	
	
	public void SetBundleVersionCode(int val)
	{
		EncryptedPlayerPrefs.SetInt(BUNDLE_VERSION_CODE, val);	
	}
	
	public int GetBundleVersionCode()
	{
		// Falls back to BASE_BUNDLE_VERSION when no code has been stored, so a fresh install
		// reports that value.
		return EncryptedPlayerPrefs.GetInt(BUNDLE_VERSION_CODE, BASE_BUNDLE_VERSION);				
	}
	
	public void SetLocalGamblePeriod(int val)
	{
		EncryptedPlayerPrefs.SetInt(LOCAL_GAMBLE_PERIOD, val);
	}

	public int GetLocalGamblePeriod()
	{
		// The gamble and interstitial periods both default to 3 until stored.
		return EncryptedPlayerPrefs.GetInt(LOCAL_GAMBLE_PERIOD, 3);
	}
	
	public void SetLocalInterstitialPeriod (int val)
	{
		EncryptedPlayerPrefs.SetInt(LOCAL_INTERSTITIAL_PERIOD, val);	
	}

	public int GetLocalInterstitialPeriod ()
	{
		return EncryptedPlayerPrefs.GetInt(LOCAL_INTERSTITIAL_PERIOD, 3);	
	}

	public void SetLocalBombBirdProbability (double val)
	{
		// The double is narrowed to float before storing, so precision is lost: 0.1 comes back as
		// 0.1f, about 0.100000001 when widened again.
		EncryptedPlayerPrefs.SetFloat( LOCAL_BOMBBIRD_PROBABILITY, (float)val );
	}

	public float GetLocalBombBirdProbability ()
	{
		// Defaults are 0.3 for bomb, 1 for coin, 0.4 for rage and 0.3 for time birds; no setter
		// checks that a value lies between 0 and 1.
		return EncryptedPlayerPrefs.GetFloat(LOCAL_BOMBBIRD_PROBABILITY, 0.3f);
	}
	
	public void SetLocalCoinBirdProbability (double val)
	{
		EncryptedPlayerPrefs.SetFloat( LOCAL_COINBIRD_PROBABILITY, (float)val );
	}

	public float GetLocalCoinBirdProbability ()
	{
		return EncryptedPlayerPrefs.GetFloat(LOCAL_COINBIRD_PROBABILITY, 1f);
	}
	
	public void SetLocalRageBirdProbability (double val)
	{
		EncryptedPlayerPrefs.SetFloat( LOCAL_RAGEBIRD_PROBABILITY, (float)val );
	}

	public float GetLocalRageBirdProbability ()
	{
		return EncryptedPlayerPrefs.GetFloat(LOCAL_RAGEBIRD_PROBABILITY, 0.4f);
	}
	
	public void SetLocalTimeBirdProbability (double val)
	{
		EncryptedPlayerPrefs.SetFloat( LOCAL_TIMEBIRD_PROBABILITY, (float)val );
	}

	public float GetLocalTimeBirdProbability ()
	{
		return EncryptedPlayerPrefs.GetFloat(LOCAL_TIMEBIRD_PROBABILITY, 0.3f);
	}
	
	public void SetLocalPopupReviewCount (int val)
	{
		EncryptedPlayerPrefs.SetInt(LOCAL_POPUP_REVIEW_COUNT, val);	
	}

	public int GetLocalPopupReviewCount ()
	{
		return EncryptedPlayerPrefs.GetInt(LOCAL_POPUP_REVIEW_COUNT, 0);
	}
	
	public void SetLocalAttendanceDays(int days)
	{
		EncryptedPlayerPrefs.SetInt(LOCAL_ATTENDANCE_DAYS, days);	
	}

	public int GetLocalAttendanceDays()
	{
		return EncryptedPlayerPrefs.GetInt(LOCAL_ATTENDANCE_DAYS, 0);	
	}
	
	public void AddAttendanceDays(int incremet)
	{
		// Any increment is accepted, including a negative one, and is added to the stored count.
		SetLocalAttendanceDays(GetLocalAttendanceDays() + incremet);	
	}

	/// <summary>
	/// Stored as text because prefs hold no double, written and read in the invariant culture.
	/// </summary>
	public void SetLocalAttendanceStartTimestamp(double timestamp)
	{
		EncryptedPlayerPrefs.SetString(LOCAL_ATTENDANCE_START_TIMESTAMP, timestamp.ToString(CultureInfo.InvariantCulture));				
	}

	public double GetLocalAttendanceStartTimestamp()
	{
		string ret = EncryptedPlayerPrefs.GetString(LOCAL_ATTENDANCE_START_TIMESTAMP, string.Empty);
		// An empty string means nothing was stored and yields 0. Otherwise the text is parsed in
		// the invariant culture, so "12345.5" reads back as 12345.5 on any device locale, and text
		// that is not a number makes double.Parse throw FormatException.
		if( ret.Length > 0)
			return double.Parse(ret, CultureInfo.InvariantCulture);
		else
			return 0;
	}
	
	public void SetLocalAdsWatchedTimestamp(double timestamp)
	{
		// Uses the same text storage as the attendance timestamp; the getter below follows the
		// same empty-means-0 rule.
		EncryptedPlayerPrefs.SetString(LOCAL_ADS_WATCHED_TIMESTAMP, timestamp.ToString(CultureInfo.InvariantCulture));			
	}

	public double GetLocalAdsWatchedTimestamp()
	{
		string ret = EncryptedPlayerPrefs.GetString(LOCAL_ADS_WATCHED_TIMESTAMP, string.Empty);
		if( ret.Length > 0)
			return double.Parse(ret, CultureInfo.InvariantCulture);
		else
			return 0;
	}

	public void SetLocalDidShowDeathModeTutorial (bool val)
	{
		EncryptedPlayerPrefs.SetBool(LOCAL_DID_SHOW_DEATHMODE_TUTORIAL, val);	
	}	

	public bool GetLocalDidShowDeathModeTutorial()
	{
		return EncryptedPlayerPrefs.GetBool(LOCAL_DID_SHOW_DEATHMODE_TUTORIAL, false);
	}

		
	public void SetGrantCelebrationItem(bool val)
	{
		EncryptedPlayerPrefs.SetBool(GRANT_CELEBRATION_ITEM, val);
	}

	public bool GetGrantCelebrationItem()
	{
		return EncryptedPlayerPrefs.GetBool(GRANT_CELEBRATION_ITEM, false);
	}

	public int GetLastConnectTimestamp()
	{
		// Unlike the double timestamps, this one is stored as a plain int, so only whole values
		// within int range fit.
		return EncryptedPlayerPrefs.GetInt(LAST_CONNECT_TIMESTAMP, 0);
	}
	public void SetLastConnectTimestamp(int val)
	{
		EncryptedPlayerPrefs.SetInt(LAST_CONNECT_TIMESTAMP, val);	
	}
	
	public int GetConnectRewardCount()
	{
		// Both the default and the result are capped at maxCoinRewardCount: with a max of 5, an
		// empty store gives 5, and a stored 7 also gives 5.
		return Mathf.Min(GameConfigCenter.Instance.maxCoinRewardCount, EncryptedPlayerPrefs.GetInt(CONNECT_REWARD_COUNT, GameConfigCenter.Instance.maxCoinRewardCount));
	}

	public void SetConnectRewardCount(int val)
	{
		// Only an upper cap is applied; a negative value is stored as given.
		EncryptedPlayerPrefs.SetInt(CONNECT_REWARD_COUNT, Mathf.Min(val, GameConfigCenter.Instance.maxCoinRewardCount));	
	}
	
	public void AddConnectRewardCount(int val)
	{
		// Works from the capped count: with a max of 5 and a count of 4, adding 3 gives 7, which
		// is stored as 5; adding -2 to 5 stores 3.
		SetConnectRewardCount(GetConnectRewardCount() + val);	
	}
	

	
	
	public void SetHeroBallonsJsonString(string val)
	{
		EncryptedPlayerPrefs.SetString(HERO_BALLONS_JSONSTRING, val);	
	}
	
	public string GetHeroBallosJsonString()
	{
		return EncryptedPlayerPrefs.GetString(HERO_BALLONS_JSONSTRING, string.Empty);	
	}
	
	public void SetLocalTutorialFlags(string val)
	{
		EncryptedPlayerPrefs.SetString(LOCAL_TUTORIAL_FLAGS, val);		
	}

	public string GetLocalTutorialFlags()
	{
		// Tutorial flags are kept as one string whose format this class does not interpret, and it
		// is empty until set.
		return EncryptedPlayerPrefs.GetString(LOCAL_TUTORIAL_FLAGS, string.Empty);	
	}
		
	public double GetLocalFreeCoinStartTimestamp()
	{
		// The free coin and free rubi start times use the same invariant-culture text storage and
		// empty-means-0 read as the other double timestamps.
		string ret = EncryptedPlayerPrefs.GetString(LOCAL_FREE_COIN_START_TIMESTAMP, string.Empty);
		if( ret.Length > 0)
			return double.Parse(ret, CultureInfo.InvariantCulture);
		else
			return 0;
	}
	
	public void SetLocalFreeCoinStartTimestamp(double val)
	{
		EncryptedPlayerPrefs.SetString(LOCAL_FREE_COIN_START_TIMESTAMP, val.ToString(CultureInfo.InvariantCulture));	
	}
	
	public double GetLocalFreeRubiStartTimestamp()
	{
		string ret = EncryptedPlayerPrefs.GetString(LOCAL_FREE_RUBI_START_TIMESTAMP, string.Empty);
		if( ret.Length > 0)
			return double.Parse(ret, CultureInfo.InvariantCulture);
		else
			return 0;
	}
	
	public void SetLocalFreeRubiStartTimestamp(double val)
	{
		EncryptedPlayerPrefs.SetString(LOCAL_FREE_RUBI_START_TIMESTAMP, val.ToString(CultureInfo.InvariantCulture));			
	}

	public void SetLocalFreeRubiTryCount(int val)
	{
		// Try count and game rank are plain ints that default to 0.
		EncryptedPlayerPrefs.SetInt(LOCAL_FREE_RUBY_TRY_COUNT, val);
	}

	public void SetLocalGameRank(int rank)
	{
		EncryptedPlayerPrefs.SetInt(LOCAL_GAME_RANK, rank);
	}

	public int GetLocalGameRank()
	{
		return EncryptedPlayerPrefs.GetInt(LOCAL_GAME_RANK, 0);
	}

	public int GetLocalFreeRubiTryCount()
	{
		return EncryptedPlayerPrefs.GetInt(LOCAL_FREE_RUBY_TRY_COUNT, 0);
	}
	#endregion
	
	public void SetBirdsLevelJsonstring (string val)
	{
		EncryptedPlayerPrefs.SetString(BIRDS_LEVEL_JSONSTRING, val);	
	}

	public string GetBirdsLevelJsonstring ()
	{
		// Birds level data is stored as one string and read back unchanged, and it is empty when
		// never set.
		return EncryptedPlayerPrefs.GetString(BIRDS_LEVEL_JSONSTRING, string.Empty);	
	}

	public string GetLanguageCode()
	{
		return EncryptedPlayerPrefs.GetString (LANGUAGE_CODE, string.Empty);
	}

	public void SetLanguageCode(string val)
	{
		EncryptedPlayerPrefs.SetString (LANGUAGE_CODE , val);
	}
}
