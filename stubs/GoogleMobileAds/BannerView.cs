// Stand-in for GoogleMobileAds.Api.BannerView of the Google Mobile Ads plug-in. No ad network:
// LoadAd loads at once, Show/Hide set IsShowing and log "[ads] ...".
// The position is taken as System.Enum because AdPosition is declared in the game's own
// assembly (src/GoogleMobileAds/Api/AdPosition.cs), which this assembly cannot reference;
// a caller passes AdPosition.Bottom as usual.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public string AdUnitId;
		public AdSize Size;
		public Enum Position;
		public bool IsLoaded;
		public bool IsShowing;

		public BannerView(string adUnitId, AdSize size, Enum position)
		{
			AdUnitId = adUnitId;
			Size = size;
			Position = position;
		}

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
			Debug.Log("[ads] banner loaded");
		}

		public void Show()
		{
			if (!IsShowing)
				Debug.Log("[ads] banner shown at " + Position);
			IsShowing = true;
		}

		public void Hide()
		{
			if (IsShowing)
				Debug.Log("[ads] banner hidden");
			IsShowing = false;
		}

		public void Destroy()
		{
			IsShowing = false;
			IsLoaded = false;
			Debug.Log("[ads] banner destroyed");
		}
	}
}
