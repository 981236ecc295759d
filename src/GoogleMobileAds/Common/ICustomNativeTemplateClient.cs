namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Designines the client interface implemented by wrapper classes. This interface defines the
    /// custom native template ad's client-side capabilities.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the identifier for the custom native template.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the content's image asset as a byte array.
        /// </summary>
        /// <returns>The content's image asset as a byte array.</returns>
        /// <param name="key">The key corresponding to the image asset.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names. For example: "Headline",
        /// "Image", "CallToAction".
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the content's text asset.
        /// </summary>
        /// <returns>The content's text asset.</returns>
        /// <param name="key">The key corresponding to the text asset.</param>
        string GetText(string key);

        /// <summary>
        /// Performs a native click on the asset that has the given assetName.
        /// </summary>
        /// <param name="assetName">The asset name of the asset to be clicked.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression on this ad native custom template ad.
        /// </summary>
        void RecordImpression();
    }
}
