using UnityEngine;

public class ShareTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Button handlers that share fixed test strings.
    /// </summary>
    public void Share()
    {
        SPShareUtility.ShareMedia("galaxysaga", "download galaxysaga");
    }

    public void ShareFacebook()
    {
        SPShareUtility.FacebookShare("galaxysaga");
    }

    public void ShareTwitter()
    {
        // Shares a placeholder test text.
        SPShareUtility.TwitterShare("AAAA");
    }
}
