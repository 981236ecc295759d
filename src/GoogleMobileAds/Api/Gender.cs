using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender definitions.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value, 0, of Gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
