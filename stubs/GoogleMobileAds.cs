// Stand-in for the Google Mobile Ads SDK: no ad network; ads load at once and print what shows.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new();
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        bool shown;
        /// <summary>
        /// The ad unit ID, size and position are ignored here; the real SDK uses them to request
        /// and place the banner.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            shown = true;
            Console.WriteLine("ad: banner shows at the bottom");
        }

        public void Destroy()
        {
            if (shown) Console.WriteLine("ad: banner removed");
            shown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() => Console.WriteLine("ad: interstitial shows");
        public void Destroy() => loaded = false;
    }
}
