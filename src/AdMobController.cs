using UnityEngine;
using GoogleMobileAds.Api;
using LitJson;
using Marathon;

/// <summary>
/// Bottom banner and interstitial ads. Made at runtime by AdMobCenter on its own object, so Init
/// sets everything up. No ads are shown once the player bought ad removal.
/// </summary>
public class AdMobController : MonoBehaviour
{
	private const string bannerAdUnitId = "banner-ad-unit";
	private const string interstitialAdUnitId = "interstitial-ad-unit";

	/// <summary>
	/// Rounds between interstitials, used in turn (config "interstitial_rotation", e.g. [3, 2, 3]);
	/// until it arrives the saved interstitial period is used.
	/// </summary>
	public JsonData interstitialADPeriods;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	private int roundCount = 0;
	private int periodIndex = 0;

	public void Init()
	{
		bannerView = new BannerView(bannerAdUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		RequestInterstitial();
	}

	void RequestInterstitial()
	{
		interstitial = new InterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowBottomBanner()
	{
		if (Singleton<GameProperty>.Instance.GetRemoveAds())
			return;
		bannerView.Show();
	}

	public void HideBottomBanner()
	{
		bannerView.Hide();
	}

	/// <summary>
	/// Called once at the end of each round; shows an interstitial when the rounds counted reach
	/// the current period, then counts again towards the next period of the rotation.
	/// </summary>
	public void ShowInterstitial()
	{
		if (Singleton<GameProperty>.Instance.GetRemoveAds())
			return;

		roundCount++;
		if (roundCount < CurrentPeriod())
			return;

		roundCount = 0;
		periodIndex++;
		interstitial.Show();
		RequestInterstitial();
	}

	int CurrentPeriod()
	{
		if (interstitialADPeriods != null && interstitialADPeriods.IsArray && interstitialADPeriods.Count > 0)
			return (int)interstitialADPeriods[periodIndex % interstitialADPeriods.Count];
		return Singleton<GameProperty>.Instance.GetLocalInterstitialPeriod();
	}
}
