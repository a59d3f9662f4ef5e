using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cell fields for one coin purchase entry; iapIndex selects the entry.
/// </summary>
public class CoinItemCell : MonoBehaviour{
	public Text titleText;
	public Text priceText;
	public int iapIndex;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		
	}




}
