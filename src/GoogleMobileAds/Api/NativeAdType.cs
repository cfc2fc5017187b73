/*
 * Native ad kinds; CustomTemplate, the only member, is also the default value.
 */
namespace GoogleMobileAds.Api {
  public enum NativeAdType {
    CustomTemplate,
  }
}
