/*
 * Shows coin and ruby totals each time the panel is enabled or refreshed. It also shows
 * free-reward hints, which update only after the game config has arrived.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class TopOptionPanel : MonoBehaviour
{
    public Text coinText;
    public Text rubiText;
    public Text freeCoinText;
    public Text freeRubiText;

    void Start () 
    {
    
    }

    void Update () 
    {
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        coinText.text = Util.ToFormattedThousands(Singleton<GameProperty>.Instance.GetCoin());
        rubiText.text = Util.ToFormattedThousands(Singleton<GameProperty>.Instance.GetRubi());

        if (Singleton<GameConfigCenter>.Instance.didReceiveConfig)
        {
            freeCoinText.gameObject.SetActive(Singleton<FreeRewardController>.Instance.IsAvaliableGetFreeCoin());

            // Three tries is the cap: a count of 1 reads "GET FREE(1/3)", and at 3 or more the
            // hint is blank.
            if (Singleton<GameProperty>.Instance.GetLocalFreeRubiTryCount() >= 3)
            {
                freeRubiText.text = string.Empty;
            }
            else
            {
                freeRubiText.text = "GET FREE(" + Singleton<GameProperty>.Instance.GetLocalFreeRubiTryCount() + "/3)";
            }
        }
    }
}
