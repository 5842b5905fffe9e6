namespace GoogleMobileAds.Api
{
    /// <summary> This interface allows the application to verify whether a purchase is legitimate and
    /// is intended to be on the device it's running on. It is not to be confused with DFP in-app
    /// purchase creatives, for which you grant DFP access to a web server. It is intended to help
    /// the app developer combat fraud and ensure that the purchase you receive is valid, reducing
    /// his or her risk for purchase. </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary> Call this method to "process" a client initiated in app purchase. The result of
        /// this method is that the in app purchase object tied to this result will have it's
        /// FinishPurchase method called. </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary> This method is called in response to an in-app purchase request. This method
        /// should return true if the purchase is valid considering the sku. </summary>
        ///
        /// <param name="sku">  The name of your in-app product. </param>
        ///
        /// <returns> True if purchase is valid. </returns>
        bool IsValidPurchase(string sku);

        /// <summary>Android only. The app developer should override and expose the public key for
        /// his or her app in order to verify purchase signatures.</summary>
        string AndroidPublicKey { get; }
    }
}
