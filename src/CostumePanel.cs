/*
 * Lists every costume as a button in a grid and shows details for the selected one on the right.
 * Awake creates the buttons once. OnEnable takes the saved costume ID, falling back to the first
 * listed costume, and Refresh then updates every button and the right panel. Start refreshes
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Marathon;

public class CostumePanel : MonoBehaviour {
	/// <summary>
	/// ID of the costume shown on the right; -1 means none has been chosen yet.
	/// </summary>
	public int currentID = -1;
	public CostumeRightDetailPanel rightDetailPanel;
	public CostumeRightIapPanel rightIapPanel;
	public GameObject gridView;
	public Hero hero;
	public GameObject costumeCircleButton;

	private List<GameObject> circleButtons;

	/// <summary>
	/// ID of the first costume met while enumerating infoDic; it is used when no costume is saved.
	/// </summary>
	public int firstCostumeID = -1;

	void Awake()
	{
		circleButtons = new List<GameObject>();

		foreach (Costume costume in Marathon.Singleton<CostumeInfoParser>.Instance.infoDic.Values)
		{
			if(firstCostumeID == -1){
				firstCostumeID = costume.id;
			}
			GameObject go = GameObject.Instantiate(costumeCircleButton);
			go.GetComponent<CostumeCircleButton>().index = costume.index;
			circleButtons.Add(go);
			go.transform.SetParent(gridView.transform,false);
			// At Awake, currentID still holds its serialized value, because OnEnable runs
			// afterwards.
			if(costume.id == currentID){
				ChangeRightPanelByCostume(costume);
			}
			go.GetComponent<CostumeCircleButton>().ApplyCostume(costume);
		}

	}

	// Use this for initialization
	void Start () {
		Refresh ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClickCirclieCostumeButton()
	{
		
	}
	
	public void RefreshLeftPanel()
	{
		foreach(GameObject go in circleButtons){
			go.GetComponent<CostumeCircleButton>().Refresh();
		}




	}
	
	public void Refresh()
	{


		RefreshLeftPanel();


		// An unknown currentID gives a placeholder costume with isValid false, not null.
		Costume costume = Marathon.Singleton<CostumeInfoParser>.Instance.GetCostumeByID(currentID);
		ChangeRightPanelByCostume ( costume );
	}

	public void ChangeRightPanelByCostume( Costume costume )
	{
		currentID = costume.id;
		// Unowned costumes are previewed only in the panel, and the hero keeps its current look.
		if ( Singleton<CostumeController>.Instance.Contains ( costume.id ) ) {
			hero.SetApperance ( costume, false );
		}
		// Buttons of owned costumes get one tint and the rest get another, whichever costume is
		// selected.
		foreach (GameObject button in circleButtons) {
			CostumeCircleButton item = button.GetComponent<CostumeCircleButton>();
			if(Marathon.Singleton<CostumeController>.Instance.Contains(item.costume.id)){
				button.GetComponent<Image>().color = new Color(0.43529412f, 0.72156864f, 0.45882353f);
			}else{
				button.GetComponent<Image>().color = new Color(0.729f, 0.541f, 0.729f);

			}
		}

		// Owned costumes show the detail panel; unowned ones show the purchase panel.
		bool have = Singleton<CostumeController>.Instance.Contains ( costume.id );
		rightIapPanel.gameObject.SetActive(!have);
		rightDetailPanel.gameObject.SetActive(have);
		
		if (have) {
			rightDetailPanel.SetCostume(costume);
		} else {
			rightIapPanel.gameObject.SetActive(true);
			rightIapPanel.SetCostume(costume);
		}
	}


	void OnEnable(){
		currentID = Marathon.Singleton<GameProperty>.Instance.GetCostumeID ();

		// A negative saved ID means nothing was chosen, so the first costume is shown.
		if (currentID < 0) {
			currentID = firstCostumeID;
		}
		
		Refresh ();
	}

}
