/*
 * Runs a lucky-ticket roulette. PlayRoulette spends one ticket, lets RewardForPresent pick the
 * prize and its slot, and sets the total angle the spin must travel. Update then advances that
 * angle each frame, lights one item per 45 degrees and ticks a sound on each change. It slows down
 * after 1080 degrees, and once the total is reached it stops, restores the buttons and hands the
 * prize to the lucky box panel. While isRouletting is set, the start, exit, try and ad buttons and
 * the back action are all blocked.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class GamblePanel : BackButtonSupportMonoBehaviour {
    public Image[] rouletteItems;
    public Text centerText;
    public Text tryCountText;
    public Button tryButton;
    public Button watchAdsButton;
    public Button exitButton;
    public LuckyBoxPanel luckyBoxPanel;

    public enum REWARD_TYPE {
        GOLD,
        RUBI,
        DEATHMODE_TICKET,
        RUBI_FROM_DEATHMODE,
        BLANK
    }

    public Animator gamebleAnimator;
    public MainPanel mainPanel;

    private bool isRouletting;

    /// <summary>
    /// Angle travelled by the current spin, in degrees; at 45 degrees per item, eight items make
    /// one full lap.
    /// </summary>
    private float rotation;
    private const float speed = 800f;
    private float totalRotation = 1200f;
    /// <summary>
    /// Drops to 200 after 1080 degrees and is set back to speed by each PlayRoulette.
    /// </summary>
    private float currentSpeed = speed;

    private int targetIndex = 0;
    private int reward = 0;
    private REWARD_TYPE rewardType = REWARD_TYPE.GOLD;
    private BOX_TYPE selectedBoxType;

    private UniqueBird uniqueBird;

    private int currentIndex = 0;

    public enum BOX_TYPE {
        GOLD_BOX,
        LV1_BOX,
        LV2_BOX,
        LV3_BOX
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (isRouletting) {
            tryButton.interactable = false;
            watchAdsButton.interactable = false;

            // The stop test runs before the angle is advanced, so the item lit last is the one at
            // the first angle that reached totalRotation.
            if (rotation >= totalRotation) {
                isRouletting = false;
                gamebleAnimator.Play("gui_gam00");

                // Re-enabled from the current ticket and ad counts rather than restored to their
                // state before the spin.
                tryButton.interactable = Singleton<GameProperty>.Instance.GetLuckyTicket() > 0;
                watchAdsButton.interactable = Singleton<GameCenter>.Instance.CountOfAdsForGamble > 0;

                rotation = 0f;
                OnReward();
            }
            else {
                rotation += Time.deltaTime * currentSpeed;

                // Integer division maps each 45 degree band to an item, wrapped by the array
                // length; e.g. 1215 degrees gives 27, and 27 % 8 is 3 with eight items.
                int itemIndex = (int)rotation / 45;
                itemIndex %= rouletteItems.Length;

                if (itemIndex != currentIndex) {
                    currentIndex = itemIndex;
                    Singleton<RuntimeGameObject>.Instance.audioController.PlayTreasureChoice();
                }

                // Every item is dimmed each frame, so only the one lit just below stays at full
                // color.
                foreach (Image item in rouletteItems) {
                    item.color = new Color(.56f, .56f, .56f, .6f);
                }

                // After three full laps the spin slows to a quarter of its start speed for its
                // last stretch.
                if (rotation > 1080) {
                    currentSpeed = 200f;
                }

                Image target = rouletteItems[itemIndex];
                target.color = new Color(1f, 1f, 1f, 1f);

            }
        }
        // Runs every frame, even when idle, so these two buttons always follow isRouletting.
        mainPanel.startButton.interactable = !isRouletting;
        exitButton.interactable = !isRouletting;
    }

    public override void BackAction() {
        if (!isRouletting)
            base.BackAction();
    }

    public void PlayRoulette() {
        // Does nothing without a ticket or while a spin is running, so a second tap cannot start
        // an overlapping spin.
        if (Singleton<GameProperty>.Instance.GetLuckyTicket() > 0 && !isRouletting) {
            // Must run before totalRotation is set, since it picks targetIndex.
            RewardForPresent();
            isRouletting = true;

            gamebleAnimator.PlayDirect("gui_gam01");
            // Three laps plus the target's offset; e.g. targetIndex 3 gives 1080 + 135 = 1215,
            // ending on item 3. For index 0 the sum is 1080, the slowdown point itself, and the
            // extra 360 makes the spin end one slow lap later at 1440.
            totalRotation = 1080 + 45 * targetIndex;
            if (targetIndex == 0) {
                totalRotation += 360f;
            }

            currentSpeed = speed;

            Singleton<GameProperty>.Instance.SetLuckyTicket(Singleton<GameProperty>.Instance.GetLuckyTicket() - 1);
            tryCountText.text = Singleton<GameProperty>.Instance.GetLuckyTicket().ToString();

            tryButton.interactable = Singleton<GameProperty>.Instance.GetLuckyTicket() > 0;
        }
    }

    void OnEnable() {
        base.OnEnable();
        Refresh();
    }

    void OnDisable() {
        base.OnDisable();
        // Refreshes the shop panel's new mark each time this panel closes.
        FindObjectOfType<UIController>().shopPanel.RefreshNewMark();
    }

    public void Refresh() {
        tryCountText.text = Singleton<GameProperty>.Instance.GetLuckyTicket().ToString();
        tryButton.interactable = Singleton<GameProperty>.Instance.GetLuckyTicket() > 0;
        watchAdsButton.interactable = Singleton<GameCenter>.Instance.CountOfAdsForGamble > 0;
    }

    void OnReward() {
        // Passes the prize that RewardForPresent chose when the spin started.
        luckyBoxPanel.Show(reward, rewardType, selectedBoxType);
    }

    public void WatchAds() {
        Singleton<AdMobRewardADController>.Instance.Show(AdMobRewardADController.REWARD_TYPE.GAMBLE);
    }

    public void GoToCoinShop() {
        FindObjectOfType<UIController>().ShowCoinShopNoneIapPanel();
    }

    public void GoToIAPShop() {
        FindObjectOfType<UIController>().ShowCoinShopIapPanel();
    }

    public int RewardForPresent() {
        // Looks up the unique bird for the current unique bird count; its rewardVideoAds sets the
        // gold range below.
        uniqueBird = Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(Singleton<GameProperty>.Instance.GetUniqueBirdCount());

        // Float Random.Range includes both ends, so 100 can come up and falls into the first
        // branch.
        float rand = UnityEngine.Random.Range(0f, 100f);

        // The thresholds give these odds: index 0 and index 3 get 5% each, index 7 23%, index 2
        // 22%, index 6 10%, index 4 15%, index 5 10% and index 1 10%.
        if (rand >= 95.0f) {
            targetIndex = 0;
            selectedBoxType = BOX_TYPE.LV3_BOX;
        }
        else if (rand >= 90.0f) {
            targetIndex = 3;
            selectedBoxType = BOX_TYPE.LV1_BOX;
        }
        else if (rand >= 67.0f) {
            targetIndex = 7;
            selectedBoxType = BOX_TYPE.LV1_BOX;
        }
        else if (rand >= 45.0f) {
            targetIndex = 2;
            selectedBoxType = BOX_TYPE.LV2_BOX;
        }
        else if (rand >= 35.0f) {
            targetIndex = 6;
            selectedBoxType = BOX_TYPE.LV2_BOX;
        }
        else if (rand >= 20.0f) {
            targetIndex = 4;
            selectedBoxType = BOX_TYPE.LV3_BOX;
        }
        else if (rand >= 10.0f) {
            targetIndex = 5;
            selectedBoxType = BOX_TYPE.LV1_BOX;
        }
        else {
            targetIndex = 1;
            selectedBoxType = BOX_TYPE.GOLD_BOX;
        }

        switch (selectedBoxType) {
            case BOX_TYPE.LV1_BOX:
                // Integer Random.Range excludes the upper bound, so a rewardVideoAds of 100 gives
                // 100 to 199 gold.
                reward = UnityEngine.Random.Range(uniqueBird.rewardVideoAds, uniqueBird.rewardVideoAds * 2);
                rewardType = REWARD_TYPE.GOLD;
                break;

            case BOX_TYPE.LV2_BOX:
                // Gives 3 or 4 rubies; the level 3 box below gives 5 or 6.
                reward = UnityEngine.Random.Range(3, 5);
                rewardType = REWARD_TYPE.RUBI;
                break;

            case BOX_TYPE.LV3_BOX:
                reward = UnityEngine.Random.Range(5, 7);
                rewardType = REWARD_TYPE.RUBI;
                break;

            default:
                break;
        }
        return reward;
    }
}
