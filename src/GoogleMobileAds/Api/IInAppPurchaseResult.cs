namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handed to ProcessCompletedInAppPurchase of the default processor.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        // Provides the store's product id. FinishPurchase should
        // not be called without verifying the ProductId is a valid
        string ProductId { get; }

        void FinishPurchase();
    }
}
