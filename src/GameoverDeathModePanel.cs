/*
 * Shows the death mode game over screen. On enable it fills the combo, ticket and reward texts,
 * rebuilds the grid of unique birds gained this run, and poses the hero figure seen by a render
 * texture camera. StartGlodCount and StartRubiCount share one NumberCounter that counts up from
 * zero, and its identifier tells Update which text receives the running number each frame.
 * Disabling hides the banner ad and turns the figure and camera off.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class GameoverDeathModePanel : MonoBehaviour {
    public GameController gameController;
    public UnityEngine.UI.Text coinText;
    public UnityEngine.UI.Text rubiText;
    public UnityEngine.UI.Text maxComboText;

    public UnityEngine.UI.Text ticketCount;

    public UnityEngine.UI.Button restartButton;

    public UnityEngine.GameObject gridView;

    public FigureHero figureCharacter;
    public UnityEngine.GameObject renderTextureCamera;

    public NumberCounter numberCounter;

    private const float smallNumberCountingDuration = 0.09f;
    private const float bigNumberCountingDuration = 0.3f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so Stop is called again on each frame after counting ends.
        if (numberCounter.CountingFinish) {
            Singleton<RuntimeGameObject>.Instance.audioController.scoringAudioSource.Stop();
        }

        // Identifier 1 routes the counter to the coin text; any other value, 2 included, routes it
        // to the rubi text.
        if (numberCounter.identifier == 1) {
            coinText.text = Util.ToFormattedThousands(numberCounter.currentNumber());
        } else {
            rubiText.text = Util.ToFormattedThousands(numberCounter.currentNumber());
        }
	}

    public void StartRubiCount(){
        rubiText.text = string.Empty;
        Debug.Log("reward rubi -------------------------------------->" +
            Singleton<DeathModeCenter>.Instance.CurrentReward());
        // Rubies count up over the short duration; gold uses the longer one below.
        numberCounter.StartCount(0, Singleton<DeathModeCenter>.Instance.CurrentReward(), smallNumberCountingDuration);
        numberCounter.identifier = 2;
        Singleton<RuntimeGameObject>.Instance.audioController.scoringAudioSource.Play();
    }

    public void StartGlodCount() {
        coinText.text = string.Empty;
        // Counts from zero up to the coins acquired this run.
        numberCounter.StartCount(0, gameController.acquiredCoin, bigNumberCountingDuration);
        numberCounter.identifier = 1;
        Singleton<RuntimeGameObject>.Instance.audioController.scoringAudioSource.Play();
    }

    private void OnEnable() {
        GetComponent<Animator>().Play("deathmode_gameover");
        FindObjectOfType<AudioController>().PlayTreasureBlank();

        rubiText.text = Util.ToFormattedThousands(Singleton<DeathModeCenter>.Instance.CurrentReward());

        maxComboText.text = Singleton<DeathModeCenter>.Instance.maxCombo.ToString();

        ticketCount.text = Singleton<GameProperty>.Instance.GetHeroDeathModeTicket().ToString();
        // Restart is possible only while at least one death mode ticket remains.
        restartButton.interactable = Singleton<GameProperty>.Instance.GetHeroDeathModeTicket() > 0;

        // Removes the old cells before filling the grid again.
        gridView.transform.DestroyChildren();

        foreach (int indexOfUniquebird in gameController.acquiredUniqueIndexs) {
            GameObject instanceOfCircleBird = CircleUniqueBirdItem.InstanceObject(this.gameController, Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(indexOfUniquebird));
            instanceOfCircleBird.transform.SetParent(gridView.transform, false);
            // Passes true for birds whose index is greater than the game controller's
            // pendingUniqueBirdIndex.
            instanceOfCircleBird.GetComponent<CircleUniqueBirdItem>().MakeUseForGameover(indexOfUniquebird > gameController.pendingUniqueBirdIndex);
        }

        figureCharacter.gameObject.SetActive(true);
        figureCharacter.SetApperance(Singleton<RuntimeGameObject>.Instance.gameController.hero.costume);
        figureCharacter.SetAccessary();
        figureCharacter.SetGun(Singleton<GunInfoParser>.Instance.GetGunInfoByID(Singleton<GameProperty>.Instance.GetHeroGunID()));
        figureCharacter.PlayGameoverAnimation();

        renderTextureCamera.SetActive(true);
    }

    private void OnDisable() {
        Singleton<AdMobCenter>.Instance.HideBottomBanner();

        // Unity objects test false once destroyed, so these checks skip objects already torn down,
        // for example when the scene unloads.
        if (figureCharacter) {
            figureCharacter.gameObject.SetActive(false);
        }

        if (renderTextureCamera) {
            renderTextureCamera.SetActive(false);
        }

    }

    public void AnimationEventShowInterstitial(){
        // Shows an interstitial ad unless the remove-ads setting is on.
        if (Singleton<GameProperty>.Instance.GetRemoveAds() == false) {
            Singleton<AdMobCenter>.Instance.ShowInterstitial();
        }
    }
}
