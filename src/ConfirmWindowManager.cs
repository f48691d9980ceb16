/*
 * Shows a yes/no dialog with a message and reports the choice to one callback. isOpened is changed
 * only by OnTweenFinish, hooked to the scale tween's end, and by CloseConfirmWindow.
 * CloseConfirmWindow presets it so the flip leaves it false.
 */
using UnityEngine;
using SA.Common.Pattern;

public class ConfirmWindowManager : Singleton<ConfirmWindowManager>
{
    public delegate void ConfirmDelegate(bool b);
    event ConfirmDelegate eConfirmDelegate;

    public TweenScale tweenScale;

    public UILabel contentLabel;

    public GameObject root;

    bool isOpened;

    void SetActive(bool b)
    {
        root.SetActive(b);
    }

    public void ActivateWindow(ConfirmDelegate cd, string text)
    {
        if (isOpened == true)
            return;
        // Replaces any earlier callback rather than adding to it.
        eConfirmDelegate = cd.Invoke;
        SetActive(true);
        tweenScale.PlayForward();

        contentLabel.text = text;
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Hint);
        Singleton<BackKeyManager>.Instance.AddBackStepMethod(CloseConfirmWindow);
    }
    
    public void YesBtnClicek()
    {
        // Clicks before the opening tween finishes are ignored, because isOpened becomes true only
        // then.
        if (isOpened == false)
            return;
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        CloseConfirmWindow();
        // The callback runs after the close tween has started, while the root is still active.
        eConfirmDelegate(true);
    }
    public void NoBtnClicked()
    {
        if (isOpened == false)
            return;
		Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Click_2);
        CloseConfirmWindow();
        eConfirmDelegate(false);
    }

	public void CloseConfirmWindow()
    {
		Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Whoosh);
        // Closing by Escape goes through this method alone, so the callback is not called.
        Singleton<BackKeyManager>.Instance.RemoveBackStepMethod(CloseConfirmWindow);
        // Preset to true so OnTweenFinish flips it to false and deactivates the root.
        isOpened = true;
        tweenScale.PlayReverse();
    }

    public void OnTweenFinish()
    {
        isOpened = !isOpened;
        if (isOpened == false)
            SetActive(false);
    }
}
