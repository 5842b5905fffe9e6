namespace GoogleMobileAds.Api
{
    /// <summary> Gender information for publisher. </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default for an unset field.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
