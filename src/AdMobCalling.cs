using UnityEngine;
using GoogleMobileAds.Api;
/// <summary>
/// Ad host that shows a banner at start, preloads one interstitial, and shows it when
/// showinterstitial is raised.
/// </summary>
public class AdmobCalling : MonoBehaviour {
    public string AndroidBanner;
    public string AndroidInterstital;
    public string IOSBanner;
    public string IOSInterstitial;
    
    private BannerView bannerView;
    private InterstitialAd interstitial;
    public static bool showinterstitial;


    private void Start()
    {
        // Kept across scene loads so the static flag raised from any scene is still picked up.
        DontDestroyOnLoad(this.gameObject);
        this.RequestBanner();
        this.RequestInterstitial();
    }
    private void Update()
    {
        if (showinterstitial)
        {
            // The flag stays raised until an ad has loaded, so a request made too early is shown
            // later instead of dropped.
            if (this.interstitial.IsLoaded())
            {
                this.interstitial.Show();
                // A shown interstitial is replaced by a fresh request straight away.
                this.RequestInterstitial();
                showinterstitial = false;
            }
        }
      
    }
    private void RequestBanner()
    {
        // The Android unit ID is used on every platform.
        string adUnitId = AndroidBanner;

        // Create a 320x50 banner at the top of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        this.bannerView.LoadAd(request);
        this.bannerView.Show();
    }
    private void RequestInterstitial()
    {
        string adUnitId = AndroidInterstital;

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }
}
