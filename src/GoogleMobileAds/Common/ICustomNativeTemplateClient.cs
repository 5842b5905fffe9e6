/*
 * Custom native template ad contract: read assets by key as text or image bytes, list asset names,
 * and report clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
