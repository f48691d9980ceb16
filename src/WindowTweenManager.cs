/*
 * Base class for windows that tween open and closed. OpenWindow and CloseWindow start the tween
 * and add or remove CloseWindow as the Escape action. OnWindowTweenFinish, hooked to the tween's
 * end, completes the step and calls virtual hooks for subclasses. BackKeyManager.isBlockBackStep
 * acts as a shared lock while a tween runs.
 */
using UnityEngine;

public class WindowTweenManager : MonoBehaviour
{
    public GameObject windowRoot;
    public UITweener windowTweener;
    bool isWindowOpen;

    protected virtual void Start()
    {

    }

    protected virtual void OnOpenWindowBtnClicked()
    {
    }

    protected virtual void OnCloseWindowBtnClicked()
    {
    }

    protected virtual void OnOpenTweenFinish()
    {
    }

    protected virtual void OnCloseTweenFinish()
    {
    }

    public void OpenWindow()
    {
		// Ignored while a tween holds the lock, so rapid clicks can't start a second tween.
		if (SA.Common.Pattern.Singleton<BackKeyManager>.Instance.isBlockBackStep==true)
			return;

		SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Whoosh);
		
		windowRoot.SetActive(true);
		// OnWindowTweenFinish flips this to true when the opening tween ends.
		isWindowOpen = false;
		windowTweener.PlayForward();
		SA.Common.Pattern.Singleton<BackKeyManager>.Instance.isBlockBackStep = true;
		SA.Common.Pattern.Singleton<BackKeyManager>.Instance.AddBackStepMethod (CloseWindow);
		OnOpenWindowBtnClicked();
    }

    public void CloseWindow()
    {
		if (SA.Common.Pattern.Singleton<BackKeyManager>.Instance.isBlockBackStep==true)
			return;

		SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Whoosh);
		isWindowOpen=true;
		windowTweener.PlayReverse();
		// Held until OnWindowTweenFinish clears it, which also blocks Escape and other windows
		// meanwhile.
		SA.Common.Pattern.Singleton<BackKeyManager>.Instance.isBlockBackStep = true;
		SA.Common.Pattern.Singleton<BackKeyManager>.Instance.RemoveBackStepMethod (CloseWindow);
		OnCloseWindowBtnClicked();
    }

    public void OnWindowTweenFinish()
    {
		isWindowOpen=!isWindowOpen;
		SA.Common.Pattern.Singleton<BackKeyManager>.Instance.isBlockBackStep = false;
		if(isWindowOpen)
		{
            OnOpenTweenFinish();
        }
		else
		{
            OnCloseTweenFinish();
            // The root is deactivated only after the close hook has run.
            windowRoot.SetActive(false);
        }
    }
}
