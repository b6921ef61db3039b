using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Holds the ads in static fields so they outlive scene loads; AdsController requests a banner only
/// while bannerView is still null.
/// </summary>
public static class Ads {

	public static BannerView bannerView;

	public static InterstitialAd interstitial;

	public static bool bannerRequested = false;

	//Used for testing only. Refencing the PublisherId using Admob server might lead to no AD show 

	public static string testDeviceId = "YOUR_TEST_DEVICE_ID";

	//Ad unit ID for bar

	public static string PublisherId = "YOUR_AD_UNIT_ID";

	//Ad unit ID for interstitial

	public static string InterstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";


	//banner view on the main scene

	public static void RequestBanner() {

		bannerView = new BannerView (PublisherId, AdSize.SmartBanner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder ()
			.AddTestDevice (testDeviceId)
			.Build ();

		bannerView.LoadAd (request);
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;

	}


	private static void HandleAdLoaded(object sender, System.EventArgs e) {
		// Set only after a successful load and cleared again by HideBannerView.
		bannerRequested = true;
		Debug.Log ("Ad Load OK");
	}




	//call this method to request an interstitial ad

	public static void RequestInterstitial() {
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd(InterstitialId);

		AdRequest request = new AdRequest.Builder ()
			.AddTestDevice (testDeviceId)
			.Build ();

		interstitial.LoadAd (request);
	}

	/// <summary>
	/// Needs RequestBanner to have run first, since bannerView stays null until then.
	/// </summary>
	public static void ShowBannerView() {
		bannerView.Show();
	}

	public static void HideBannerView() {
		bannerView.Hide ();
		bannerRequested = false;
	}
				
				



	//handle failed to load, this is called in bannerView.AdFailToLoad event
	private static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) {
		bannerView.Hide ();
		Debug.Log ("Ad Load Failed");

	}



	//show interstitial ad

	public static void ShowInterstitial() {
		// Does nothing if the ad is not ready yet; no new request is made here.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}



	//use this method to free reference
	public static void DestroyAds() {
		// Either ad may never have been requested, so each is checked before Destroy.
		if (bannerView != null) {
			bannerView.Destroy ();
		}

		if (interstitial != null) {
			interstitial.Destroy ();
		}
	}


}
