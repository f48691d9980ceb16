/*
 * Runs the quit-confirmation dialog. BackKeyManager calls OpenApplicationQuitWindow on Escape when
 * nothing else is registered above it, and the window tweens in and out. TweenFinish, wired to the
 * tween's end, hides the window and quits if the quit button caused the close. isOpenWindow is
 * preset opposite to the target state because TweenFinish flips it.
 */
using UnityEngine;
using SA.Common.Pattern;

public class ApplicationQuitManager : Singleton<ApplicationQuitManager> 
{
	public GameObject applicationQuitWindowRoot;
 	public UITweener applicationQuitWindowTweener;

    private AdsMobManager adsmobManager;
	private BackKeyManager backkeyManager;

	bool isOpenWindow;

	bool isAppQuitOk;

    /// <summary>
    /// Starts as an empty lambda so ApplicationQuit can invoke it with no subscribers.
    /// </summary>
    public static System.Action OnActionApplicationQuit = () => { };

	void Awake()
	{
		backkeyManager = Singleton<BackKeyManager>.Instance;
        adsmobManager = Singleton<AdsMobManager>.Instance;

        // Registered first and never removed, so it stays at the bottom of the back stack as the
        // Escape fallback.
        backkeyManager.AddBackStepMethod (OpenApplicationQuitWindow);

		
	}

	void ApplicationQuit()
	{
        OnActionApplicationQuit();
        Application.Quit ();
    }

	public void OpenApplicationQuitWindow()
	{
		Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Click_1);
		Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Whoosh);

		// TweenFinish flips this to true when the opening tween ends.
		isOpenWindow = false;
		applicationQuitWindowRoot.SetActive (true);
		applicationQuitWindowTweener.PlayForward ();
		
		backkeyManager.AddBackStepMethod (CloseApplicationQuitWindow);
		// Escape is ignored until TweenFinish clears this, so the opening tween can't be
		// interrupted.
		backkeyManager.isBlockBackStep = true;
	}

	public void CloseApplicationQuitWindow()
	{
		Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Click_2);
		Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Whoosh);
		
		isOpenWindow = true;
		applicationQuitWindowTweener.PlayReverse ();
		
		backkeyManager.RemoveBackStepMethod (CloseApplicationQuitWindow);
		
	}
	
	public void ApplicationQuitBtn()
	{
		// Set before closing so the TweenFinish after the reverse tween quits instead of just
		// hiding the window.
		isAppQuitOk = true;
		CloseApplicationQuitWindow ();
		Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Click_1);
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Whoosh);
	}

	public void TweenFinish()
	{
		isOpenWindow = !isOpenWindow;
		
		if (isOpenWindow)
		{
		}
		else 
		{
			StopAllCoroutines();
			
			applicationQuitWindowRoot.SetActive(false);
			
			adsmobManager.HideMiddleBanner(true);

			if(isAppQuitOk == true)
			{
				isAppQuitOk = false;
				
				// Reports whole seconds of real time since startup before quitting.
				Singleton<AndroidGoogleAnalytics>.Instance.SendTiming(MasterGameManager.GameName + "Game Quit Play Time", (long)Time.realtimeSinceStartup);
				ApplicationQuit();
			}
			


		}
		backkeyManager.isBlockBackStep = false;
	}
}
