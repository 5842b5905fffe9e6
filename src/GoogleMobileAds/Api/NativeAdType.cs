namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Single member, so every value of this type is CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// An ad using a <code>CustomTemplate</code>.
        /// </summary>
        CustomTemplate
    }
}
