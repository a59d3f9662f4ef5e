/*
 * Lists every gun from the gun parser as a circle button and shows the selected gun on the right.
 * Awake builds the buttons once. On each enable the saved gun ID is read, a negative one falls
 * back to the first gun, and Refresh redraws the buttons and the right side.
 * ChangeRightPanelByGunInfo records the chosen gun and puts it on the hero when IsGunActive
 * allows. It also tints each button by whether its gun is subscribed or embedded, and shows either
 * the detail panel or the purchase panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class GunPanel : MonoBehaviour {
    public CostumeRightDetailPanel rightDetailPanel;
    public CostumeRightIapPanel rightIapPanel;

    public UnityEngine.GameObject gridView;

    public Hero hero;

    /// <summary>
    /// ID of the gun on the right panel; Refresh reads it and ChangeRightPanelByGunInfo replaces
    /// it.
    /// </summary>
    private int gunID = 0;
    private int firstGunID = 0;

    private List<GameObject> circleButtons;

    public GameObject accessaryCircleButton;

    void Awake() {
        circleButtons = new List<GameObject>();
        foreach (var info in Singleton<GunInfoParser>.Instance.infoDic.Values) {
            // The first gun in dictionary order becomes the starting selection and the fallback
            // when the saved gun ID is negative.
            if(gunID == 0) {
                gunID = info.id;
                firstGunID = info.id;
            }
            GameObject instanceObject = Instantiate(accessaryCircleButton);
            circleButtons.Add(instanceObject);
            instanceObject.transform.SetParent(gridView.transform, false);
            instanceObject.GetComponent<AccessaryCircleButton>().AppplyGunInfo(info);
        }
    }

    public void RefreshLeftPanel() {
        foreach (var btn in circleButtons) {


            btn.GetComponent<AccessaryCircleButton>().Refresh();
        }
    }

    public void Refresh() {
        RefreshLeftPanel();

        GunInfo gunInfo = Singleton<GunInfoParser>.Instance.GetGunInfoByID(gunID);
        ChangeRightPanelByGunInfo(gunInfo);
    }

    public void ChangeRightPanelByGunInfo(GunInfo gunInfo) {
        gunID = gunInfo.id;

        if (IsGunActive(gunInfo.id)) {
            this.hero.SetGun(gunInfo, false);
        }

        foreach (var button in circleButtons) {
            GunInfo targetGunInfo = button.GetComponent<AccessaryCircleButton>().gunInfo;
            if(Singleton<SubscriptionController>.Instance.IsActiveItem(targetGunInfo.id) || targetGunInfo.IsEmbededGun) {
                // Green marks guns that are subscribed or embedded and purple marks the rest; the
                // tint does not depend on which gun is selected.
                button.GetComponent<Image>().color = new Color(.43529412f, .72156864f, .45882353f);
            } else {
                button.GetComponent<Image>().color = new Color(.729f, .541f, .729f);
            }
        }

        bool isActive = IsGunActive(gunInfo.id);

        // Exactly one of the two right panels is visible: details when the gun is active, the
        // purchase panel otherwise.
        rightIapPanel.gameObject.SetActive(!isActive);
        rightDetailPanel.gameObject.SetActive(isActive);
        if(isActive) {
            rightDetailPanel.SetGunInfo(gunInfo);
        } else {
            rightIapPanel.gameObject.SetActive(true);
            rightIapPanel.SetGunInfo(gunInfo);
        }
    }

    void OnEnable() {
        gunID = Singleton<GameProperty>.Instance.GetHeroGunID();
        if (gunID < 0) {
            gunID = firstGunID;
        }

        Refresh();
    }

    private bool IsGunActive(int theID) {
        return gunID == 5001 || Singleton<SubscriptionController>.Instance.IsActiveItem(theID);
    }
}
