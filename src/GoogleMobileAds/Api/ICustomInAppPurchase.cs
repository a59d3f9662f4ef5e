namespace GoogleMobileAds.Api
{
    // Interface for manual processing of an in-app purchase.
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        /// <summary>
        /// Reports how the purchase of ProductId was finally resolved.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
