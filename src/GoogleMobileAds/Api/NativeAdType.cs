namespace GoogleMobileAds.Api
{
    /// <summary>
    /// `NativeAdType` dictates which type of native ads are allowed to be requested.
    /// Currently only custom native are allowed to be disaplyed.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so the default value is CustomTemplate.
        /// </summary>
        CustomTemplate
    }
}
