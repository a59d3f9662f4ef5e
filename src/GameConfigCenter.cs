/*
 * Holds server config state and values, and a map from item bird type to spawn probability copied
 * from GameProperty. Fetching asks the scene's WebClientCenter for config until didReceiveConfig
 * is set; applying runs once, only after that.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Marathon;

public class GameConfigCenter : Marathon.Singleton<GameConfigCenter> 
{
	public bool didReceiveConfig;
	public bool didApplyConfigAtGame;
	public Dictionary<int, float> itemBirdProbabilityDic;
	public int rubiDropRatio = 15;
	public int maxCoinRewardCount = 100;
	public int coinRewardSeconds = 120;
	public string fanpageURL = string.Empty;


	protected override void Initialize ()
	{
		base.Initialize ();
		// The map is created before migration runs. Refresh writes through the indexer, so
		// repeated calls overwrite the three entries instead of adding duplicates.
		itemBirdProbabilityDic = new Dictionary<int, float> ();
		Singleton<MigrationCenter>.Instance.DoMigrate (false);
	}

	public void Refresh()
	{
		itemBirdProbabilityDic[(int)UniqueBird.TYPE.ITEM_BOMB] = Marathon.Singleton<GameProperty>.Instance.GetLocalBombBirdProbability();
		itemBirdProbabilityDic[(int)UniqueBird.TYPE.ITEM_RAGE] = Marathon.Singleton<GameProperty>.Instance.GetLocalRageBirdProbability();
		itemBirdProbabilityDic[(int)UniqueBird.TYPE.ITEM_TIME] = Marathon.Singleton<GameProperty>.Instance.GetLocalTimeBirdProbability();
	}

	public void FetchGameConfigFromWebClientCenter()
	{
		if (didReceiveConfig) 
		{
			return;
		}
		// Needs a WebClientCenter in the loaded scene; FindObjectOfType returns null when there is
		// none.
		UnityEngine.Object.FindObjectOfType<WebClientCenter>().FetchGameConfig ();
	}

	public void ApplyGameConfigAtGame()
	{
		if (didApplyConfigAtGame) 
		{
			return;
		}

		if (!didReceiveConfig) 
		{
			return;
		}

		if (!Marathon.Singleton<GameProperty>.Instance.GetShowTutorial ()) 
		{
			return;
		}

		// didApplyConfigAtGame is set only here, so any early return above leaves it false and a
		// later call can still apply the config.
		Singleton<AttendanceController>.Instance.CheckShowingDiary ();
		didApplyConfigAtGame = true;
	}
}
