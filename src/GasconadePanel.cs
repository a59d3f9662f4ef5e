/*
 * Displays one unique bird. LoadBird fills the title, rank, description and reward or item texts,
 * and places the bird's model in front of a render texture camera that is active only while the
 * panel is. The avaliableBack flag switches between two uses. When it is set, the base class's
 * enable and disable handling runs, a sun effect shows and only the rubi reward is written; when
 * it is clear, an item panel or a coin panel is chosen instead. Going back resumes the game
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class GasconadePanel : BackButtonSupportMonoBehaviour {
    public bool avaliableBack = false;
    public Text titleText;
    public Text descriptionText;
    public Button gasconadeButton;
    public GameObject effectSun;

    public UnityEngine.UI.Text rankText;
    public UnityEngine.UI.Text rewardText;
    public UnityEngine.UI.Text itemBirdText;
    public UnityEngine.UI.Image rankCircleImage;
    public UnityEngine.GameObject itemRankInfoPanel;
    public UnityEngine.GameObject normalRankInfoPanel;

    public UnityEngine.GameObject renderTextureCamera;

    public GameController gameController;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable() {
        renderTextureCamera.SetActive(true);
        if (avaliableBack) {
            base.OnEnable();
            effectSun.SetActive(true);
        }
    }

    void OnDisable() {
        renderTextureCamera.SetActive(false);
        if (avaliableBack) {
            base.OnDisable();
            effectSun.SetActive(false);
        }
    }

    public override void BackAction() {
        base.BackAction();
        gameController.Resume();
    }

    public void LoadBird(UniqueBird model) {
        // Removes the previously loaded bird model so that only one sits under the camera.
        renderTextureCamera.transform.DestroyChildren();

        if (avaliableBack) {
            rewardText.text = "+" + model.rewardRubi;
        } else {
            itemRankInfoPanel.SetActive(model.isItemBird);
            normalRankInfoPanel.SetActive(!model.isItemBird);

            if (model.isItemBird) {
                // Item types other than these three leave itemBirdText unchanged.
                if (model.type == UniqueBird.TYPE.ITEM_BOMB) {
                    itemBirdText.text = Util.LocalizedText("item_all_kill_bird");
                } else if (model.type == UniqueBird.TYPE.ITEM_RAGE) {
                    itemBirdText.text = string.Format(Util.LocalizedText("item_rage_point_up"), model.affectValue);
                } else if (model.type == UniqueBird.TYPE.ITEM_TIME) {
                    itemBirdText.text = string.Format(Util.LocalizedText("item_time_up"), model.affectValue);
                }
            } else {
                rewardText.text = Util.LocalizedText("reward") + "\n" + model.FinalCoin + Util.LocalizedText("coin");
            }
        }
        rankText.text = model.rankText;
        titleText.text = model.Title();
        rankCircleImage.color = model.rankColor;
        descriptionText.text = model.Desc();

        GameObject birdObject = Instantiate(Resources.Load("bird/" + model.fileName)) as GameObject;
        birdObject.transform.SetParent(renderTextureCamera.transform);
        // Two units along the camera's local z axis, which is in front of a Unity camera.
        birdObject.transform.localPosition = new Vector3(0f, 0f, 2f);
    }

    public void GasconadeAction() {

    }

}
