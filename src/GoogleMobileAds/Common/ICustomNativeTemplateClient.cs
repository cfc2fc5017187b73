/*
 * Reads a custom native template's id, asset names, and text or image bytes by key, and reports
 * clicks and impressions.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
  internal interface ICustomNativeTemplateClient {
    string GetTemplateId();

    byte[] GetImageByteArray(string key);

    List<string> GetAvailableAssetNames();

    string GetText(string key);

    void PerformClick(string assetName);

    void RecordImpression();
  }
}
