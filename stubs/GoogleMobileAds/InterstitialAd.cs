// Stand-in for GoogleMobileAds.Api.InterstitialAd of the Google Mobile Ads plug-in. No ad
// network: LoadAd loads at once; Show shows a loaded ad at once (an ad shows once, then it must be
// loaded again), counts it in ShowCount and logs "[ads] ...".
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		/// <summary>Interstitials shown since the process started.</summary>
		public static int ShowCount;

		public string AdUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("[ads] interstitial not loaded");
				return;
			}
			loaded = false;
			ShowCount++;
			Debug.Log("[ads] interstitial shown (" + ShowCount + ")");
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}
