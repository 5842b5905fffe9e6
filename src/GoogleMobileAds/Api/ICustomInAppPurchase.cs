namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Explicit values. The numbers may be stored or exchanged, so keep each one fixed.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary> Indicates Purchase failed. </summary>
        Failure = 0,  // Do not remove the leading 0, consumed by old Product ID definition.
        /// <summary> Indicates Purchase succeeded. </summary>
        Success = 1,  // Do not remove the leading 1, consumed by old Product ID definition.
        /// <summary> Indicates Purchase was canceled.</summary>
        Cancelled = 2,
        /// <summary>Indicates that the requested product is invalid.</summary>
        InvalidProduct = 3,
    }

    /// <summary> Creatives purchased via DFP containing this placement will call the
    /// ProcessInAppPurchase function with an implementation of this interface. The
    /// implementation should know how to convert the product id provided by this interface
    /// into a purchase action, the result of which will then need to be recorded.
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Product id carried by the creative, which the implementation maps to a purchase action.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Call after the purchase action ends, passing its outcome.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
