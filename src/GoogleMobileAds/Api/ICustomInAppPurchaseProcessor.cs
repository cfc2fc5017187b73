/*
 * Callback contract that receives a custom in-app purchase object for handling.
 */
namespace GoogleMobileAds.Api {
  public interface ICustomInAppPurchaseProcessor  {
    void ProcessInAppPurchase(ICustomInAppPurchase purchase);
  }
}
