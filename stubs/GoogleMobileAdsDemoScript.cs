// Stand-in for the Google Mobile Ads demo script on the main camera: no ad network, it keeps the banner and interstitial state visible.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public bool bannerVisible;
	public int intersticialesMostrados;

	public void RequestBanner () { bannerVisible = true; }
	public void EliminarBanner () { bannerVisible = false; }
	public void RequestInterstitial () { intersticialesMostrados++; }
}
