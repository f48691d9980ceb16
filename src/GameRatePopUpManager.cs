/*
 * Counts calls to CheckNActive in persistent storage and shows an Android rate-us dialog once the
 * count reaches activeCount. Whether the dialog has been answered is kept in a second saved flag.
 * That flag is written only when the player picks something other than remind-later.
 */
using UnityEngine;
using SA.Common.Pattern;

public class GameRatePopUpManager : Singleton<GameRatePopUpManager>
{
    SaveConfig sConfig;

    public string rateUrl;

    public string ratePopupSaveTag;

    public string sTagRateCheckCount;

    bool isRatePop;

    public int activeCount;

    int _checkCount;

    int checkCount
    {
        set
        {
            _checkCount = value;
            // Each change is saved at once, so the count survives restarts.
            ES2.Save(_checkCount, sTagRateCheckCount);
        }
        get
        {
            return _checkCount;
        }
    }


    void Awake ()
    {
        sConfig = Singleton<SaveConfig>.Instance;
	}

    void Start ()
    {
        ratePopupSaveTag = sConfig.MakeTagDefaultFileName_DefaultPass(ratePopupSaveTag);
        sTagRateCheckCount = sConfig.MakeTagDefaultFileName_DefaultPass(sTagRateCheckCount);

        if (ES2.Exists (ratePopupSaveTag)) {
			isRatePop = ES2.Load<bool>(ratePopupSaveTag);
		} else {
			// Only creates the stored flag; isRatePop keeps its default of false.
			ES2.Save<bool> (false, ratePopupSaveTag);
		}

        if (ES2.Exists(sTagRateCheckCount))
        {
            // Loaded into the field directly, bypassing the setter's save.
            _checkCount = ES2.Load<int>(sTagRateCheckCount);
        }
        else
        {
            checkCount = 0;
        }
    }

    public void CheckNActive()
    {
        checkCount++;

        // With activeCount 3, the third call shows the dialog. isRatePop then blocks it for the
        // rest of the session.
        if(isRatePop == false && checkCount >= activeCount)
        {
            AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create(Localization.Get("pleaseRate"), 
                Localization.Get("ratePopupMsg"), rateUrl);
            popup.ActionComplete += OnRatePopUpClose;

            isRatePop = true;
        }
    }


    void OnRatePopUpClose(AndroidDialogResult ar)
	{
		if(ar != AndroidDialogResult.REMIND)
		{
			// After a REMIND answer nothing is saved. In the next session the first call shows the
			// dialog again, because the stored count is already past activeCount.
			ES2.Save<bool> (isRatePop = true, ratePopupSaveTag);
		}
	}

}
