/*
 * Drives one selectable costume button. ApplyCostume shows either the thumbnail or a lock image.
 * ClickAction on an unlocked button selects the costume in the CostumePanel and plays a hero
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class CostumeCircleButton : MonoBehaviour {
	public Image thumbnailImage;
	public Image lockImage;
	public Button button;
	public int index;
	public GameObject newMark;
	public Costume costume;

	private bool bLock;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ApplyCostume(Costume costume)
	{
		this.costume = costume;
		newMark.SetActive(false);

		// Unlocking depends on owning the costume named by buyCondition, not on owning this
		// costume itself.
		if(Marathon.Singleton<CostumeController>.Instance.Contains(costume.buyCondition)){
			thumbnailImage.sprite = Resources.Load<Sprite>("costumeIcon/"+costume.thumbnailName);
			lockImage.gameObject.SetActive(false);
			thumbnailImage.gameObject.SetActive(true);
			bLock = false;
		}else{
			thumbnailImage.gameObject.SetActive(false);
			lockImage.gameObject.SetActive(true);
			bLock = true;
		}
	}

	public void Refresh()
	{
		ApplyCostume(costume);
	}
	
	public void ClickAction()
	{
		// Locked buttons ignore clicks.
		if (bLock) {
			return;
		}

		Marathon.Singleton<CostumeController>.Instance.CheckOpenCondition( costume );
		CostumePanel costumePanel = FindObjectOfType<CostumePanel>();
		costumePanel.ChangeRightPanelByCostume ( costume );;
		// Re-applied after CheckOpenCondition so the button reflects any lock change it made.
		ApplyCostume ( costume );
		Marathon.Singleton<RuntimeGameObject>.Instance.gameController.hero.figureHero.PlayRandomAnimation ();
	}
}
