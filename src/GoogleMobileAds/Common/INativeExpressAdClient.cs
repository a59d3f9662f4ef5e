namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    // This is an internal interface for handling Native Express ad specific calls to the native SDK.
    // It is exclusively used by NativeExpressAdView.
    internal interface INativeExpressAdClient
    {
        // Banner Callbacks
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Same event set as IBannerClient; the failure details travel in AdFailedToLoadEventArgs.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Raised when an ad interaction takes the user out of the app, as for banners.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create a native express ad.
        void CreateNativeExpressAdView(String adUnitId, AdSize adSize, AdPosition position);

        // Loads a native express ad.
        void LoadAd(AdRequest request);

        // Shows the Native Express Ad view on the current scene.
        void ShowNativeExpressAdView();

        // Hides the Native Express Ad view.
        void HideNativeExpressAdView();

        // Destroys the Native Express Ad view.
        void DestroyNativeExpressAdView();
    }
}
