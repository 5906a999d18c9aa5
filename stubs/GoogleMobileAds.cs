// Stand-in for the Google Mobile Ads SDK, not the SDK: there is no ad network. An ad loads at once, and
// what a player would see prints a line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly AdPosition position;
        bool shown;

        public BannerView(string adUnitId, AdSize size, AdPosition position) => this.position = position;

        public void LoadAd(AdRequest request)
        {
            shown = true;
            Console.WriteLine("ad: banner shows at the " + position.ToString().ToLower());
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
