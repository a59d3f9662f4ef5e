// Stand-in for the event argument types of the Google Mobile Ads plug-in
// (GoogleMobileAds.Api): AdFailedToLoadEventArgs, CustomNativeEventArgs, Reward.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}
}
