/*
 * A purchase that exposes its product id and accepts a recorded resolution outcome.
 */
namespace GoogleMobileAds.Api {
  public interface ICustomInAppPurchase  {
    string ProductId{get;}

    void RecordResolution(PurchaseResolutionType resolution);
  }
}
