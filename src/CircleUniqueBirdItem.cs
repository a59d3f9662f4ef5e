/*
 * Builds and drives one bird cell in a circular collection grid. InstanceObject clones the prefab
 * and shows either a lock button or a thumbnail button. It then stores the model and sets the
 * level-up mark. Clicking the cell asks the CollectionPanel to load the bird.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class CircleUniqueBirdItem : MonoBehaviour {

	public Image buttonImage;

	public UniqueBird uniqueBirdModel;

	public Button button;
	public Button lockButton;

	public GameObject newMark;
	public GameObject upMark;

	private bool bHidden = false;

	public static GameObject InstanceObject(GameController gc, UniqueBird model)
	{
		GameObject birdCell = Instantiate (gc.prefebsController.circleGridItemCell);

		if(model.isItemBird){
			// Item birds get a distinct tint on the cell's background image.
			birdCell.GetComponent<Image>().color = new Color(0.6156863f, 0.7137255f, 0.1764706f);
		}


		// A locked cell shows only lockButton and never loads a thumbnail.
		if (model.Islock) {
			birdCell.GetComponent<CircleUniqueBirdItem> ().lockButton.gameObject.SetActive (true);
			birdCell.GetComponent<CircleUniqueBirdItem>().button.gameObject.SetActive(false);
		} else {

			birdCell.GetComponent<CircleUniqueBirdItem>().lockButton.gameObject.SetActive(false);
			birdCell.GetComponent<CircleUniqueBirdItem>().button.gameObject.SetActive(true);

			Texture2D tx = Resources.Load("birdThumbnails/"+model.fileName) as Texture2D;
			// The sprite spans the whole texture and has a centred pivot.
			birdCell.GetComponent<CircleUniqueBirdItem>().buttonImage.sprite = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f,0.5f));
		
		}

		birdCell.GetComponent<CircleUniqueBirdItem>().uniqueBirdModel = model;


		// Must come after the model assignment above, because RefreshNewmark looks up
		// uniqueBirdModel.id.
		birdCell.GetComponent<CircleUniqueBirdItem>().RefreshNewmark ();

		return birdCell;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void RefreshNewmark(){

		upMark.SetActive(Marathon.Singleton<BirdLevelController>.Instance.CanLevelup(uniqueBirdModel.id));
	}

	public void LoadBird(){
		// While bHidden is set, clicks load nothing.
		if (bHidden) {
			return;
		}
		FindObjectOfType<CollectionPanel>().LoadBird(uniqueBirdModel);
	}

	public void MakeUseForGameover(bool bNew){
		// For game-over use, the background and level-up mark are hidden, leaving only the
		// optional new mark.
		GetComponent<Image>().enabled = false;
		upMark.SetActive(false);
		newMark.SetActive(bNew);
	}
}
