// Stand-in for the Google Mobile Ads plug-in types that src/GoogleMobileAds names; they carry no members because none is used.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest { }
	public class AdSize { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }
}
