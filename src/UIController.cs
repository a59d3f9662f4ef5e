/*
 * Switches the game's screens by turning panel objects on and off, and runs the startup steps.
 * Awake picks the UI language; Start opens the main screen, preloads a reward ad and toggles the
 * tutorial scene. Full screen changes (main, in-game, game over) call HideAllPanel first, while
 * the shop, coin shop, gamble, settings and attendance calls only layer a panel over what is
 * already showing. Every panel that HideAllPanel lists must be assigned in the inspector.
 */
using UnityEngine;
using Marathon;


public class UIController : MonoBehaviour
{
	public GameObject titlePanel;
	public MainPanel mainPanel;
	public ItemShopPanel shopPanel;

	public InGamePanel ingamePanel;
	public GasconadePanel uniqueBirdPanel;
	public GameoverPanel gameoverPanel;

	public GameoverDeathModePanel gameoverDatahModePanel;
	public GameObject quitgamePanel;
	public GameObject optionPanel;
	public TopOptionPanel topOptionPanel;
	public SettingPanel settingPanel;
	public CollectionPanel collectionPanel;
	public SelectGameModePanel selectGamemodePanel;
	public RecordTooltip recordTooltip;
	public GameObject pausePanel;

	public GaugeController rageGaugeController;
	public GaugeController reloadGaugeController;

	public GameObject mainGround;
	public GameObject mainCanvas;
	public PlayGameIconPanel playGameIconPanel;

	public ActivityIndicatorController activityIndicatorController;

	public CoinShopPanel coinShopPanel;
	public GameObject gameblePanel;
	public BuyInstantItemPanel instantItemPanel;
	public TutorialPanel tutorialPanel;

	public AttendancePanel attendancePanel;

	// Use this for initialization
	void Awake()
	{

		// An empty stored code means no language has been chosen yet. The device culture is used
		// only if localization supports it; when it does not, nothing is saved, so this check
		// repeats on the next launch. Running in Awake sets the language before any Start, which
		// is where localized texts first read their value.
		if (Singleton<GameProperty>.Instance.GetLanguageCode().Length == 0)
		{
			SmartLocalization.SmartCultureInfo ci = SmartLocalization.LanguageManager.Instance.GetDeviceCultureIfSupported();
			if (ci != null)
			{
				Singleton<GameProperty>.Instance.SetLanguageCode(ci.languageCode);
				SmartLocalization.LanguageManager.Instance.ChangeLanguage(ci);
			}
		}
		else
		{
			SmartLocalization.LanguageManager.Instance.ChangeLanguage(Singleton<GameProperty>.Instance.GetLanguageCode());
		}
	}


	void Start()
	{
		ShowMainPanel();
		Singleton<AdMobRewardADController>.Instance.PreLoadAtWifi();
		// The TutorialScene component on the GameController object is enabled exactly when
		// GetShowTutorial returns false, so the scene must contain a GameController that has this
		// component.
		FindObjectOfType<GameController>().GetComponent<TutorialScene>().enabled = !Singleton<GameProperty>.Instance.GetShowTutorial();
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Panels not listed here, such as the collection, coin shop, gamble, attendance, tutorial and
	/// instant item panels, keep whatever state they had.
	/// </summary>
	void HideAllPanel()
	{
		titlePanel.SetActive(false);
		mainPanel.gameObject.SetActive(false);
		shopPanel.gameObject.SetActive(false);
		ingamePanel.rageGauge.SetActive(false);
		ingamePanel.gameObject.SetActive(false);
		uniqueBirdPanel.gameObject.SetActive(false);
		gameoverPanel.gameObject.SetActive(false);
		quitgamePanel.SetActive(false);
		optionPanel.SetActive(false);
		topOptionPanel.gameObject.SetActive(false);
		pausePanel.SetActive(false);
		settingPanel.gameObject.SetActive(false);

		recordTooltip.rankInfoView.SetActive(false);
	}

	public void ShowMainPanel()
	{
		HideAllPanel();
		mainPanel.gameObject.SetActive(true);
		shopPanel.gameObject.SetActive(true);
		topOptionPanel.gameObject.SetActive(true);
	}

	public void ShowIngamePanel()
	{
		HideAllPanel();
		ingamePanel.gameObject.SetActive(true);
		Singleton<RuntimeGameObject>.Instance.audioController.PlayBgGaming();
	}

	public void ShowShopPanel()
	{
		// A fetch is requested only when no config has arrived yet. WebClientCenter checks the
		// same flag, and a failed fetch leaves it false, so the next shop visit tries again.
		if (!Singleton<GameConfigCenter>.Instance.didReceiveConfig)
		{
			FindObjectOfType<WebClientCenter>().FetchGameConfig();
		}

		shopPanel.gameObject.SetActive(true);
		mainPanel.gameObject.SetActive(false);

		Singleton<GACenter>.Instance.LogEvent("ui", "shop");

		mainGround.GetComponent<Animator>().Play("show_shop");
	}

	public void ShowShopPanelWithGunTab()
	{
		// ShowShopPanel runs first, so each tab variant logs two events: the shop visit and then
		// the tab.
		ShowShopPanel();
		shopPanel.GunTabClick();
		Singleton<GACenter>.Instance.LogEvent("ui", "gameselect_guntab");
	}

	public void ShowShopPanelWithAccessaryTab()
	{
		ShowShopPanel();
		shopPanel.AccessaryTabClick();
		Singleton<GACenter>.Instance.LogEvent("ui", "gameselect_accessarytab");
	}

	public void ShowShopPanelWithEnchantTab()
	{
		ShowShopPanel();
		shopPanel.NormalTabClick();
		Singleton<GACenter>.Instance.LogEvent("ui", "gameselect_normaltab");
	}

	public void ShowShopPanelWithCostumeTab()
	{
		ShowShopPanel();
		shopPanel.CostumTabClick();
		Singleton<GACenter>.Instance.LogEvent("ui", "gameselect_costumetab");
	}

	public void ShowGameOverPanel(bool showReviewPopup)
	{
		HideAllPanel();
		gameoverPanel.bShwoReviewPopup = showReviewPopup;
		gameoverPanel.gameObject.SetActive(true);
	}

	public void ShowCoinShopIapPanel()
	{
		// The three coin shop calls differ only in the refresh mode they apply after activating
		// the panel, and none of them hides the screen underneath.
		coinShopPanel.gameObject.SetActive(true);
		coinShopPanel.RefreshIapType();
	}

	public void ShowCoinShopNoneIapPanel()
	{
		coinShopPanel.gameObject.SetActive(true);
		coinShopPanel.RefreshNoneIapType();
	}

	public void ShowCoinShopDeathTickeIapPanel()
	{
		coinShopPanel.gameObject.SetActive(true);
		coinShopPanel.RefreshDeathTicketIapType();
	}

	public void ShowGamblePanel()
	{
		mainPanel.gameObject.SetActive(false);
		mainGround.GetComponent<Animator>().Play("show_shop");
		gameblePanel.SetActive(true);
		// The parent is activated as well, because a child stays invisible while its parent is
		// inactive.
		gameblePanel.transform.parent.gameObject.SetActive(true);
	}

	public void PlayGambleRoulette()
	{
		gameblePanel.GetComponent<GamblePanel>().PlayRoulette();
	}

	public void RefreshGamblePanel()
	{
		gameblePanel.GetComponent<GamblePanel>().Refresh();
	}

	public void ShowSettingPanel()
	{
		settingPanel.gameObject.SetActive(true);
	}

	public void ShowAttendancePanel(int achivmentDays)
	{
		attendancePanel.Show(achivmentDays);
	}

	public void HideAttendancePanel()
	{
		attendancePanel.BackAction();
	}

	public void ShowInstanteItemPanel()
	{
		instantItemPanel.gameObject.SetActive(true);
	}

	public void ShowEnchantTutorial()
	{
		// The tutorial is shown only while ENCHANT_TAP is incomplete; the callback given to the
		// tutorial panel refreshes the shop's new mark.
		if (!Singleton<TutorialController>.Instance.IsCompleteTutorial(TutorialController.TYPE.ENCHANT_TAP))
		{
			FindObjectOfType<UIController>().tutorialPanel.Show(TutorialController.TYPE.ENCHANT_TAP, () =>
			{
				shopPanel.RefreshNewMark();
			});
		}
	}

	public void LinkMoreGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=1000000000000000001");
	}
}
