/*
 * Manages the Google Play Games leaderboard and achievement buttons. On enable, both icons show on
 * or off according to IsAuthenticate. Both show methods call Authenticate before opening their
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;


public class PlayGameIconPanel : MonoBehaviour {

	public Image rankOffImage;

	public Image rankOnImage;

	public Image achivementOffImage;

	public Image achivementOnImage;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Exactly one image of the pair is active after this call.
	/// </summary>
	public void SetRankIconOn(bool bOn) 
	{
		rankOnImage.gameObject.SetActive (bOn);
		rankOffImage.gameObject.SetActive (!bOn);
	}

	public void SetAchivementIconOn (bool bOn)
	{
		achivementOnImage.gameObject.SetActive (bOn);
		achivementOffImage.gameObject.SetActive (!bOn);
	}

	public void ShowLeaderboard()
	{
		GooglePlayServiceController.Instance.Authenticate();
		// If the user is authenticated at this point, any CostumePanel in the scene is refreshed.
		// The leaderboard is requested either way.
		if(Social.localUser.authenticated)
		{
			CostumePanel costumePanel = GameObject.FindObjectOfType<CostumePanel>();
			if(costumePanel)
			{
				costumePanel.Refresh();
			}
		}
		GooglePlayServiceController.Instance.ShowLeaderboard();
	}

	public void ShowAchivement()
	{
		GooglePlayServiceController.Instance.Authenticate();
		GooglePlayServiceController.Instance.ShowAchivement();
	}

	void OnEnable()
	{
		SetRankIconOn(GooglePlayServiceController.Instance.IsAuthenticate);
		SetAchivementIconOn(GooglePlayServiceController.Instance.IsAuthenticate);
	}
}
