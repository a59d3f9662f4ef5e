// Stand-in for GoogleMobileAds.Api.RewardBasedVideoAd of the Google Mobile Ads plug-in. No ad
// network: LoadAd loads at once; Show plays a loaded video at once, counts it, logs "[ads] ..."
// and reports it watched by raising OnAdRewarded. A video shows once, then it must be loaded again.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;

		/// <summary>Rewarded videos shown since the process started.</summary>
		public static int ShowCount;

		public event EventHandler<Reward> OnAdRewarded;

		bool loaded;

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (instance == null)
					instance = new RewardBasedVideoAd();
				return instance;
			}
		}

		public void LoadAd(AdRequest request, string adUnitId)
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
				Debug.Log("[ads] rewarded video not loaded");
				return;
			}
			loaded = false;
			ShowCount++;
			Debug.Log("[ads] rewarded video watched");
			if (OnAdRewarded != null)
				OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
		}
	}
}
