// Stand-in for the Android native rate-us dialog (AndroidRateUsPopUp, AndroidDialogResult): logs the
// dialog; the host or a test answers it through AndroidRateUsPopUp.Last.Answer(result).
using System;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
    public static AndroidRateUsPopUp Last;
    public event Action<AndroidDialogResult> ActionComplete = delegate { };

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        Debug.Log("AndroidRateUsPopUp.Create(" + title + ", " + message + ", " + url + ")");
        return Last = new AndroidRateUsPopUp();
    }

    public void Answer(AndroidDialogResult result)
    {
        Debug.Log("AndroidRateUsPopUp answered " + result);
        if (Last == this) Last = null;
        ActionComplete(result);
    }
}
