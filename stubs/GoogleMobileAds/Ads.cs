// Stand-in for the ad plug-in's classes that src/ uses and does not hold: there is no ad service
// here, so loading an ad only marks it loaded, and showing, hiding or destroying one prints a line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }

            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }

        public void Show() { Console.WriteLine("ad: banner shown"); }

        public void Hide() { Console.WriteLine("ad: banner hidden"); }

        public void Destroy() { Console.WriteLine("ad: banner destroyed"); }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        // An interstitial is shown once; a new one has to be loaded after it.
        public void Show()
        {
            loaded = false;
            Console.WriteLine("ad: interstitial shown");
        }

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("ad: interstitial destroyed");
        }
    }
}
