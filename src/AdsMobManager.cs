/*
 * Drives AdMob interstitials through the AndroidAdMobController singleton. Start initialises it
 * with the inspector unit ids and preloads an ad, ShowInterstitialAd shows an ad only every few
 * calls, and each opened ad triggers loading the next. The ad paths check
 * GameDataManager.isNoAdsItem, and a no-ads purchase event stops coroutines and hides banners.
 */
using UnityEngine;
using SA.Common.Pattern;

public class AdsMobManager : Singleton<AdsMobManager>
{
    public TextAnchor middleBannerAnchor = TextAnchor.UpperCenter;
    public TextAnchor barBannerAnchor = TextAnchor.UpperCenter;

    public GADBannerSize middleBannerSize = GADBannerSize.MEDIUM_RECTANGLE;
    public GADBannerSize barBannerSize = GADBannerSize.SMART_BANNER;

    public string MY_BANNERS_AD_UNIT_ID;

	public string MY_INTERSTISIALS_AD_UNIT_ID;

    /// <summary>
    /// Number of ShowInterstitialAd calls needed for each ad actually shown.
    /// </summary>
    public int callNumberIntersialAd = 4;
    bool isShowInterstisial = false;

    public int callNumberBarAds;

    private BackKeyManager bkManager;
    private GameDataManager gdManager;
    MasterGameManager mgManager;

    int _curcallNumberIntersialAd = 0;
    int _callNumberBarAds = 0;

    void Awake()
    {
        bkManager = Singleton<BackKeyManager>.Instance;
        gdManager = Singleton<GameDataManager>.Instance;
        mgManager = Singleton<MasterGameManager>.Instance;
        // Awake only caches singletons and subscribes to the static pause event; Start holds the
        // work that talks to the ad controller.
        MyPauseController.OnPauseBtnAction += OnChagePauseMenu;
    }

    void Start ()
    {
        Singleton<AndroidAdMobController>.Instance.Init(MY_BANNERS_AD_UNIT_ID, MY_INTERSTISIALS_AD_UNIT_ID);

        Singleton<AndroidAdMobController>.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
        Singleton<AndroidAdMobController>.Instance.OnInterstitialOpened += OnInterstisialsOpen;
        Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += OnInterstisialsClose;

        // isNoAdsItem is also true when GameDataManager.isTest is set, so test runs skip this
        // preload.
        if (gdManager.isNoAdsItem == false)
            Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();

        GameDataManager.ChangeNoAdsItem += OnPurchaseNoAds;
	}

    void OnPurchaseNoAds(bool b)
    {
        if(b)
        {
            StopAllCoroutines();
            // Passing false keeps HideMiddleBanner from re-showing the bar banner.
            HideMiddleBanner(false);
            HideBarBanner();
        }
    }

	void OnChagePauseMenu(PauseMenuAction pAction)
	{
		switch(pAction)
		{ 
		case PauseMenuAction.Pause:
			break;
		case PauseMenuAction.Resum:
			break;
		case PauseMenuAction.GoToMenu:
			break;
		case PauseMenuAction.Restart:
			break;
		}
	}

	void OnInterstisialsLoaded()
	{
	}

	void OnInterstisialsOpen()
	{
        // The next interstitial is requested as soon as one opens, so one is ready for the
        // following show.
        Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
	}

	void OnInterstisialsClose()
	{
	}

	public void ShowInterstitialAd()
	{
        if (gdManager.isNoAdsItem == true)
            return;

        // With callNumberIntersialAd at 4, calls one to three only count, and the fourth shows an
        // ad and resets the counter to 0. A value of 1 or less shows an ad on every call. No-ads
        // players never advance the counter.
        _curcallNumberIntersialAd++;
        if(_curcallNumberIntersialAd >= callNumberIntersialAd)
        {
            _curcallNumberIntersialAd = 0;
            Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
        }
	}

    public void HideMiddleBanner(bool isShowBarBanner)
    {
        if (isShowBarBanner)
            ShowBarBanner();
    }

    public void HideBarBanner()
    {
    }

    public bool ShowBarBanner()
    {
        if (gdManager.isNoAdsItem == true)
            return false;
        return false;
    }

    public void TestShowBarBanner()
    {
        ShowBarBanner();
    }

    public void TestHideBarBanner()
    {
    }
}
