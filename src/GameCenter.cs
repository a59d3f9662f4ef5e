/*
 * Holds session tuning values and play counters, and moves player progress between GameProperty
 * and a JSON save. SaveGame gathers each GameProperty value under a fixed key, serializes the
 * dictionary with LitJson, and hands the UTF-8 bytes to GooglePlayServiceController. LoadGame
 * reverses this: it decodes the bytes, writes each key back through the GameProperty setters, runs
 * the migration, then shows an alert. Confirming that alert reloads the current scene. The key
 * names in the two methods must match for a value to survive a save and restore.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using LitJson;

public class GameCenter : Marathon.Singleton<GameCenter>
{
	public float comboBonusRate = 0.2f;
	public float perfectBonusRate = 0.4f;
	public float scopeSize;
	public float maxBullet;
	public float extraTime;
	public int gamePlayCount;
	public int totalGamePlayCount = 0;
	public int totalShowRewardAdsForGamble = 0;
	/// <summary>
	/// Plays minus rewarded gamble ads shown, clamped at zero: 5 plays and 3 ads give 2, while 3
	/// plays and 5 ads give 0 rather than -2.
	/// </summary>
	public int CountOfAdsForGamble { get { return Mathf.Max (0, totalGamePlayCount - totalShowRewardAdsForGamble); }}
	public bool needCostumeTapNewmark = false;
	public bool attemptGPGLogin = false;

	protected override void Initialize ()
	{
		base.Initialize ();
	}

	/// <summary>
	/// Both counters rise together; totalGamePlayCount is the one CountOfAdsForGamble reads.
	/// </summary>
	public void AddGamePlayCount()
	{
		gamePlayCount++;
		totalGamePlayCount++;
	}

	#region SaveLoad
	public void LoadGame(byte[] data)
	{
		// The bytes must be UTF-8 JSON holding an object, as SaveGame produces.
		string encodedJsonData = Encoding.UTF8.GetString (data);
		JsonData decodedJsonData = JsonMapper.ToObject (encodedJsonData);

		// Keys from here through unique_bird_count are read without a check and so must be
		// present; the later keys are tested with Keys.Contains so saves lacking them still load.
		int coin = (int)decodedJsonData ["coin"];
		int version = (int)decodedJsonData ["version"];
		Marathon.Singleton<GameProperty>.Instance.SetCoin (coin);
		Marathon.Singleton<GameProperty>.Instance.SetBestCombo ((int)decodedJsonData ["best_combo"]);
		Marathon.Singleton<GameProperty>.Instance.SetBestScore ((int)decodedJsonData ["best_record"]);
		Marathon.Singleton<GameProperty>.Instance.SetConfirmCostumeFlag ((int)decodedJsonData ["confirm_costume_flag"]);
		Marathon.Singleton<GameProperty> .Instance.SetCostumeFlag ((int)decodedJsonData ["costume_flag"]);
		Marathon.Singleton<GameProperty>.Instance.SetCostumeID((int)decodedJsonData["costume_id"]);
		Marathon.Singleton<GameProperty>.Instance.SetKilledBirds((int)decodedJsonData["killed_birds"]);
		Marathon.Singleton<GameProperty>.Instance.SetKilledUniqueBirds((int)decodedJsonData["killed_uniquebirds"]);
		Marathon.Singleton<GameProperty>.Instance.SetReloadCapacityLevel((int)decodedJsonData["reload_capacity"]);
		Marathon.Singleton<GameProperty>.Instance.SetScopeSizeLevel((int)decodedJsonData["scope_size"]);
		Marathon.Singleton<GameProperty>.Instance.SetUniqueBirdCount((int)decodedJsonData["unique_bird_count"]);
		// When an optional key is absent, the current GameProperty value is left as it is rather
		// than reset.
		if(decodedJsonData.Keys.Contains("remove_ads"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetRemoveAds((bool)decodedJsonData["remove_ads"]);
		}
		if(decodedJsonData.Keys.Contains("rubi"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetRubi((int)decodedJsonData["rubi"]);
		}
		if(decodedJsonData.Keys.Contains("used_coupon_list_jsonstring"))
		{
			// These fields hold JSON already encoded as text, so ToString passes the stored string
			// through and keeps it as one value.
			Marathon.Singleton<GameProperty>.Instance.SetUsedCouponListJsonString(decodedJsonData["used_coupon_list_jsonstring"].ToString());
		}
		if(decodedJsonData.Keys.Contains("game_timelevel"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetGameTimeLevel((int)decodedJsonData["game_timelevel"]);
		}
		if(decodedJsonData.Keys.Contains("hero_ballon_id"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetHeroBallonID((int)decodedJsonData["hero_ballon_id"]);
		}
		if(decodedJsonData.Keys.Contains("subscription_items_jsonstring_ver2"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetSubscriptionItemsJsonstring(decodedJsonData["subscription_items_jsonstring_ver2"].ToString());
		}
		if(decodedJsonData.Keys.Contains("hero_instant_bomb"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetHeroInstantBomb((int)decodedJsonData["hero_instant_bomb"]);
		}
		if(decodedJsonData.Keys.Contains("hero_gun_id"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetHeroGunID((int)decodedJsonData["hero_gun_id"]);
		}
		if(decodedJsonData.Keys.Contains("buy_items_jsonstring"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetBuyItemJsonstring(decodedJsonData["buy_items_jsonstring"].ToString());
		}
		if(decodedJsonData.Keys.Contains("bundle_version_code"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetBundleVersionCode((int)decodedJsonData["bundle_version_code"]);
		}
		if(decodedJsonData.Keys.Contains("hero_deathmode_ticket"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetHeroDeathModeTicket((int)decodedJsonData["hero_deathmode_ticket"]);
		}
		if(decodedJsonData.Keys.Contains("grant_celebration_item"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetGrantCelebrationItem((bool)decodedJsonData["grant_celebration_item"]);	
		}
		if(decodedJsonData.Keys.Contains("hero_ballons_jsonstring"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetHeroBallonsJsonString(decodedJsonData["hero_ballons_jsonstring"].ToString());
		}
		if(decodedJsonData.Keys.Contains("birds_level_jsonstring"))
		{
			Marathon.Singleton<GameProperty>.Instance.SetBirdsLevelJsonstring(decodedJsonData["birds_level_jsonstring"].ToString());
		}

		// Migration runs after every loaded value is written, so it works on the restored data.
		Marathon.Singleton<MigrationCenter>.Instance.DoMigrate(true);

		// The load flag is set and the active scene reloaded only from the alert's callback, so
		// objects rebuild from the restored values after the player confirms.
		Marathon.Singleton<AlertViewController>.Instance.Show(Marathon.Util.LocalizedText("game_load_success_message"), () =>{
			Marathon.Singleton<GameProperty>.Instance.SetCheckLoadData(true);
			Application.LoadLevel(Application.loadedLevel);                   
		});
	}

	public void SaveGame()
	{
		Dictionary<string, object> jsonData = new Dictionary<string, object>();
		// The written version is always 2.
		jsonData.Add ("version", 2);
		jsonData.Add ("coin", Marathon.Singleton<GameProperty>.Instance.GetCoin());
		jsonData.Add ("best_combo", Marathon.Singleton<GameProperty>.Instance.GetBestCombo ());
		jsonData.Add ("best_record", Marathon.Singleton<GameProperty>.Instance.GetBestScore ());
		jsonData.Add ("confirm_costume_flag", Marathon.Singleton<GameProperty>.Instance.GetConfirmCostumeFlag ());
		jsonData.Add ("costume_flag", Marathon.Singleton<GameProperty>.Instance.GetCostumeFlag ());
		jsonData.Add ("costume_id", Marathon.Singleton<GameProperty>.Instance.GetCostumeID());
		jsonData.Add ("killed_birds", Marathon.Singleton<GameProperty>.Instance.GetKilledBirds());
		jsonData.Add ("killed_uniquebirds", Marathon.Singleton<GameProperty>.Instance.GetKilledUniqueBirds());
		jsonData.Add ("reload_capacity", Marathon.Singleton<GameProperty>.Instance.GetReloadCapacityLevel());
		jsonData.Add ("game_timelevel", Marathon.Singleton<GameProperty>.Instance.GetGameTimeLevel());
		jsonData.Add ("scope_size", Marathon.Singleton<GameProperty>.Instance.GetScopeSizeLevel());
		jsonData.Add ("unique_bird_count", Marathon.Singleton<GameProperty>.Instance.GetUniqueBirdCount());
		jsonData.Add ("used_coupon_list_jsonstring", Marathon.Singleton<GameProperty>.Instance.GetUsedCouponListJsonString());
		jsonData.Add ("rubi", Marathon.Singleton<GameProperty>.Instance.GetRubi());
		jsonData.Add ("remove_ads", Marathon.Singleton<GameProperty>.Instance.GetRemoveAds());
		jsonData.Add ("hero_ballon_id", Marathon.Singleton<GameProperty>.Instance.GetHeroBallonID());
		jsonData.Add ("subscription_items_jsonstring_ver2", Marathon.Singleton<GameProperty>.Instance.GetSubscriptionItemsJsonstring());
		jsonData.Add ("hero_instant_bomb", Marathon.Singleton<GameProperty>.Instance.GetHeroInstantBom());
		jsonData.Add ("hero_gun_id", Marathon.Singleton<GameProperty>.Instance.GetHeroGunID());
		jsonData.Add ("buy_items_jsonstring", Marathon.Singleton<GameProperty>.Instance.GetBuyItemJsonstring());
		jsonData.Add ("hero_deathmode_ticket", Marathon.Singleton<GameProperty>.Instance.GetHeroDeathModeTicket());
		jsonData.Add ("bundle_version_code", Marathon.Singleton<GameProperty>.Instance.GetBundleVersionCode());
		jsonData.Add ("grant_celebration_item", Marathon.Singleton<GameProperty>.Instance.GetGrantCelebrationItem());
		jsonData.Add ("hero_ballons_jsonstring", Marathon.Singleton<GameProperty>.Instance.GetHeroBallosJsonString());
		jsonData.Add ("birds_level_jsonstring", Marathon.Singleton<GameProperty>.Instance.GetBirdsLevelJsonstring());

		// Each key here must match the one LoadGame reads; renaming it on one side only drops that
		// value on restore.
		string jsonString = JsonMapper.ToJson (jsonData);
		Marathon.Singleton<GooglePlayServiceController>.Instance.SaveGameData (Encoding.UTF8.GetBytes (jsonString));
	}
	#endregion
}
