/*
 * Builds a share message once in Start, picking Korean or English text by Util.IsKorean and
 * appending a store link. Each of the three share calls then sends that same message and logs an
 * analytics event tagged with its channel.
 */
using UnityEngine;
using Marathon;

public class SocialSharePanel : BackButtonSupportMonoBehaviour {
	
	private string shareText;
	// Use this for initialization

	void Start () {
		if ( Util.IsKorean )
		{
			shareText = "혹시 날아가는 새 떨어트려봤니?  본격 FPS 슈팅 새 사냥 게임!  귀여운 고양이 버키와 함께 새잡으러 떠나요~!";
		}
		else
		{
			shareText = "Have you ever hunt flying bird? Authentic FPS shooter game bird hunting!  Let's leave to hunt bird with Bucky!";
		}
		
		shareText += "\nhttps://play.google.com/store/apps/details?id=com.example.birdcrash";
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnEnable()
	{
		// Forwards to the base class's OnEnable, which this method would otherwise hide.
		base.OnEnable();

	}

    public void Share()
    {
        // shareText is set only in Start, so this relies on Start having run first.
        SPShareUtility.ShareMedia("birdcrush", shareText );
		Singleton<GACenter>.Instance.LogEvent ( "share", "normal" );
    }

    public void ShareFacebook()
    {
        SPShareUtility.FacebookShare(shareText);
		Singleton<GACenter>.Instance.LogEvent ( "share", "facebook" );
    }

    public void ShareTwitter()
    {
		SPShareUtility.TwitterShare(shareText);
		Singleton<GACenter>.Instance.LogEvent ( "share", "twitter" );
    }
}
