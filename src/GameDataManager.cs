/*
 * Holds coins, stars, high score and the no-ads flag in a GameData object and persists them
 * through ES2 under tags built by SaveConfig. Each property setter writes the value, saves it and
 * raises a static event. Load, called from Awake, reads saved values straight into cdata without
 * events. For missing tags it assigns through the setters, so the inspector defaults get saved.
 * highScore is neither saved nor loaded here.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;
using LitJson;

[Serializable]
public class GameData
{
    public int coin;
    public int star;
    public int highScore;

    public bool isNoAdsItem;
}

public class GameDataManager : Singleton<GameDataManager>
{
    public bool isTest;

    /// <summary>
    /// The coin and star events start as empty lambdas; ChangeNoAdsItem has no initialiser and
    /// stays null until subscribed.
    /// </summary>
    public static System.Action<int> OnChangeCoin = (int a) => { };
    public static System.Action<bool> ChangeNoAdsItem;

    public static System.Action<int> OnChangeStar = (int a) => { };

    public GameObject buyNoAdsItemBtn;
    public GameObject moreGameBtn;

    public GameData cdata;

    public string saveTagCoin;
	public string saveTagStar;
    public string saveTagNoAdsItem;

    readonly string googleCloudDataKey = "GameDataManager";

    SaveConfig saveConfig;

    public int coin
    {
        set
        {
            cdata.coin = value;
            ES2.Save(cdata.coin, saveTagCoin);
            if (OnChangeCoin != null)
                OnChangeCoin(value);
        }
        get
        {
            return cdata.coin;
        }
    }

	public int star
	{
		set
		{
			cdata.star = value;
			ES2.Save(cdata.star, saveTagStar);
			if (OnChangeStar != null)
				OnChangeStar(value);
		}
		get
		{
			return cdata.star;
		}
	}
    
    public bool isNoAdsItem
    {
        set
        {
            cdata.isNoAdsItem = value;
            if (ChangeNoAdsItem != null)
                ChangeNoAdsItem(value);

            if (buyNoAdsItemBtn)
                buyNoAdsItemBtn.SetActive(!cdata.isNoAdsItem);
            if (moreGameBtn)
                moreGameBtn.SetActive(!cdata.isNoAdsItem);

            ES2.Save(cdata.isNoAdsItem, saveTagNoAdsItem);
        }
        get
        {
            // isTest makes the game act as if the item were bought, without changing the saved
            // value.
            return cdata.isNoAdsItem || isTest;
        }
    }

    void Awake()
    {
        Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();

        saveConfig = Singleton<SaveConfig>.Instance;

        // The tags are rewritten in place, so the inspector fields must hold the raw names before
        // Awake runs.
        saveTagCoin = saveConfig.MakeTag_DefaultPass("ppp", saveTagCoin);
		saveTagStar = saveConfig.MakeTagDefaultFileName_DefaultPass(saveTagStar);
        saveTagNoAdsItem = saveConfig.MakeTagDefaultFileName_DefaultPass(saveTagNoAdsItem);

        // Runs in Awake, so values are ready before other components' Start. Handlers added in
        // Start, like AdsMobManager's, miss the events fired here.
        Load();
    }

    void Start()
    {

    }

    void Load()
    {
        if (ES2.Exists(saveTagCoin))
        {
            cdata.coin = ES2.Load<int>(saveTagCoin);
        }
        else
        {
            // With no saved value, writing the current value through the setter saves the
            // inspector default and raises OnChangeCoin.
            coin = cdata.coin;
        }

		if (ES2.Exists(saveTagStar))
		{
			cdata.star = ES2.Load<int>(saveTagStar);
		}
		else
		{
			star = cdata.star;
		}

		if (ES2.Exists(saveTagNoAdsItem))
        {
            // Loaded directly, so ChangeNoAdsItem is not raised and the buttons are updated by
            // hand.
            cdata.isNoAdsItem = ES2.Load<bool>(saveTagNoAdsItem);
            if(buyNoAdsItemBtn)
                buyNoAdsItemBtn.SetActive(!cdata.isNoAdsItem);
            if (moreGameBtn)
                moreGameBtn.SetActive(!cdata.isNoAdsItem);
        }
        else
        {
            isNoAdsItem = false;
        }
    }

    public void TestAddCoin()
    {
        // Goes through the setter, so the new total is saved and announced.
        coin += 100000;
    }

    public void ResetData()
    {
        coin = 0;
    }
}
