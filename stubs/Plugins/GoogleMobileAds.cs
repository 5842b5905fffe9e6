// Stand-in for the GoogleMobileAds plug-in's API types that src/GoogleMobileAds names: just enough
// for those interfaces and the banner calls to compile. No ad network is reached.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs { }
}
