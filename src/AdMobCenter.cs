/*
 * Wraps a single AdMobController behind the Singleton: Initialize creates a GameObject carrying
 * the controller, keeps it across scene loads and calls Init. The public methods pass banner and
 * interstitial requests straight to it.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Marathon;

public class AdMobCenter : Singleton<AdMobCenter> {

	public AdMobController admobController;


	public AdMobCenter () {
		
	}

	protected override void Initialize()
	{
		base.Initialize ();

		GameObject admobObj = new GameObject();
		admobObj.AddComponent<AdMobController>();
		GameObject.DontDestroyOnLoad(admobObj);
		admobController = admobObj.GetComponent<AdMobController> ();

		admobController.Init ();

	}

	public void ShowBottomBanner(){
		admobController.ShowBottomBanner ();
	}
	public void HideBottomBanner(){
		admobController.HideBottomBanner ();
	}

	public void ShowInterstitial(){
		admobController.ShowInterstitial ();
	}


}
