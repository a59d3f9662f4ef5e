namespace GoogleMobileAds.Api
{
    // Interface that represents a completed purchase.
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        /// <summary>
        /// Completes the purchase identified by ProductId.
        /// </summary>
        void FinishPurchase();
    }
}
