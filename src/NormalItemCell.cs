/*
 * Shows one upgrade row for game time, scope size or reload capacity. Refresh reads the stored
 * level for itemType, looks up the current and next UpgradeItem, and shows either the next price
 * or a max-level label with the button disabled. Buy checks coins through BuyItemCenter. LevelUP
 * then deducts the price, stores level plus one, logs the event, plays a sound and refreshes. Buy
 * depends on the nextItem set by an earlier Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalItemCell : MonoBehaviour
{
    public Marathon.UPGRADETYPE itemType;

    public Text descriptionText;

    public Text nameText;

    public Text changeText;

    public Text upgradeButtonText;

    public GameObject progressView;

    public Button upgradeButton;

    private Marathon.UpgradeItem currentItem;

    private Marathon.UpgradeItem nextItem;

    /// <summary>
    /// For any other UPGRADETYPE, Refresh leaves this at its previous value, which starts at 0.
    /// </summary>
    int currentLV = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Refresh()
    {
        if (itemType == Marathon.UPGRADETYPE.GAME_TIME)
        {
            currentLV = GameProperty.Instance.GetGameTimeLevel();
        }
        else if (itemType == Marathon.UPGRADETYPE.SCOPE_SIZE)
        {
            currentLV = GameProperty.Instance.GetScopeSizeLevel();
        }
        else if (itemType == Marathon.UPGRADETYPE.RELOAD_CAPACITY)
        {
            currentLV = GameProperty.Instance.GetReloadCapacityLevel();
        }
        currentItem = UpgradeItemInfoParser.Instance.GetUpgradeItem(itemType, currentLV);
        // A null next item is treated as max level. For example, level 4 with no level-5 entry
        // shows "max_level!" and disables the button.
        nextItem = UpgradeItemInfoParser.Instance.GetUpgradeItem(itemType, currentLV + 1);
        if (nextItem != null && currentItem != null)
        {
            nameText.text = currentItem.Name();
            upgradeButtonText.text = Marathon.Util.LocalizedText("upgrade") + " " + Marathon.Util.ToFormattedThousands(nextItem.price);
            upgradeButton.interactable = true;
        }
        else
        {
            nameText.text = currentItem.Name();
            upgradeButtonText.text = Marathon.Util.LocalizedText("max_level") + "!     ";
            upgradeButton.interactable = false;
        }

        // Fills the first currentLV children of progressView, so the view needs at least that many
        // children. Sprites are never reset here, so the marks only accumulate.
        for (int i = 0; i < currentLV; i++)
        {
            Transform child = progressView.transform.GetChild(i);
            child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui02_upMark00");
        }
    }

    public void Buy()
    {
        if (BuyItemCenter.Instance.CheckCoin(nextItem.price))
        {
            LevelUP();
        }
    }

    void LevelUP()
    {
        // The new coin total is the current total minus the price. For example, 500 coins and a
        // price of 120 leave 380.
        RuntimeGameObject.Instance.gameController.SetCoin(GameProperty.Instance.GetCoin() - nextItem.price);
        if (itemType == Marathon.UPGRADETYPE.GAME_TIME)
        {
            GameProperty.Instance.SetGameTimeLevel(currentLV + 1);
            Marathon.GACenter.Instance.LogEventValue("game", "rankupTime", currentLV + 1);
        }
        else if (itemType == Marathon.UPGRADETYPE.SCOPE_SIZE)
        {
            GameProperty.Instance.SetScopeSizeLevel(currentLV + 1);
            Marathon.GACenter.Instance.LogEventValue("game", "rankupScopesize", currentLV + 1);
        }
        else if (itemType == Marathon.UPGRADETYPE.RELOAD_CAPACITY)
        {
            GameProperty.Instance.SetReloadCapacityLevel(currentLV + 1);
            Marathon.GACenter.Instance.LogEventValue("game", "rankupMagazin", currentLV + 1);
        }
        RuntimeGameObject.Instance.audioController.PlayUpgrade();
        // Re-reads the new level so the next Buy uses the next level's price.
        Refresh();
    }
}
