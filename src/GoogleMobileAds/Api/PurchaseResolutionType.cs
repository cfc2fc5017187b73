/*
 * Outcomes for a purchase; Failure is first, so it is the default value.
 */
namespace GoogleMobileAds.Api {
  public enum PurchaseResolutionType {
    Failure,
    Success,
    Cancelled,
    InvalidProduct,
  }
}
