using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Marathon;

/// <summary>
/// Balloon picker, like GunPanel: a button per balloon on the left, and on the right either details
/// for a balloon with a subscription in force (selecting it equips it) or a purchase panel.
/// </summary>
public class AccessaryPanel : MonoBehaviour
{
	public CostumeRightDetailPanel rightDetailPanel;
	public CostumeRightIapPanel rightIapPanel;
	public GameObject gridView;
	public Hero hero;
	public GameObject circleButtonPrefab;

	private int accessaryID = 0;
	private int firstAccessaryID = 0;

	private List<GameObject> circleButtons;

	void Awake()
	{
		circleButtons = new List<GameObject>();
		foreach (AccessaryInfo info in Singleton<AccessaryInfoParser>.Instance.infoDic.Values) {
			if (firstAccessaryID == 0) {
				firstAccessaryID = info.id;
			}
			GameObject go = Instantiate(circleButtonPrefab);
			circleButtons.Add(go);
			go.transform.SetParent(gridView.transform, false);
			go.GetComponent<AccessaryCircleButton>().AppplyAccessaryInfo(info);
		}
	}

	public void RefreshLeftPanel()
	{
		foreach (GameObject go in circleButtons) {
			go.GetComponent<AccessaryCircleButton>().Refresh();
		}
	}

	public void Refresh()
	{
		RefreshLeftPanel();
		ChangeRightPanelByAccessary(Singleton<AccessaryInfoParser>.Instance.GetAccessaryInfoByID(accessaryID));
	}

	/// <summary>
	/// A balloon in force is put on the hero (BalloonController keeps one per affect target) and
	/// remembered as the hero's balloon; owned buttons turn green and the others purple.
	/// </summary>
	public void ChangeRightPanelByAccessary(AccessaryInfo info)
	{
		accessaryID = info.id;
		bool isActive = Singleton<SubscriptionController>.Instance.IsActiveItem(info.id);

		if (isActive) {
			hero.SetAccessary(info.id, false);
			Singleton<GameProperty>.Instance.SetHeroBallonID(info.id);
		}

		foreach (GameObject button in circleButtons) {
			AccessaryInfo target = button.GetComponent<AccessaryCircleButton>().accessaryInfo;
			if (Singleton<SubscriptionController>.Instance.IsActiveItem(target.id)) {
				button.GetComponent<Image>().color = new Color(.43529412f, .72156864f, .45882353f);
			} else {
				button.GetComponent<Image>().color = new Color(.729f, .541f, .729f);
			}
		}

		rightIapPanel.gameObject.SetActive(!isActive);
		rightDetailPanel.gameObject.SetActive(isActive);
		if (isActive) {
			rightDetailPanel.SetAccessary(info);
		} else {
			rightIapPanel.SetAccessary(info);
		}
	}

	/// <summary>
	/// Selects the hero's last balloon, or the first one when none is saved.
	/// </summary>
	void OnEnable()
	{
		accessaryID = Singleton<GameProperty>.Instance.GetHeroBallonID();
		if (Singleton<AccessaryInfoParser>.Instance.GetAccessaryInfoByID(accessaryID) == null) {
			accessaryID = firstAccessaryID;
		}

		Refresh();
	}
}
