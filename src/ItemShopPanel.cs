/*
 * Drives the shop screen's six tabs, each pairing a tab button with a content panel. Most tab
 * clicks first call Reset, which hides every panel and shrinks every tab. The click then enlarges
 * the chosen tab, shows its panel and asks the tutorial panel to show that tab's tutorial. The
 * new-mark badges are refreshed when that call's callback runs. A badge shows while its tab's
 * tutorial is incomplete; costume, reward and collection also have extra conditions. Badges are
 * refreshed on every enable.
 */
using UnityEngine;

public class ItemShopPanel : MonoBehaviour 
{
	public GameObject normalTab;

	public GameObject costumTab;

	public GameObject collectionTab;

	public GameObject accessaryTab;

	public GameObject gunTab;

	public GameObject gamebleTab;

	public GameObject normalPanel;

	public GameObject costumPanel;

	public GameObject collectionPanel;

	public GameObject accessaryPanel;

	public GameObject gunPanel;

	public GameObject coinShop;

	public GameObject gameblePanel;

	public GameObject collectionNewmark;

	public GameObject enchantNewmark;

	public GameObject costumeNewmark;

	public GameObject weaponNewmark;

	public GameObject balloonNewmark;

	public GameObject rewardNewmark;

	public UIController uiController;

	/// <summary>
	/// This is the scale for unselected tabs. The selected tab gets expandTabSize, so it appears
	/// 1.0 / 0.9, about 11%, larger.
	/// </summary>
	private const float normalTabSize = 0.9f;

	private const float expandTabSize = 1.0f;

	// Use this for initialization
	void Start () {
		// This runs only on the first Start, not on each enable.
		CostumeController.Instance.CheckAllOpenCondition();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable()
	{
		RefreshNewMark();
	}

	public void RefreshNewMark()
	{
		enchantNewmark.SetActive (!TutorialController.Instance.IsCompleteTutorial(TutorialController.TYPE.ENCHANT_TAP));
		balloonNewmark.SetActive (!TutorialController.Instance.IsCompleteTutorial(TutorialController.TYPE.BALLOON_TAP));
		weaponNewmark.SetActive (!TutorialController.Instance.IsCompleteTutorial(TutorialController.TYPE.WEAPON_TAP));
		// The costume badge stays while its tutorial is incomplete or while the GameCenter flag is
		// set. CostumTabClick clears that flag.
		bool hasCostumeNewmark = !TutorialController.Instance.IsCompleteTutorial(TutorialController.TYPE.COSTUME_TAP) ||
				 GameCenter.Instance.needCostumeTapNewmark;
		costumeNewmark.SetActive(hasCostumeNewmark);
		// For example, with the tutorial complete, zero lucky tickets and one gamble ad available,
		// the badge still shows.
		bool hasRewardNewmark = !TutorialController.Instance.IsCompleteTutorial(TutorialController.TYPE.REWARD_TAP) ||
				GameProperty.Instance.GetLuckyTicket() > 0 || GameCenter.Instance.CountOfAdsForGamble > 0;
		rewardNewmark.SetActive(hasRewardNewmark);
		bool hasCollectionNewmark = !TutorialController.Instance.IsCompleteTutorial(TutorialController.TYPE.COLLECTION_TAP) ||
				BirdLevelController.Instance.HasNewMark;
		collectionNewmark.SetActive(hasCollectionNewmark);
	}

	void OnDisable()
	{

	}

	void Reset()
	{
		// Hides all six tab panels. The coin shop is not touched.
		ResetTabSize();
		normalPanel.SetActive (false);
		costumPanel.SetActive (false);
		collectionPanel.SetActive (false);
		accessaryPanel.SetActive (false);
		gunPanel.SetActive (false);
		gameblePanel.SetActive (false);
	}

	void ResetTabSize()
	{
		normalTab.transform.localScale = new Vector3 (normalTabSize, normalTabSize, 1.0f);
		costumTab.transform.localScale = new Vector3 (normalTabSize, normalTabSize, 1.0f);
		collectionTab.transform.localScale = new Vector3 (normalTabSize, normalTabSize, 1.0f);
		accessaryTab.transform.localScale = new Vector3 (normalTabSize, normalTabSize, 1.0f);
		gunTab.transform.localScale = new Vector3 (normalTabSize, normalTabSize, 1.0f);
		gamebleTab.transform.localScale = new Vector3 (normalTabSize, normalTabSize, 1.0f);
	}

	public void NormalTabClick()
	{
		// Reset runs first so that only this tab's panel remains visible afterward.
		Reset();
		RuntimeGameObject.Instance.gameController.hero.figureHero.PlayRandomAnimation();
		normalTab.transform.localScale = new Vector3 (expandTabSize, expandTabSize, 1.0f);
		normalPanel.SetActive (true);
		uiController.tutorialPanel.Show(TutorialController.TYPE.ENCHANT_TAP, () => {
			RefreshNewMark ();
		});
	}

	public void CostumTabClick()
	{
		Reset();
		// The flag is cleared before the trailing RefreshNewMark call. If the costume tutorial is
		// already complete, the badge disappears at once without waiting for the tutorial
		// callback.
		GameCenter.Instance.needCostumeTapNewmark = false;
		RuntimeGameObject.Instance.gameController.hero.figureHero.PlayRandomAnimation();
		costumTab.transform.localScale = new Vector3 (expandTabSize, expandTabSize, 1.0f);
		costumPanel.SetActive (true);
		uiController.tutorialPanel.Show(TutorialController.TYPE.COSTUME_TAP, () => {
			RefreshNewMark ();
		});
		RefreshNewMark ();
	}

	public void CollectionTabClick()
	{
		Reset();
		RuntimeGameObject.Instance.gameController.hero.figureHero.PlayRandomAnimation();
		collectionTab.transform.localScale = new Vector3 (expandTabSize, expandTabSize, 1.0f);
		collectionPanel.SetActive (true);
		// The callback refreshes the badges again, so a tutorial that has just been completed
		// drops its badge.
		uiController.tutorialPanel.Show(TutorialController.TYPE.COLLECTION_TAP, () => {
			RefreshNewMark ();
		});
	}

	public void AccessaryTabClick()
	{
		Reset();
		RuntimeGameObject.Instance.gameController.hero.figureHero.PlayRandomAnimation();
		accessaryTab.transform.localScale = new Vector3 (expandTabSize, expandTabSize, 1.0f);
		accessaryPanel.SetActive (true);
		uiController.tutorialPanel.Show(TutorialController.TYPE.BALLOON_TAP, () => {
			RefreshNewMark ();
		});
	}

	public void GunTabClick()
	{
		// Unlike the other tabs, this one plays no hero animation.
		Reset();
		gunTab.transform.localScale = new Vector3 (expandTabSize, expandTabSize, 1.0f);
		gunPanel.SetActive (true);
		uiController.tutorialPanel.Show(TutorialController.TYPE.WEAPON_TAP, () => {
			RefreshNewMark ();
		});
	}

	public void GamebleTabClick()
	{
		// This method does not call Reset. The gamble panel opens over the current panel, and the
		// tab scales are left unchanged.
		RuntimeGameObject.Instance.gameController.hero.figureHero.PlayRandomAnimation();
		gameblePanel.SetActive (true);
		uiController.tutorialPanel.Show(TutorialController.TYPE.REWARD_TAP, () => {
			RefreshNewMark ();
		});
	}

	public void ShowCoinShop()
	{
		// The coin shop is separate from the tab panels, and Reset never hides it.
		coinShop.SetActive (true);
	}
}
