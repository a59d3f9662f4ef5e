/*
 * Runs the in-game tutorial as a chain of phases held in tutorialIndex. OnEnable puts the game
 * into tutorial mode and calls ShowTutorialPanel. That method shows the panel for the current
 * phase and, in the delegate it passes to ForcedShow, sets up aims, click handling and repeated
 * bird spawns through InvokeRepeating. The public OnEvent methods react to game events by moving
 * to the next phase and calling ShowTutorialPanel again, mostly after a short Invoke delay. The
 * last phase, like SkipTutorial, marks the tutorial as shown, restores the initial bomb count and
 * reloads the level.
 */
using UnityEngine;
using Marathon;

public class TutorialScene : MonoBehaviour {

	public enum PHASE {
		START_1 = 0,
		START_2,		
		LEFT_SHOT,  // 左のトリ
		RIGHT_SHOT,
		COMBO,
		RELOAD,
		BOMB,
		RAGE_DESCRIPTION
	}

	/// <summary>
	/// Not set in OnEnable, so a fresh component starts at START_1, the enum's zero value.
	/// </summary>
	private PHASE tutorialIndex;

	public UIController uiController;

	public GameController gameController;

	public GameObject gameTutorialPanel;

	public GameObject leftHandImage;

	public GameObject rightHandImage;

	public GameObject rageInfoImage;

	/// <summary>
	/// Side used for the next BothSideEmit spawn; the COMBO phase resets it to true so spawning
	/// starts on the left.
	/// </summary>
	private bool bLeftEmit;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()                       
	{
		// Zero bombs here means the player gets a bomb only in the BOMB phase, which sets the
		// count to 1.
		Marathon.Singleton<GameProperty>.Instance.SetHeroInstantBomb(0);
		uiController.ShowIngamePanel();
		FindObjectOfType<GameController>().gameStatus = GameController.GAMESTATUS.TUTORIAL;
		FindObjectOfType<GameController>().BulletCount = 10;
		ShowTutorialPanel();
		FindObjectOfType<Background>().PrepareForTutorial();
		uiController.ingamePanel.skipButton.SetActive(true);
		uiController.ingamePanel.pauseButton.interactable = false;
	}

	void ShowTutorialPanel()
	{
		gameController.BulletCount = gameController.maxBullets;
		// Stops spawns and delayed calls left from the previous phase before this phase starts its
		// own.
		CancelInvoke();
		gameTutorialPanel.SetActive(false);
		if ( tutorialIndex == PHASE.START_1)
		{
			// START_1 and START_2 only chain forward: the delegate sets the next phase and
			// re-enters this method.
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex, delegate {
				tutorialIndex =  PHASE.START_2;
				ShowTutorialPanel();
			});
		} else if ( tutorialIndex == PHASE.START_2 ) {
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex, delegate {
				tutorialIndex =  PHASE.LEFT_SHOT;
				ShowTutorialPanel();
			});
		} else 	if ( tutorialIndex == PHASE.LEFT_SHOT ) {
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex, delegate {
				gameTutorialPanel.SetActive(true);
				rightHandImage.SetActive(false);
				leftHandImage.SetActive(true);
				FindObjectOfType<Background>().rightAim.SetActive(false);
				FindObjectOfType<Background>().leftAim.SetActive(true);
				FindObjectOfType<InGamePanel>().EnableLetShotClick();
				// First spawn after 2.5 s, then one every 2 s, until OnEventKillBird cancels it.
				InvokeRepeating("LeftEmit", 2.5f, 2f);
			});
		} else if ( tutorialIndex == PHASE.RIGHT_SHOT ) {
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex, delegate {
				gameTutorialPanel.SetActive(true);
				rightHandImage.SetActive(true);
				leftHandImage.SetActive(false);
				FindObjectOfType<Background>().rightAim.SetActive(true);
				FindObjectOfType<Background>().leftAim.SetActive(false);
				FindObjectOfType<InGamePanel>().EnableRightShotClick();
				InvokeRepeating("RightEmit", 2.5f, 2f);
			});
		} else if ( tutorialIndex == PHASE.COMBO ) {
			// Both aims and both shot inputs are enabled before the panel appears, unlike the
			// single-side phases.
			FindObjectOfType<Background>().rightAim.SetActive(true);
			FindObjectOfType<Background>().leftAim.SetActive(true);
			FindObjectOfType<InGamePanel>().EnableShotClick();
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex , delegate {
				gameController.Combo = 0;
				bLeftEmit = true;
				InvokeRepeating("BothSideEmit", 2f, 1f);
			});
		} else if ( tutorialIndex == PHASE.RELOAD ) {
			// Emptying the magazine forces a reload, which OnEventReload waits for; no delegate is
			// needed.
			gameController.BulletCount = 0;
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex , null);
		} else if ( tutorialIndex == PHASE.BOMB ) {
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex , delegate {
				Marathon.Singleton<GameProperty>.Instance.SetHeroInstantBomb(1);
				FindObjectOfType<Background>().rightAim.GetComponent<AimController>().aimSpriteRenderer.enabled = false;
				FindObjectOfType<Background>().leftAim.GetComponent<AimController>().aimSpriteRenderer.enabled = false;
				FindObjectOfType<InGamePanel>().DisableShotClick();
				FindObjectOfType<Background>().EnableTutorialBombClickAlert();
				uiController.ingamePanel.bombCountText.text = Marathon.Singleton<GameProperty>.Instance.GetHeroInstantBom().ToString();
				// Spawns start at once and alternate sides every 0.5 s while the player uses the
				// bomb.
				InvokeRepeating("BothSideEmit", 0f, 0.5f);
			} );
		} else if ( tutorialIndex == PHASE.RAGE_DESCRIPTION ) {
			gameTutorialPanel.SetActive(true);
			rightHandImage.SetActive(false);
			leftHandImage.SetActive(false);
			rageInfoImage.SetActive(true);
			FindObjectOfType<UIController>().tutorialPanel.ForcedShow(tutorialIndex , delegate {
				Marathon.Singleton<GameProperty>.Instance.SetShowTutorial(true);
				Marathon.Singleton<GameProperty>.Instance.SetHeroInstantBomb(InitialData.InitialBomb);
				FindObjectOfType<GameController>().ReloadLevel();
			} );
		}
	}

	void LeftEmit()
	{
		gameTutorialPanel.SetActive(false);
		FindObjectOfType<BirdEmitter>().TutorialEmit(true);
	}

	void RightEmit()
	{
		gameTutorialPanel.SetActive(false);
		FindObjectOfType<BirdEmitter>().TutorialEmit(false);
	}

	void BothSideEmit()
	{
		if ( bLeftEmit )
		{
			LeftEmit();
		} else {
			RightEmit();
		}
		bLeftEmit = !bLeftEmit;
	}

	public void OnEventKillBird(bool bPerfect)
	{
		Debug.Log("OnEventKillBird -->index --->" + tutorialIndex);
		 // Only the first kill in LEFT_SHOT or RIGHT_SHOT advances the phase; kills in other
		 // phases are only logged.
		 if ( tutorialIndex == PHASE.LEFT_SHOT )
		{
			tutorialIndex =  PHASE.RIGHT_SHOT;
			CancelInvoke();
			Invoke("ShowTutorialPanel", 0.4f);
			gameController.ReloadBullets();
		} else if ( tutorialIndex == PHASE.RIGHT_SHOT ) {
			tutorialIndex = PHASE.COMBO;
			CancelInvoke();
			Invoke("ShowTutorialPanel", 0.4f);
		}
	}

	public void OnEventReload()
	{
		if ( tutorialIndex == PHASE.RELOAD )
		{
			tutorialIndex = PHASE.BOMB;
			// Unlike the kill and bomb events, this does not call CancelInvoke itself;
			// ShowTutorialPanel cancels pending invokes when it runs.
			Invoke("ShowTutorialPanel", 0.8f);
		}
	}

	public void OnEventBomb()
	{
		if ( tutorialIndex == PHASE.BOMB)
		{
			tutorialIndex = PHASE.RAGE_DESCRIPTION;
			CancelInvoke();
			FindObjectOfType<Background>().reloadTouchObject.SetActive(false);
			Invoke("ShowTutorialPanel", 1.5f);
		}
	}

	public void OnEventCombo(int combo)
	{
		Debug.Log("1onEventCombo -->" + combo + "index --->" + tutorialIndex);
		 if ( tutorialIndex == PHASE.COMBO)
		{
			Debug.Log ("2onEventCombo -->" + combo );
			// Example: a combo of 2 is ignored, while 3 or more moves straight to RELOAD with no
			// delay.
			if ( combo >= 3)
			{
				tutorialIndex = PHASE.RELOAD;
				ShowTutorialPanel();
			}
		}
	}

	public void SkipTutorial()
	{
		// Same closing steps as the RAGE_DESCRIPTION delegate, so skipping leaves the same saved
		// state as finishing.
		Marathon.Singleton<GameProperty>.Instance.SetShowTutorial(true);
		Marathon.Singleton<GameProperty>.Instance.SetHeroInstantBomb(InitialData.InitialBomb);
		FindObjectOfType<GameController>().ReloadLevel();
	}
}
