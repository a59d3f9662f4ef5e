/*
 * Shows the normal game over screen. On enable it records a new best combo, saves bird levels,
 * fills the base coin and score texts and each bonus text, rebuilds the unique bird grid, shows
 * the banner ad and poses the hero figure. StartScoreCount and StartCoinCount only raise flags.
 * Update then counts the shown value from the base amount up to the total over a short time,
 * handling score before coin when both are raised. Disabling hides the banner and turns off the
 * figure and its camera.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class GameoverPanel : MonoBehaviour {
    public GameController gameController;
    public UnityEngine.UI.Text coinText;
    public UnityEngine.UI.Text coinCostumeBonusText;
    public UnityEngine.UI.Text coinPefectBonusText;
    public UnityEngine.UI.Text coinComboBonusText;
    public UnityEngine.UI.Text scoreText;
    public UnityEngine.UI.Text scoreCostumeBonusText;
    public UnityEngine.UI.Text scorePefectBonusText;
    public UnityEngine.UI.Text scoreComboBonusText;
    public UnityEngine.UI.Text maxComboText;
    public UnityEngine.UI.Text perfectText;

    public UnityEngine.GameObject gridView;
    public UnityEngine.UI.Button watchAdButton;

    public FigureHero figureCharacter;
    public UnityEngine.GameObject renderTextureCamera;

    /// <summary>
    /// Raised by StartScoreCount and StartCoinCount, and cleared by Update when a count ends.
    /// </summary>
    public bool bCountScore;
    public bool bCountCoin;


    /// <summary>
    /// Seconds into the current count; shared by score and coin, and reset to zero after each
    /// count.
    /// </summary>
    float elapseTime = 0f;

    public bool bShwoReviewPopup = false;

    private const float countAllAnimTime = 0.6f;
    private const float conutAnimTimeExceptCostume = 0.4f;

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // A count takes 0.4 s, or 0.6 s when the costume gives a bonus rate for the value being
        // counted.
        float destinyCountingAmimationTime = conutAnimTimeExceptCostume;

        if (bCountScore || bCountCoin) {
            // When both flags are up, only the score's costume rate picks the duration.
            if (bCountScore) {
                if (gameController.hero.costume.scoreBonusRate > 0) {
                    destinyCountingAmimationTime = countAllAnimTime;
                }
            } else if (bCountCoin) {
                if (gameController.hero.costume.coinBonusRate > 0) {
                    destinyCountingAmimationTime = countAllAnimTime;
                }
            }

            elapseTime += Time.deltaTime;

            // Once time runs out, it is clamped to the duration and the final totals are written.
            // Both flags are cleared, so a coin count raised together with a score count also ends
            // at its total here.
            if (elapseTime > destinyCountingAmimationTime) {
                elapseTime = destinyCountingAmimationTime;
                if (bCountScore) {
                    scoreText.text = Util.ToFormattedThousands(gameController.TotalScore);
                }
                if (bCountCoin) {
                    coinText.text = Util.ToFormattedThousands(gameController.TotalCoin);
                }
                bCountScore = false;
                bCountCoin = false;
                Singleton<RuntimeGameObject>.Instance.audioController.scoringAudioSource.Stop();
            }

            if (bCountScore) {
                // Adds the share of bonus that matches the time passed; e.g. Score 1000,
                // SumOfBonusScore 500 and 0.2 s of 0.4 s give 1000 + 250 = 1250.
                int scoringScore = gameController.Score + (int)(gameController.SumOfBonusScore * (elapseTime / destinyCountingAmimationTime));
                scoreText.text = Util.ToFormattedThousands(scoringScore);
                // Plays the score sound on every frame of the count.
                Singleton<RuntimeGameObject>.Instance.audioController.PlayScoreSound();
            } else if (bCountCoin) {
                int scoringCoin = gameController.acquiredCoin + (int)(gameController.SumOfBonusCoin * (elapseTime / destinyCountingAmimationTime));
                coinText.text = Util.ToFormattedThousands(scoringCoin);
                Singleton<RuntimeGameObject>.Instance.audioController.PlayScoreSound();
            }

            // Equality holds only on the frame where the clamp above ran, since elapseTime was set
            // to exactly the duration; resetting then readies the next count.
            if (elapseTime == destinyCountingAmimationTime) {
                elapseTime = 0;
            }

        }
    }

    private void OnEnable() {
        // Without a game controller, nothing on the panel is filled in.
        if (gameController == null) return;

        watchAdButton.interactable = true;
        // A new best combo is logged as an analytics event and saved before the texts are set.
        if(gameController.maxCombo > Singleton<GameProperty>.Instance.GetBestCombo()) {
            Singleton<GACenter>.Instance.LogEventValue("game", "bestCombo", gameController.maxCombo);
            Singleton<GameProperty>.Instance.SetBestCombo(gameController.maxCombo);
        }

        Singleton<BirdLevelController>.Instance.SaveToJsonString();

        // Shows the base amounts first; Update later raises them to TotalCoin and TotalScore.
        coinText.text = Util.ToFormattedThousands(gameController.acquiredCoin).ToString();
        scoreText.text = Util.ToFormattedThousands(gameController.Score).ToString();

        maxComboText.text = gameController.maxCombo.ToString();
        perfectText.text = gameController.perfectShotCount.ToString();

        // Rates are fractions shown as percents; a rate of 0.5 shows "+50%".
        coinCostumeBonusText.text = "+" + gameController.hero.costume.coinBonusRate * 100 + "%";
        coinComboBonusText.text = "+" + gameController.sumComboCoinBonus;
        coinPefectBonusText.text = "+" + gameController.sumPerfectCoinBonus;

        scoreComboBonusText.text = "+" + gameController.sumComboScoreBonus;
        scorePefectBonusText.text = "+" + gameController.sumPerfectScoreBonus;
        scoreCostumeBonusText.text = "+" + gameController.hero.costume.scoreBonusRate * 100 + "%";

        gridView.transform.DestroyChildren();

        foreach(int indexOfUniquebird in gameController.acquiredUniqueIndexs) {
            GameObject instanceOfCircleBird = CircleUniqueBirdItem.InstanceObject(this.gameController, Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(indexOfUniquebird));
            instanceOfCircleBird.transform.SetParent(gridView.transform, false);
            // Passes true for birds whose index is above pendingUniqueBirdIndex.
            instanceOfCircleBird.GetComponent<CircleUniqueBirdItem>().MakeUseForGameover(indexOfUniquebird > gameController.pendingUniqueBirdIndex);
        }

        Singleton<AdMobCenter>.Instance.ShowBottomBanner();


        figureCharacter.gameObject.SetActive(true);
        figureCharacter.SetApperance(Singleton<RuntimeGameObject>.Instance.gameController.hero.costume);
        figureCharacter.SetAccessary();
        figureCharacter.SetGun(Singleton<GunInfoParser>.Instance.GetGunInfoByID(Singleton<GameProperty>.Instance.GetHeroGunID()));
        figureCharacter.PlayGameoverAnimation();

        renderTextureCamera.SetActive(true);


    }

    private void OnDisable(){
        Singleton<AdMobCenter>.Instance.HideBottomBanner();

        if (figureCharacter) {
            figureCharacter.gameObject.SetActive(false);
        }

        if (renderTextureCamera) {
            renderTextureCamera.SetActive(false);
        }

    }

    public void StartScoreCount() {
        bCountScore = true;
    }

    public void StartCoinCount() {
        bCountCoin = true;
    }


    public void CheckReviewPopup() {
        // Shows an interstitial ad each time it is called.
        Singleton<AdMobCenter>.Instance.ShowInterstitial();
    }

    public void WatchAdForBonusCoin() {
        // Asks the reward ad controller for an ad of type GAMEOVER_BONUS.
        Singleton<AdMobRewardADController>.Instance.Show(AdMobRewardADController.REWARD_TYPE.GAMEOVER_BONUS);
    }
}
