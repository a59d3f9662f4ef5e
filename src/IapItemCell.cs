/*
 * Renders one shop entry and carries out its purchase. SetIapItem picks the name, price text,
 * price icon and button look from the item's category. Rubi, ticket and no-ads entries show store
 * prices from the Purchaser, coin entries show a rubi price, and the two ad-based entries show
 * either a free or watch-video state or a try count out of three. BuyAction branches on the same
 * category: it spends rubies behind a confirmation, starts a store purchase or shows a reward ad.
 * Refresh re-renders the stored item.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class IapItemCell : MonoBehaviour {
    public IapItem model;
    public Text priceText;
    public Text nameText;
    public Image thumbnailImage;
    public Button priceButton;

    public Image priceRubiMark;

    public Sprite freeButtonSprite;
    /// <summary>
    /// Set by SetIapItem for ADS_FOR_COIN, so BuyAction knows whether to grant coins directly or
    /// show an ad.
    /// </summary>
    private bool bFree;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void SetIapItem(IapItem item) {
        this.model = item;

        // Hidden first, then shown again only by the coin and ad categories below.
        priceRubiMark.gameObject.SetActive(false);

        string rewardStr = Util.ToFormattedThousands(model.reward);

        if (item.category == IAPCATEGORY.BUY_RUBI) {
            nameText.text = string.Format(Util.LocalizedText("x_rubi"), rewardStr);
            if (model.bonus > 0)
                nameText.text += "<color=purple> +bonus " + string.Format(Util.LocalizedText("x_rubi"), model.bonus) + "</color>";
            priceText.text = FindObjectOfType<Purchaser>().LocalizedPriceByUniversialType(model.iapUniversialType);
        } else if (item.category == IAPCATEGORY.BUY_COIN) {
            priceRubiMark.gameObject.SetActive(true);
            nameText.text = string.Format(Util.LocalizedText("charge_x_coin"), rewardStr);
            priceText.text = model.price.ToString();
        } else if (item.category == IAPCATEGORY.BUY_DEATH_TICKET) {
            nameText.text = string.Format(Util.LocalizedText("charge_x_ticket"), rewardStr);
            priceText.text = FindObjectOfType<Purchaser>().LocalizedPriceByUniversialType(model.iapUniversialType);
        } else if (item.category == IAPCATEGORY.NO_ADS) {
            nameText.text = Util.TEMPSTRING("Remove ads");
            priceText.text = FindObjectOfType<Purchaser>().LocalizedPriceByUniversialType(model.iapUniversialType);
        } else if (item.category == IAPCATEGORY.ADS_FOR_COIN) {
            // The free coin amount comes from the unique bird for the current unique bird count,
            // not from the item's reward.
            UniqueBird bird = Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(Singleton<GameProperty>.Instance.GetUniqueBirdCount());
            nameText.text = string.Format(Util.LocalizedText("get_free_x_coin"), Util.ToFormattedThousands(bird.rewardVideoAds));
            if (Singleton<FreeRewardController>.Instance.IsAvaliableGetFreeCoin()) {
                bFree = true;

                priceText.text = Util.TEMPSTRING("FREE");
            } else {
                bFree = false;
                priceText.text = Util.LocalizedText("watch_video");
                priceRubiMark.sprite = Resources.Load<Sprite>("ui02_ad");
            }

            priceRubiMark.gameObject.SetActive(!bFree);
            priceButton.image.sprite = freeButtonSprite;
        } else if (item.category == IAPCATEGORY.WATCH_AD_FOR_RUBI) {
            nameText.text = string.Format(Util.LocalizedText("get_free_x_rubi"), rewardStr);
            // Called before the count is read, so the count shown reflects that check.
            Singleton<FreeRewardController>.Instance.CheckResetingTryCount();
            int cnt = Singleton<GameProperty>.Instance.GetLocalFreeRubiTryCount();

            // Three is the cap; e.g. a count of 1 shows "(1/3)", while 3 or more shows "(3/3)" and
            // disables the button.
            if (cnt >= 3) {
                priceButton.interactable = false;
                priceText.text = "(3/3)";
            } else {
                priceButton.interactable = true;
                priceText.text = "(" + cnt + "/3)";
            }

            priceRubiMark.gameObject.SetActive(true);
            priceRubiMark.sprite = Resources.Load<Sprite>("ui02_ad");
            priceButton.image.sprite = freeButtonSprite;
        }

        thumbnailImage.sprite = Resources.Load<Sprite>(model.thumbnailName);

        priceButton.image.color = model.buttonColor;
    }

    public void BuyAction() {
        if (model.category == IAPCATEGORY.BUY_COIN) {
            // The price is cast to int before comparing; e.g. a price of 30 with 20 rubies fails
            // here, and the confirm action calls RefreshIapType on the coin shop panel instead.
            if ((int)model.price > Singleton<GameProperty>.Instance.GetRubi()) {
                Singleton<AlertViewController>.Instance.Confirm(Util.LocalizedText("confirm_get_more_rubi"),
                    () => {
                        FindObjectOfType<CoinShopPanel>().RefreshIapType();
                    },
                    null);
                return;
            }

            // Nothing is spent until the confirm action runs; it logs the price, adds the coins
            // and then deducts the rubies.
            Singleton<AlertViewController>.Instance.Confirm(string.Format(Util.LocalizedText("confirm_buy_coin_message"), Util.ToFormattedThousands(model.reward)),
                () => {
                    Singleton<GACenter>.Instance.LogEventValue("game", "buy_coin", (int)model.price);
                    Singleton<GameProperty>.Instance.AddCoin(model.reward);
                    Singleton<GameProperty>.Instance.SetRubi(Singleton<GameProperty>.Instance.GetRubi() - (int)model.price);
                },
                () => { }
            );
        } else if (model.category == IAPCATEGORY.BUY_RUBI || model.category == IAPCATEGORY.BUY_DEATH_TICKET || model.category == IAPCATEGORY.NO_ADS) {
            FindObjectOfType<Purchaser>().BuyCoinByUniversialType(model.iapUniversialType);
        } else if (model.category == IAPCATEGORY.ADS_FOR_COIN) {
            if (bFree) {
                // The free claim grants coins without an ad and stamps the current UTC time as the
                // free coin start timestamp; re-rendering this cell and the top panel then shows
                // the new state.
                Singleton<AdMobRewardADController>.Instance.RewardForFreeCoinShop();
                Singleton<GameProperty>.Instance.SetLocalFreeCoinStartTimestamp(Singleton<SubscriptionController>.Instance.CurrentUTCTime());
                SetIapItem(model);
                FindObjectOfType<TopOptionPanel>().Refresh();
            } else {
                Singleton<AdMobRewardADController>.Instance.Show(AdMobRewardADController.REWARD_TYPE.COINSHOP);
            }

        } else if (model.category == IAPCATEGORY.WATCH_AD_FOR_RUBI) {
            Singleton<AdMobRewardADController>.Instance.Show(AdMobRewardADController.REWARD_TYPE.RUBISHOP);
        }
    }

    public void Refresh() {
        // Re-renders from the stored model, picking up changed prices, free state or try counts.
        SetIapItem(this.model);
    }
}
