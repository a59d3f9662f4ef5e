namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Access to one custom native ad: its template id, text and image assets, and click and
    /// impression reporting.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        // Returns the template id String.
        string GetTemplateId();

        // Returns an image as a byte array for the specified key.
        byte[] GetImageByteArray(string key);

        // Returns a list of available asset name Strings.
        List<string> GetAvailableAssetNames();

        // Returns text for the specified key.
        string GetText(string key);

        // Perform native click.
        void PerformClick(string assetName);

        // Record impression.
        void RecordImpression();
    }
}
