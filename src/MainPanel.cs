/*
 * Runs the main menu. The bottom banner ad is shown while the menu is enabled and hidden when it
 * is disabled. Start writes the bomb count into the game-mode selection panel. The reward button
 * spends one stored reward count for a random rubi or coin prize.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : MonoBehaviour 
{
	public Button startButton;

	public GameObject chargeDeathModeTicket;

	public GameObject rewardCoinPosition;

	public GameObject rewardRubiPosition;

	// Use this for initialization
	void Start () 
	{
		Refresh ();
	}

	void Update () 
	{ 
	}
	void OnEnable()
	{
		AdMobCenter.Instance.ShowBottomBanner();
	}
	void OnDisable()
	{
		AdMobCenter.Instance.HideBottomBanner();
	}
	public void Refresh ()
	{
		RuntimeGameObject.Instance.uiController.selectGamemodePanel.bombText.text = GameProperty.Instance.GetHeroInstantBom().ToString();
	}

	public void RewardButtonAction()
	{
		// Nothing happens when the count is zero or below. Each press consumes at most one reward.
		if(GameProperty.Instance.GetConnectRewardCount() > 0)
		{
			GameProperty.Instance.AddConnectRewardCount (-1);

			GameController gameController = GameObject.FindObjectOfType<GameController>();

			// The integer Range returns 0 to 999, so rubiDropRatio is read as parts per 1000. For
			// example, a ratio of 50 gives a 5% chance of one rubi; otherwise the prize is 50
			// coins.
			int rubiRandom = UnityEngine.Random.Range(0,1000);


			if(rubiRandom < GameConfigCenter.Instance.rubiDropRatio)
			{
				GameProperty.Instance.AddRubi(1);
				RuntimeGameObject.Instance.audioController.PlayRubi();
				// The effect is placed at the matching reward position and drawn at double scale.
				GameObject rubiDrop = Instantiate(gameController.prefebsController.rubiDropObject);
				rubiDrop.transform.position = rewardRubiPosition.transform.position;
				rubiDrop.transform.localScale = new Vector3(2f, 2f, 2f);				
			}
			else
			{
				GameProperty.Instance.AddCoin(50);
				RuntimeGameObject.Instance.audioController.PlayCoin();
				GameObject successShot = Instantiate(gameController.prefebsController.successShotObject);
				successShot.transform.position = rewardCoinPosition.transform.position;
				successShot.transform.localScale = new Vector3(2f, 2f, 2f);
			}
		}
	}
}
