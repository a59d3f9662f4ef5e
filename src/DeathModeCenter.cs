/*
 * Loads death-mode reward tiers from the DeathModeRewards text resource and tracks the tier
 * reached and the best combo for a run. rewardIndex -1 means no tier has been reached. The Next
 * methods read tier rewardIndex + 1 and return 0 past the last tier. ShowGameOver ends the game,
 * shows the death-mode panel and grants the rubi of the current tier.
 */
using UnityEngine;
using Marathon;
using LitJson;

public class DeathModeCenter : Singleton<DeathModeCenter>
{
	/// <summary>
	/// An array of objects, each read for integer "hunt" and "rubi" fields.
	/// </summary>
	public JsonData rewards;
	
	public int maxCombo = 0;
	public int rewardIndex = -1;

	protected override void Initialize()
	{
		base.Initialize();			
		TextAsset reward = Resources.Load ("DeathModeRewards") as TextAsset;
		rewards = JsonMapper.ToObject(reward.text);
	}
	
	/// <summary>
	/// Puts the run back to "no tier reached" so CurrentReward returns 0.
	/// </summary>
	public void Reset()
	{
		rewardIndex = -1;
		maxCombo = 0;
	}

	public int NextHuntCount()
	{
		int nextIndex = rewardIndex + 1;
		if (rewards.Count > nextIndex)
		{
			return (int)rewards[nextIndex]["hunt"];
		}
		return 0;
	}

	public int NextReward()
	{
		int nextIndex = rewardIndex + 1;
		if (rewards.Count > nextIndex)
		{
			return (int)rewards[nextIndex]["rubi"];
		}
		return 0;
	}

	public int CurrentReward()
	{
		// Example: with three tiers, rewardIndex 2 returns the third tier's rubi, while -1 returns
		// 0.
		if (rewards.Count > rewardIndex && rewardIndex != -1)
		{
			return (int)rewards[rewardIndex]["rubi"];
		}
		return 0;
	}
	
	public void ShowGameOver(int maxCombo)
	{
		this.maxCombo = maxCombo;
		Singleton<RuntimeGameObject>.Instance.audioController.StopBGGaming();
		
		GameObject.FindObjectOfType<GameController>().gameStatus = GameController.GAMESTATUS.GAMEOVER;
		UIController uiController = GameObject.FindObjectOfType<UIController>();
		uiController.gameoverDatahModePanel.gameObject.SetActive(true);		
		
		// Rubi is added before the in-game rubi text is refreshed, so the text shows the new
		// total.
		Singleton<GameProperty>.Instance.AddRubi(CurrentReward());
		uiController.ingamePanel.rubiText.text = Singleton<GameProperty>.Instance.GetRubi().ToString();
	}	
}
