// Stand-in for the Google Mobile Ads and Chartboost SDKs (ad services: a plain stand-in, no
// network). Loading marks an ad loaded, Show marks it shown; each ad made is kept for the host.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public static readonly List<BannerView> made = new List<BannerView>();
        public string adUnitId;
        public AdPosition position;
        public bool loaded, shown;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.position = position; made.Add(this); }
        public void LoadAd(AdRequest request) => loaded = true;
        public void Show() => shown = true;
    }

    public class InterstitialAd
    {
        public static readonly List<InterstitialAd> made = new List<InterstitialAd>();
        public string adUnitId;
        public bool loaded, shown;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; made.Add(this); }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() => shown = true;
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static bool initialized;
        public static readonly List<CBLocation> cached = new List<CBLocation>(), shown = new List<CBLocation>();
        /// <summary>For the host: starts the SDK, as the app's Chartboost object would.</summary>
        public static void Create() => initialized = true;
        public static bool isInitialized() => initialized;
        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
        public static void showInterstitial(CBLocation location) => shown.Add(location);
    }
}
