using UnityEngine;
using System.Collections.Generic;
using Marathon;

/// <summary>
/// Runs a round in the game scene: normal (timed) or death mode (ends on a broken combo). It keeps
/// the round's counters, drives the HUD, the rage mode and the game-over tally, and ticks the back
/// button. Sits on the same GameObject as TutorialScene.
/// </summary>
public class GameController : MonoBehaviour
{
	public enum GAMESTATUS
	{
		NONE,
		START,
		RAGEMODE,
		TUTORIAL,
		PAUSE,
		GAMEOVER
	}

	/// <summary>
	/// One rage mode: how long it lasts, the chance of the unique-bird roll and the event bird it
	/// presents once.
	/// </summary>
	public class RageInfo
	{
		public float time;
		public int uniqueBirdProbability;
		public int index;
		public bool bPresentEventBird;
	}

	public Hero hero;
	public PrefebsController prefebsController;
	public Background background;
	public TutorialScene tutorialScene;

	public GameObject[] emitLeftPoints;
	public GameObject[] emitRightPoints;
	public GameObject[] emitControlPoints;

	// Animated objects whose clip ends call AnimationEventController.StartOrResume / GameOver.
	public GameObject countdownObject;
	public GameObject timeOverObject;

	// Text effects shown at the scope on a miss or a perfect hit.
	public GameObject missTextObject;
	public GameObject perfectTextObject;

	public float maxRageScore = 10f;
	public float rageTime = 10f;
	public int rageUniqueBirdProbability = 30;

	public GAMESTATUS gameStatus = GAMESTATUS.NONE;
	public bool isDeathMode = false;

	public float maxGameTime;
	public float gameElapseTime;
	public int maxBullets;
	public float uniqueBirdWeight;
	public float itemBirdWeight = 1f;
	public float keyBirdApperTime = -1;

	public int maxCombo;
	public int acquiredCoin;
	public int perfectShotCount;
	public int sumComboCoinBonus;
	public int sumComboScoreBonus;
	public int sumPerfectCoinBonus;
	public int sumPerfectScoreBonus;
	public List<int> acquiredUniqueIndexs = new List<int>();
	public int pendingUniqueBirdIndex;

	public RageInfo rageInfo = new RageInfo();

	private int score;
	private int combo;
	private int bulletCount;
	private float rageScore;
	private bool bRageStarting = false;
	private int rageCount = 0;
	private float rageElapseTime = 0f;
	private GAMESTATUS statusBeforePause = GAMESTATUS.NONE;

	private UIController UI { get { return Singleton<RuntimeGameObject>.Instance.uiController; } }
	private AudioController Audio { get { return Singleton<RuntimeGameObject>.Instance.audioController; } }

#region property
	public int Score
	{
		get { return score; }
		set
		{
			score = value;
			UI.ingamePanel.scoreText.text = Util.ToFormattedThousands(score);
			UI.ingamePanel.newRecordImage.SetActive(!isDeathMode && score > Singleton<GameProperty>.Instance.GetBestScore());
		}
	}

	public int Combo
	{
		get { return combo; }
		set
		{
			combo = value;
			if (combo > maxCombo)
				maxCombo = combo;
			UI.ingamePanel.comboText.text = combo.ToString();

			if (IsTutorial)
				tutorialScene.OnEventCombo(combo);

			if (isDeathMode && gameStatus == GAMESTATUS.START)
			{
				if (combo == 0)
				{
					// A broken combo ends the death-mode run.
					Singleton<GameCenter>.Instance.AddGamePlayCount();
					Singleton<DeathModeCenter>.Instance.ShowGameOver(maxCombo);
				}
				else if (Singleton<DeathModeCenter>.Instance.NextHuntCount() > 0 && combo >= Singleton<DeathModeCenter>.Instance.NextHuntCount())
				{
					Singleton<DeathModeCenter>.Instance.rewardIndex++;
					UI.ingamePanel.PlayGoodApeear();
				}
			}
		}
	}

	public int BulletCount
	{
		get { return bulletCount; }
		set
		{
			bulletCount = value;
			UI.ingamePanel.reloadText.text = bulletCount.ToString();
			UI.ingamePanel.reloadAlert.SetActive(bulletCount <= 0);
			background.ToggleReloadThouchObject(bulletCount <= 0);
			UI.reloadGaugeController.SetPortion(maxBullets > 0 ? (float)bulletCount / maxBullets : 0f);
		}
	}

	public float RageScore
	{
		get { return rageScore; }
		set
		{
			rageScore = Mathf.Clamp(value, 0f, maxRageScore);
			UI.rageGaugeController.SetPortion(rageScore / maxRageScore);

			// A full gauge plays the rage-start object, whose animation calls ApplyRageMode.
			if (rageScore >= maxRageScore && gameStatus == GAMESTATUS.START && !isDeathMode && !bRageStarting)
			{
				bRageStarting = true;
				background.PlayRageStartAnimation();
			}
		}
	}

	public bool IsTutorial
	{
		get { return gameStatus == GAMESTATUS.TUTORIAL; }
	}

	public bool IsStartOrTutorial
	{
		get { return gameStatus == GAMESTATUS.START || gameStatus == GAMESTATUS.TUTORIAL; }
	}

	// The costume's rates apply to the round's base score and coins.
	public int SumOfBonusScore
	{
		get { return sumComboScoreBonus + sumPerfectScoreBonus + (int)(score * hero.costume.scoreBonusRate); }
	}

	public int SumOfBonusCoin
	{
		get { return sumComboCoinBonus + sumPerfectCoinBonus + CostumeBonusCoin; }
	}

	public int TotalScore
	{
		get { return score + SumOfBonusScore; }
	}

	public int TotalCoin
	{
		get { return acquiredCoin + SumOfBonusCoin; }
	}

	private int CostumeBonusCoin
	{
		get { return (int)(acquiredCoin * hero.costume.coinBonusRate); }
	}
#endregion

	void Awake()
	{
		Singleton<RuntimeGameObject>.Instance.Refresh();
		// The tutorial starts from UIController.Start and needs maxBullets already set.
		ResetRound();
	}

	void Start()
	{
		Singleton<GameConfigCenter>.Instance.FetchGameConfigFromWebClientCenter();
		// A config received before this load (e.g. before the tutorial ended) is applied now.
		Singleton<GameConfigCenter>.Instance.ApplyGameConfigAtGame();
	}

	void Update()
	{
		Singleton<BackButtonController>.Instance.Tick();

		if (gameStatus != GAMESTATUS.START && gameStatus != GAMESTATUS.RAGEMODE)
			return;

		if (!isDeathMode)
		{
			gameElapseTime += Time.deltaTime;
			RefreshTimeText();
			if (gameElapseTime >= maxGameTime)
			{
				TimeOver();
				return;
			}
		}

		if (gameStatus == GAMESTATUS.RAGEMODE)
		{
			rageElapseTime += Time.deltaTime;
			// The gauge drains over the rage time.
			RageScore = maxRageScore * (1f - rageElapseTime / rageInfo.time);
			if (rageElapseTime >= rageInfo.time)
			{
				EndRageMode();
			}
		}
	}

#region round
	/// <summary>
	/// Mode-select panel: start a timed round.
	/// </summary>
	public void StartNormalMode()
	{
		isDeathMode = false;
		StartRound();
	}

	/// <summary>
	/// Mode-select panel: start a death-mode run for one ticket; without a ticket the main panel's
	/// charge-ticket panel opens instead.
	/// </summary>
	public void StartDeathMode()
	{
		int ticket = Singleton<GameProperty>.Instance.GetHeroDeathModeTicket();
		if (ticket <= 0)
		{
			UI.selectGamemodePanel.gameObject.SetActive(false);
			UI.mainPanel.chargeDeathModeTicket.SetActive(true);
			return;
		}
		Singleton<GameProperty>.Instance.SetHeroDeathModeTicket(ticket - 1);
		Singleton<DeathModeCenter>.Instance.Reset();
		isDeathMode = true;
		StartRound();
	}

	/// <summary>
	/// Quit prompt: leave the application.
	/// </summary>
	public void QuitGame()
	{
		Application.Quit();
	}

	void StartRound()
	{
		UI.selectGamemodePanel.gameObject.SetActive(false);
		gameStatus = GAMESTATUS.NONE;
		Time.timeScale = 1f;
		ResetRound();

		// The real hero and both scopes replace the title figure, as in the tutorial.
		background.backgroundBird.SetActive(false);
		background.figureHero.gameObject.SetActive(false);
		background.leftAim.SetActive(true);
		background.rightAim.SetActive(true);
		hero.ResetAims();

		background.ChangeBackground();
		// The zoom's events show the in-game panel and then call Resume for the countdown, whose
		// end sets START.
		background.PlayZoomInAnimation();
	}

	void ResetRound()
	{
		acquiredCoin = 0;
		perfectShotCount = 0;
		sumComboCoinBonus = 0;
		sumComboScoreBonus = 0;
		sumPerfectCoinBonus = 0;
		sumPerfectScoreBonus = 0;
		acquiredUniqueIndexs = new List<int>();
		pendingUniqueBirdIndex = Singleton<GameProperty>.Instance.GetUniqueBirdCount();
		gameElapseTime = 0f;
		rageCount = 0;
		bRageStarting = false;
		rageInfo = new RageInfo();

		// The worn costume is read from the save: Hero.Start may not have run yet after a load.
		Costume costume = Singleton<CostumeInfoParser>.Instance.GetCostumeByID(Singleton<GameProperty>.Instance.GetCostumeID());
		maxGameTime = Singleton<UpgradeItemInfoParser>.Instance.GetUpgradeItem(UPGRADETYPE.GAME_TIME, Singleton<GameProperty>.Instance.GetGameTimeLevel()).value + costume.bonusTime;
		maxBullets = (int)Singleton<UpgradeItemInfoParser>.Instance.GetUpgradeItem(UPGRADETYPE.RELOAD_CAPACITY, Singleton<GameProperty>.Instance.GetReloadCapacityLevel()).value;
		ApplyBalloonEffects();

		// The key bird comes once every gamble period of rounds, at a random time of the round.
		keyBirdApperTime = -1;
		int gamblePeriod = Singleton<GameProperty>.Instance.GetLocalGamblePeriod();
		if (!isDeathMode && gamblePeriod > 0 && (Singleton<GameCenter>.Instance.totalGamePlayCount + 1) % gamblePeriod == 0)
		{
			keyBirdApperTime = Random.Range(maxGameTime * 0.2f, maxGameTime * 0.8f);
		}

		maxCombo = 0;
		Score = 0;
		Combo = 0;
		BulletCount = maxBullets;
		RageScore = 0f;
		RefreshTimeText();
	}

	void ApplyBalloonEffects()
	{
		uniqueBirdWeight = 0f;
		itemBirdWeight = 1f;
		for (int i = 0; i < BalloonController.Instance.ballonList.Count; i++)
		{
			int id = BalloonController.Instance.GetItem(i);
			// An expired balloon no longer counts.
			AccessaryInfo info = AccessaryInfoParser.Instance.GetAccessaryInfoByID(id);
			if (info == null || !Singleton<SubscriptionController>.Instance.IsActiveItem(id))
				continue;
			if (info.affectTarget == AccessaryInfo.AFFECT_TARGET.RARE_BIRD)
				uniqueBirdWeight += info.affectValue;
			else if (info.affectTarget == AccessaryInfo.AFFECT_TARGET.ITEM_BIRD)
				itemBirdWeight += info.affectValue;
			else if (info.affectTarget == AccessaryInfo.AFFECT_TARGET.TIME)
				maxGameTime += info.affectValue;
			else if (info.affectTarget == AccessaryInfo.AFFECT_TARGET.BULLET)
				maxBullets += (int)info.affectValue;
		}
	}

	void RefreshTimeText()
	{
		UI.ingamePanel.timeText.text = ((int)Mathf.Ceil(Mathf.Max(0f, maxGameTime - gameElapseTime))).ToString();
	}

	void TimeOver()
	{
		if (gameStatus == GAMESTATUS.RAGEMODE)
			EndRageMode();
		gameStatus = GAMESTATUS.GAMEOVER;
		// Its animation calls AnimationEventController.GameOver, which calls GameOver.
		timeOverObject.SetActive(true);
	}

	public void GameOver()
	{
		gameStatus = GAMESTATUS.GAMEOVER;
		Time.timeScale = 1f;
		Audio.StopBGGaming();
		Audio.PlayGameoverSound();

		// Kill, perfect and combo coins were paid during the round; the costume's share is paid now.
		Singleton<GameProperty>.Instance.AddCoin(CostumeBonusCoin);
		Singleton<GameProperty>.Instance.SetBestScore(TotalScore);
		Singleton<GooglePlayServiceController>.Instance.ReportScore(TotalScore);
		Singleton<GameCenter>.Instance.AddGamePlayCount();

		UI.ShowGameOverPanel(false);
	}

	public bool ReadyToKeyBird()
	{
		return gameStatus == GAMESTATUS.START && keyBirdApperTime >= 0 && gameElapseTime >= keyBirdApperTime;
	}

	public void ReloadLevel()
	{
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}
#endregion

#region pause
	public void Pause()
	{
		if (gameStatus != GAMESTATUS.START && gameStatus != GAMESTATUS.RAGEMODE)
			return;
		statusBeforePause = gameStatus;
		gameStatus = GAMESTATUS.PAUSE;
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Plays the countdown; its end calls StartOrResume, which starts the round or calls
	/// ResumeForLogic.
	/// </summary>
	public void Resume()
	{
		countdownObject.SetActive(true);
	}

	public void ResumeForLogic()
	{
		if (gameStatus == GAMESTATUS.PAUSE)
			gameStatus = statusBeforePause;
		Time.timeScale = 1f;
	}
#endregion

#region rage
	public void ApplyRageMode()
	{
		bRageStarting = false;
		if (gameStatus != GAMESTATUS.START)
			return;

		rageInfo = new RageInfo();
		rageInfo.time = rageTime;
		rageInfo.uniqueBirdProbability = rageUniqueBirdProbability;
		rageInfo.index = rageCount;
		rageInfo.bPresentEventBird = false;
		rageCount++;
		rageElapseTime = 0f;

		gameStatus = GAMESTATUS.RAGEMODE;
		Audio.PlayBgFever();
		UI.ingamePanel.SetRageMusiceTitle();
		background.PlayRageGaugeFeverAnimation();
		background.rageBG.SetActive(true);
	}

	void EndRageMode()
	{
		gameStatus = GAMESTATUS.START;
		RageScore = 0f;
		Audio.StopFeverAndPlayGaming();
		UI.ingamePanel.SetGamingMusicTitle();
		background.StopRageGaugeAnimation();
		background.rageBG.SetActive(false);
		// Rage moves the scopes across; they go back home.
		hero.ResetAims();
	}
#endregion

#region shots
	/// <summary>
	/// Reload touch: refills the magazine during play and tells the tutorial.
	/// </summary>
	public void Reload()
	{
		if (!IsStartOrTutorial)
			return;
		hero.PlayReloadAnimation();
		Audio.PlayReload();
		ReloadBullets();
		if (IsTutorial)
			tutorialScene.OnEventReload();
	}

	public void ReloadBullets()
	{
		BulletCount = maxBullets;
	}

	public void MakeMissText(Vector3 position)
	{
		MakeText(missTextObject, position);
	}

	public void MakePerfectText(Vector3 position)
	{
		perfectShotCount++;
		MakeText(perfectTextObject, position);
	}

	void MakeText(GameObject prefab, Vector3 position)
	{
		GameObject text = Instantiate(prefab);
		text.transform.SetParent(UI.ingamePanel.transform, false);
		text.transform.position = position;
	}

	public void ShowUniqueBirdPanel(UniqueBird bird)
	{
		Pause();
		Audio.PlayGetUniqueBird();
		UI.uniqueBirdPanel.gameObject.SetActive(true);
		UI.uniqueBirdPanel.LoadBird(bird);
	}

	public void SetCoin(int coin)
	{
		Singleton<GameProperty>.Instance.SetCoin(coin);
	}
#endregion
}
