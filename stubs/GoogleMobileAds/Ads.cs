// Stand-in for the ad plug-in's classes that src/ uses and does not hold: there is no ad service
// here, so loading an ad only marks it loaded, and showing, hiding or destroying one prints a line.
using System;
using System.Collections.Generic;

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

    // An ad unit serves one format: the first format loaded from it, so a request of another
    // format from the same unit fails.
    static class AdUnits
    {
        static readonly Dictionary<string, Type> formats = new Dictionary<string, Type>();

        public static bool Serves(string adUnitId, Type format)
        {
            return formats.TryAdd(adUnitId, format) || formats[adUnitId] == format;
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        // No load event is raised.
        public void LoadAd(AdRequest request) { AdUnits.Serves(adUnitId, typeof(BannerView)); }

        public void Show() { Console.WriteLine("ad: banner shown"); }

        public void Hide() { Console.WriteLine("ad: banner hidden"); }

        public void Destroy() { Console.WriteLine("ad: banner destroyed"); }
    }

    public class InterstitialAd
    {
        bool loaded;
        readonly string adUnitId;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = AdUnits.Serves(adUnitId, typeof(InterstitialAd)); }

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
