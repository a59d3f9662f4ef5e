namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    // This is an internal interface for handling banner ad specific calls to the native SDK.
    // It is exclusively used by BannerView.
    internal interface IBannerClient
    {
        // Banner Callbacks

        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Failure counterpart of OnAdLoaded; the details travel in AdFailedToLoadEventArgs.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Raised when an ad interaction takes the user out of the app.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create a banner ad.
        void CreateBannerView(String adUnitId, AdSize adSize, AdPosition position);

        // Loads a banner ad.
        void LoadAd(AdRequest request);

        // Shows the banner view on the current scene.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
