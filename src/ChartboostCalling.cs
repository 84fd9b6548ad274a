/*
 * If the Chartboost SDK is already initialized at Start, caches and shows an interstitial at the
 * default location; otherwise nothing is shown.
 */
using UnityEngine;

public class ChartboostCalling : MonoBehaviour
{

    // Use this for initialization 
    void Start()
    {
        if (ChartboostSDK.Chartboost.isInitialized())
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
    }

}
