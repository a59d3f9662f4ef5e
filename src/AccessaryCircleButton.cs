using UnityEngine;
using UnityEngine.UI;
using Marathon;

/// <summary>
/// Grid button for one gun (GunPanel) or one balloon (AccessaryPanel); whichever info was applied
/// last is the one it stands for. The lock mark shows while the item cannot be used: not the
/// default gun and no subscription in force.
/// </summary>
public class AccessaryCircleButton : MonoBehaviour
{
	public Image thumbnailImage;
	public GameObject lockMark;
	public Button button;
	public GunInfo gunInfo;
	public AccessaryInfo accessaryInfo;

	public void AppplyGunInfo(GunInfo info)
	{
		gunInfo = info;
		accessaryInfo = null;
		thumbnailImage.sprite = Resources.Load<Sprite>("gun/" + info.thumbnailName);
		Refresh();
	}

	public void AppplyAccessaryInfo(AccessaryInfo info)
	{
		accessaryInfo = info;
		gunInfo = null;
		thumbnailImage.sprite = Resources.Load<Sprite>("accessary/" + info.thumbnailName);
		Refresh();
	}

	public void Refresh()
	{
		bool usable;
		if (gunInfo != null) {
			usable = gunInfo.IsEmbededGun || Singleton<SubscriptionController>.Instance.IsActiveItem(gunInfo.id);
		} else {
			usable = Singleton<SubscriptionController>.Instance.IsActiveItem(accessaryInfo.id);
		}
		lockMark.SetActive(!usable);
	}

	/// <summary>
	/// Shows this item on its panel's right side (which equips it when usable), then refreshes
	/// the panel's buttons.
	/// </summary>
	public void ClickAction()
	{
		if (gunInfo != null) {
			GunPanel gunPanel = FindObjectOfType<GunPanel>();
			gunPanel.ChangeRightPanelByGunInfo(gunInfo);
			gunPanel.RefreshLeftPanel();
		} else {
			AccessaryPanel accessaryPanel = FindObjectOfType<AccessaryPanel>();
			accessaryPanel.ChangeRightPanelByAccessary(accessaryInfo);
			accessaryPanel.RefreshLeftPanel();
		}
	}
}
