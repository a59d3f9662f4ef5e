/*
 * Shows the hero's instant-bomb count and sells bombs for rubi or offers a rewarded ad. While the
 * panel is enabled it dims the game-mode selection panel and blocks its input. Disabling the panel
 * restores that panel and refreshes the main panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class BuyInstantItemPanel : BackButtonSupportMonoBehaviour {

	/// <summary>
	/// Rubi cost of one purchase; BuyBomb charges this amount and grants two bombs.
	/// </summary>
	const int price = 1;
	public Text bombCountText;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		base.OnEnable ();
		Refresh ();

		UIController uiController = Marathon.Singleton<RuntimeGameObject>.Instance.uiController;
		// Making the CanvasGroup non-interactable stops clicks from reaching the mode panel behind
		// this one; OnDisable sets it back.
		uiController.selectGamemodePanel.GetComponent<CanvasGroup> ().interactable = false;
		uiController.selectGamemodePanel.GetComponent<CanvasGroup> ().alpha = 0.1f;
	}

	void OnDisable()
	{
		base.OnDisable ();
		Marathon.Singleton<RuntimeGameObject>.Instance.uiController.mainPanel.Refresh ();
		UIController uiController = Marathon.Singleton<RuntimeGameObject>.Instance.uiController;
		uiController.selectGamemodePanel.GetComponent<CanvasGroup> ().interactable = true;
		uiController.selectGamemodePanel.GetComponent<CanvasGroup> ().alpha = 1f;
	}

	override public void BackAction()
	{
		base.BackAction();
	}

	public void WatchAD()
	{
		Marathon.Singleton<AdMobRewardADController>.Instance.Show (AdMobRewardADController.REWARD_TYPE.INSTANT_BOMB);
	}

	public void BuyBomb()
	{
		// Nothing is charged or granted unless CheckRubi accepts the price. With 5 rubi, one buy
		// leaves 4 rubi and adds 2 bombs.
		if (Marathon.Singleton<BuyItemCenter>.Instance.CheckRubi (price)) {
			
			Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent ("game","buy_bomb");

			Marathon.Singleton<GameProperty>.Instance.SetRubi (Marathon.Singleton<GameProperty>.Instance.GetRubi () - price);
			Marathon.Singleton<GameProperty>.Instance.AddHeroInstantBomb (2);
			// Re-reads the stored count so the label shows the new total.
			Refresh ();
		}
	}


	public void Refresh()
	{
		bombCountText.text = Marathon.Singleton<GameProperty>.Instance.GetHeroInstantBom().ToString();
	}
}
