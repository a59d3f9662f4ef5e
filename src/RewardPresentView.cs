/*
 * Presents a pending reward and credits it when the player opens it. Show stores the amount, plays
 * a sound, turns on the sun effect, and picks the image and caption for rewardType. OpenReward
 * hides the view and adds the stored amount to GameProperty as rubies, coins or death mode
 * tickets. The three-argument Show sets the type first, so the branches read the new type, and
 * then replaces the image.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class RewardPresentView : MonoBehaviour 
{
    public Text rewardText;
    public Image rewardImage;
    public Image rewardMarkImage;

    /// <summary>
    /// Held between Show and OpenReward and cleared after crediting, so a second OpenReward without
    /// a new Show adds 0.
    /// </summary>
    private int reward = 0;
    public GameObject effectSun;
    public GamblePanel.REWARD_TYPE rewardType;
    public Sprite coinMarkSprite;

    void Start () 
    {
    
    }
    
    void Update () 
    {
    
    }

    public void OpenReward()
    {
        Hide();

        if (rewardType == GamblePanel.REWARD_TYPE.RUBI)
        {
            Marathon.Singleton<GameProperty>.Instance.AddRubi( reward );
        }
        else if (rewardType == GamblePanel.REWARD_TYPE.GOLD)
        {
            Marathon.Singleton<GameProperty>.Instance.AddCoin( reward );
        } 
        else if (rewardType == GamblePanel.REWARD_TYPE.DEATHMODE_TICKET)
        {
            Marathon.Singleton<GameProperty>.Instance.SetHeroDeathModeTicket(Marathon.Singleton<GameProperty>.Instance.GetHeroDeathModeTicket() + reward);
        }
        else if (rewardType == GamblePanel.REWARD_TYPE.RUBI_FROM_DEATHMODE)
        {
            Marathon.Singleton<GameProperty>.Instance.AddRubi (reward);
            // Besides crediting rubies, this type reloads the level through the scene's
            // GameController.
            GameObject.FindObjectOfType<GameController>().ReloadLevel();
        }
        reward = 0;
    }

    public void Show(int value)
    {
        Marathon.Singleton<RuntimeGameObject>.Instance.audioController.PlayGetUniqueBird();
        effectSun.SetActive(true);
        reward = value;
        gameObject.SetActive(true);

        // A type that matches none of these branches keeps the previous image, mark and caption.
        if (rewardType == GamblePanel.REWARD_TYPE.RUBI || rewardType == GamblePanel.REWARD_TYPE.RUBI_FROM_DEATHMODE)
        {
            // RUBI_FROM_DEATHMODE shows rubies too; its callers pass their own image through the
            // overload.
            rewardImage.sprite = Resources.Load<Sprite>("ui02_gem02");
            rewardMarkImage.sprite = Resources.Load<Sprite>("ui02_gem00");
            rewardText.text = "X " + string.Format(Marathon.Util.LocalizedText("x_rubi"), reward);
        }
        else if (rewardType == GamblePanel.REWARD_TYPE.GOLD)
        {
            rewardImage.sprite = Resources.Load<Sprite>("ui02_cash01");
            rewardMarkImage.sprite = coinMarkSprite;
            rewardText.text = "X " + string.Format(Marathon.Util.LocalizedText("x_coin_charge") , Marathon.Util.ToFormattedThousands(reward));
        }
        else if (rewardType == GamblePanel.REWARD_TYPE.DEATHMODE_TICKET)
        {
            rewardImage.sprite = Resources.Load<Sprite>("ui02_ticket");
            rewardMarkImage.sprite = null;
            rewardText.text = "DEATHMODE TICKET";
        }
    }

    public void Show(int value, GamblePanel.REWARD_TYPE type, Sprite img)
    {
        rewardType = type;
        Show(value);
        // Set after Show, so this image overrides the one Show loaded for the type.
        rewardImage.sprite = img;
    }

    public void Hide()
    {
        effectSun.SetActive(false);
        gameObject.SetActive(false);
    }
}
