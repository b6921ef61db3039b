/*
 * Forwards scene events to the static Ads class: Awake requests the shared banner once and an
 * interstitial unless one is loaded; Start shows or hides the banner per showBannerView.
 */
using UnityEngine;
using AssemblyCSharp;

public class AdsController : MonoBehaviour {

	public bool showBannerView = false;
	public bool showInterstitial = false;
	// Use this for initialization
	void Awake () {

		if (Ads.bannerView == null) {			
			Ads.RequestBanner ();
		}


		if (Ads.interstitial == null || !Ads.interstitial.IsLoaded ()) {
			Ads.RequestInterstitial();
		}
	}



	void Start() {
		if (showBannerView) {
			Ads.ShowBannerView();
		} else {
			Ads.HideBannerView ();
		}

	}
		


	public void ShowBannerView() {
		Ads.ShowBannerView();
	}



	public void HideBannerView() {
		Ads.HideBannerView ();
	}



	public void ShowInterstitial() {
		Ads.ShowInterstitial();
	}



	public void  ShowInterstitial(float delayTime) {
		Invoke ("ShowInterstitial", delayTime);
	}



	/// <summary>
	/// Counts calls in Global.game_over_time; once the count reaches 2 it resets to 0, shows the
	/// interstitial and returns true.
	/// </summary>
	public bool ShowInterstitial2() {
		Global.game_over_time++;

		if (Global.game_over_time >= 2) {
			Global.game_over_time = 0;
			ShowInterstitial ();
			return true;
		}
		return false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
