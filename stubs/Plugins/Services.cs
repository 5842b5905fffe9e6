// Stand-ins for the ad and analytics services (AdMob_Manager, IAS_Manager, GoogleAnalytics). No ad
// network or analytics server is reached: banners only record whether they are shown, an
// interstitial never loads, and IAS calls and analytics each log one line.
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob_Manager : MonoBehaviour
{
	public static AdMob_Manager Instance;

	public bool BannerShown { get; private set; }
	public bool IntIsLoading { get; private set; }
	public bool IntIsReady { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void LoadBanner(AdSize Size, AdPosition Position, bool ShowOnLoad)
	{
		BannerShown = ShowOnLoad;
	}

	public void ShowBanner()
	{
		BannerShown = true;
	}

	public void HideBanner(bool Destroy)
	{
		BannerShown = false;
	}

	public void LoadInterstitial(bool ShowOnLoad)
	{
		IntIsLoading = false;
		IntIsReady = false;
	}

	public void CancelInterstitial()
	{
		IntIsReady = false;
	}
}

public class IAS_Manager : MonoBehaviour
{
	public static IAS_Manager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ResetMainBanners(int Index)
	{
		Debug.Log("IAS: ResetMainBanners(" + Index + ")");
	}

	public void ResetBackscreenBanners()
	{
		Debug.Log("IAS: ResetBackscreenBanners");
	}
}

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics Instance;

	void Awake()
	{
		Instance = this;
	}

	public void LogScreen(string Title)
	{
		Debug.Log("Analytics screen: " + Title);
	}

	public void LogEvent(string Category, string Action, string Label = "", long Value = 0)
	{
		Debug.Log("Analytics event: " + Category + " - " + Action + (Label == "" ? "" : " - " + Label));
	}
}
