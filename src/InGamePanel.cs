/*
 * Runs the in-game heads-up display. Each time it is enabled, it chooses the death-mode or
 * normal-mode layout from the scene's GameController and shows the death-mode tutorial only once.
 * It also fills the coin, rubi and bomb labels and hides the bottom banner ad. FixedUpdate keeps
 * the bomb button usable only while bombs remain and play has started or is in tutorial. Gameplay
 * code calls the public methods to show the shot buttons, switch the music title, fire a bomb and
 * refresh the death-mode target. The back button pauses the game.
 */
using UnityEngine;
using Marathon;
using UnityEngine.UI;

public class InGamePanel : BackButtonSupportMonoBehaviour {

	public Text scoreText;

	public Text reloadText;

	public Text timeText;

	public Text comboText;

	public Text goldText;

	public Text rageLvText;

	public Text rageConditionText;

	public Text rubiText;

	public Text musicTitle;

	public Text normalModeRubiText;

	public GameObject reloadAlert;
	
	public GameObject newRecordImage;

	public GameObject tutorialCheckMark;

	public GameObject rageGauge;

	public GameObject bottomUI;

	public Button leftShotButton;

	public Button rightShotButton;

	public Button cameraButton;
	
	public Button bombButton;
	
	public Button pauseButton;
	
	public bool checkNotShowAgain = false;
	
	public Text bombCountText;
	
	public Text goodText;
	
	public Text deathModeRubiText;
	
	public Text deathModeTargetText;
	
	public GameObject bomePrefebs;
	
	public GameObject skipButton;
	
	public GameObject autoShotFakeButtons;
	
	public GameObject normalModeUI;
	
	public GameObject deathModeUI;
	
	public GameObject deathModeTutorial;

	void Start()
	{
		cameraButton.interactable = false;
		SetGamingMusicTitle();
	}
	
	void Update()
	{
	}
	
	void FixedUpdate()
	{
		// This is checked again on every physics step, so the button turns off as soon as the
		// stored bomb count reaches zero, whichever code spent the last one.
		bombButton.interactable = GameProperty.Instance.GetHeroInstantBom() > 0 && RuntimeGameObject.Instance.gameController.IsStartOrTutorial;
	}
	
	void OnEnable()
	{
		base.OnEnable();
		// The mode is read from the GameController at enable time. The two layouts are mutually
		// exclusive: exactly one of them is active.
		bool isDeathMode = GameObject.FindObjectOfType<GameController>().isDeathMode;
		deathModeUI.SetActive(isDeathMode);
		normalModeUI.SetActive(!isDeathMode);
		// The stored flag is set right after the tutorial is shown, so later enables skip it while
		// the flag stays true.
		if(isDeathMode
				&& !GameProperty.Instance.GetLocalDidShowDeathModeTutorial())
		{
			deathModeTutorial.SetActive(true);
			GameProperty.Instance.SetLocalDidShowDeathModeTutorial(true);
		}
		goldText.text = Marathon.Util.ToFormattedThousands(GameProperty.Instance.GetCoin ());
		rubiText.text = Marathon.Util.ToFormattedThousands(GameProperty.Instance.GetRubi());
		normalModeRubiText.text = Marathon.Util.ToFormattedThousands(GameProperty.Instance.GetRubi());
		AdMobCenter.Instance.HideBottomBanner();
		rageGauge.SetActive(true);
		bombCountText.text = GameProperty.Instance.GetHeroInstantBom().ToString();

		RefreshDeathModeText();
	} 

	public override void BackAction ()
	{
		GameObject.FindObjectOfType<GameController>().Pause();
		// The game is paused in every case. The pause panel opens only outside the tutorial, so a
		// back press during the tutorial pauses without showing a menu.
		if(RuntimeGameObject.Instance.gameController.gameStatus != GameController.GAMESTATUS.TUTORIAL)
		{
			GameObject.FindObjectOfType<UIController>().pausePanel.SetActive(true); 
		}
	}

	public void DisableShotClick()
	{
		leftShotButton.gameObject.SetActive(false);
		rightShotButton.gameObject.SetActive(false);
	}

	public void EnableShotClick()
	{
		leftShotButton.gameObject.SetActive(true);
		rightShotButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows only the left button. The method name is kept as it stands.
	/// </summary>
	public void EnableLetShotClick()
	{
		leftShotButton.gameObject.SetActive(true);
		rightShotButton.gameObject.SetActive(false);
	}

	public void EnableRightShotClick()
	{
		leftShotButton.gameObject.SetActive(false);
		rightShotButton.gameObject.SetActive(true);
	}

	public void ToggleCheckDonotShowAgain()
	{
		checkNotShowAgain = ! checkNotShowAgain;
		// After each call, the check mark's visibility matches the flag.
		tutorialCheckMark.SetActive(checkNotShowAgain);
	}

	public void MarkCheckNotShow() {
	}

	public void SetRageMusiceTitle()
	{
		musicTitle.text = "Dysfunction_AL - Reckless (ft. Blue_Wave_Theory)";
	}
	
	public void SetGamingMusicTitle()
	{
		musicTitle.text = "Blue_Wave_Theory - Attack of the Aguaviva";
	}
	
	public void UseBombItem()
	{
		// A time scale of zero means the game is paused. In that case nothing is spawned, logged
		// or deducted.
		if(Time.timeScale == 0)
			return;

		Marathon.GACenter.Instance.LogEvent("game", "use_bomb");
		GameObject bomb = Instantiate(bomePrefebs, new Vector3(0f, 0f, 0f), Quaternion.identity);
		bomb.transform.localScale = new Vector3(3.2f, 3.2f, 3.2f);
		RuntimeGameObject.Instance.audioController.PlayBombBirdHit();
		GameObject.FindObjectOfType<AimController>().BombAllKillBird();
		// Deducts one bomb and then reads the count back for the label. For example, a stored
		// count of 3 shows 2 afterward.
		GameProperty.Instance.AddHeroInstantBomb(-1);
		bombCountText.text = GameProperty.Instance.GetHeroInstantBom().ToString();
		if(RuntimeGameObject.Instance.gameController.IsTutorial)
			RuntimeGameObject.Instance.gameController.tutorialScene.OnEventBomb();
	}
	
	public void PlayGoodApeear()
	{
		goodText.GetComponent<Animator>().Play("good_appear");
		// Keeps the death-mode reward and target labels in step after each good hit. In normal
		// mode this is a no-op.
		RefreshDeathModeText();
	}
	
	public void RefreshDeathModeText()
	{
		// The early return lets normal-mode callers use this method freely.
		if(!GameObject.FindObjectOfType<GameController>().isDeathMode)
		{
			return;
		}
		deathModeRubiText.text = DeathModeCenter.Instance.NextReward().ToString();
		// If NextHuntCount returns 5, this produces "5 combo:".
		deathModeTargetText.text = DeathModeCenter.Instance.NextHuntCount() + " combo:";
	}
	
	public void RearrangeByNoAds()
	{
		// Zeroing both offsets makes bottomUI fill its anchor rectangle exactly, with no inset on
		// any side.
		bottomUI.GetComponent<RectTransform>().offsetMin = new Vector2 (0, 0);
		bottomUI.GetComponent<RectTransform>().offsetMax = new Vector2 (0, 0);
	}
}
