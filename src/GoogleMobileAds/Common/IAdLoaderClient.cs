using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Designines the client interface implemented by wrapper classes. This interface defines the
    /// AdLoader's client-side capabilities.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Allows the client to know when an ad request has failed to load.
        /// </summary>
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Gets called when a custom native template ad is received.
        /// </summary>
        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Allows the client to load an ad.
        /// </summary>
        /// <param name="request">
        /// Describes the targeting parameters of the ad request being loaded.
        /// </param>
        void LoadAd(AdRequest request);
    }
}
