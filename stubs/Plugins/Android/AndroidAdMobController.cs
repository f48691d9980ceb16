// Stand-in for the Android AdMob plug-in (AndroidAdMobController, GADBannerSize): logs requests, a loaded
// interstitial "shows" by opening at once and closing on the next frame.
using System;
using SA.Common.Pattern;
using UnityEngine;

public enum GADBannerSize { MEDIUM_RECTANGLE, SMART_BANNER }

public class AndroidAdMobController : Singleton<AndroidAdMobController>
{
    public event Action OnInterstitialLoaded = delegate { };
    public event Action OnInterstitialOpened = delegate { };
    public event Action OnInterstitialClosed = delegate { };
    bool loaded;

    public void Init(string bannersUnitId, string interstitialUnitId)
    {
        Debug.Log("AndroidAdMobController.Init(" + bannersUnitId + ", " + interstitialUnitId + ")");
    }

    public void LoadInterstitialAd()
    {
        Debug.Log("AndroidAdMobController.LoadInterstitialAd()");
        this.Later(() => { loaded = true; OnInterstitialLoaded(); });
    }

    public void ShowInterstitialAd()
    {
        Debug.Log("AndroidAdMobController.ShowInterstitialAd()" + (loaded ? "" : ": no ad loaded"));
        if (!loaded) return;
        loaded = false;
        OnInterstitialOpened();
        this.Later(() => OnInterstitialClosed());
    }
}
