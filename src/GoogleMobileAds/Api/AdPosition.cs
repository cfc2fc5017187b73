/*
 * Named screen anchors a caller can pick for placing an ad view.
 */
namespace GoogleMobileAds.Api {
  public enum AdPosition {
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Center,
  };
}
