/*
 * Fills the title and description texts for an owned costume, accessory or gun, all with the same
 * title colour. Only SetCostume keeps a reference to what it shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class CostumeRightDetailPanel : MonoBehaviour {
	private Costume costume;
	public Text titleText;
	public Text detailText;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetCostume(Costume value)
	{
		costume = value;
		// The detail text comes from the item's own effect description.
		detailText.text = value.GetDetailEffectString ();
		titleText.text = value.Name ();
		titleText.color = new Color(0.80f,0.80f,0.15f);
	}

	public void SetAccessary(Marathon.AccessaryInfo value)
	{
		detailText.text = value.GetDetailEffectString ();
		titleText.text = value.Name ();
		titleText.color = new Color(0.80f,0.80f,0.15f);
	}

	public void SetGunInfo(Marathon.GunInfo value)
	{
		detailText.text = value.GetDetailEffectString ();
		titleText.text = value.Name;
		titleText.color = new Color(0.80f,0.80f,0.15f);
	}
}
