/*
 * Pauses gameplay for three independent reasons (menu, help and tip) and reports each change
 * through a static event. The game counts as paused while any reason flag is set, and UnPause
 * restores time scale, pause buttons and music only once all three are clear. While the menu is
 * open, the back-key manager runs ResuemBtn, which either starts a resume counter animation or
 * calls MenuUnPause directly.
 */
using SA.Common.Pattern;
using System;
using UnityEngine;

public class MyPauseController : Singleton<MyPauseController>
{
    /// <summary>
    /// Starts as an empty lambda so callers can invoke it without a null check.
    /// </summary>
    public static Action<PauseMenuAction> OnPauseBtnAction = (PauseMenuAction a) => { };

    public GameObject[] pauseBtn;
    public GameObject pauseMenuRoot;

    public MyUISpriteAnimation resumCounterAnimation;
    public bool useResumeCount = true;

    [HideInInspector]
    public bool isMenuPaused, isUseTimeScale = true;
    bool isHelpPaused, isTipPaused;
    public bool isPaused
    {
        get
        {
            return isMenuPaused || isHelpPaused || isTipPaused;
        }
    }

    bool canUnPause
    {
        get
        {
            return !isMenuPaused && !isHelpPaused && !isTipPaused;
        }
    }

    MySoundManager mmManager;
    BackKeyManager bkManager;
    public bool isblocked { get; private set; }

    void Awake()
    {
        mmManager = MySoundManager.Instance;
        bkManager = BackKeyManager.Instance;
    }

    void ActivePauseBtn(bool isActive)
    {
        for (int i = 0; i < pauseBtn.Length; i++)
            pauseBtn[i].SetActive(isActive);
    }

    /// <summary>
    /// Sets no reason flag; each caller sets its own after calling this.
    /// </summary>
    void Pause()
    {
        OnPauseBtnAction(PauseMenuAction.Pause);

        ActivePauseBtn(false);

        if (isUseTimeScale)
            Time.timeScale = 0;
    }

    /// <summary>
    /// Does nothing while any flag remains, e.g. clearing help while the menu is still open leaves
    /// time stopped.
    /// </summary>
    void UnPause()
    {

        if (canUnPause)
        {
            Time.timeScale = 1;

            ActivePauseBtn(true);
            resumCounterAnimation.gameObject.SetActive(false);
            mmManager.ContinueCurPlayListController();
            
            pauseMenuRoot.SetActive(false);
        }
    }

    public void TotalUnPause()
    {
        isMenuPaused = false;
        isHelpPaused = false;
        isTipPaused = false;
        UnPause();
        OnPauseBtnAction(PauseMenuAction.Resum);
    }


    public void MenuPause()
    {
        // Ignored while blocked by SetPauseBlock(true) or when the menu is already open.
        if (isblocked)
            return;

        if (isMenuPaused)
            return;

        bkManager.AddBackStepMethod(ResuemBtn);

        pauseMenuRoot.SetActive(true);
        Pause();

        isMenuPaused = true;

        mmManager.SoundEffect(SEffectType.Click_1);
        mmManager.StopCurPlayListController();
        mmManager.StopMixer();
    }
    public void SetPauseBlock(bool isblock)
    {
        ActivePauseBtn(!isblock);
        isblocked = isblock;
    }

    public void ResuemBtn()
    {
        mmManager.SoundEffect(SEffectType.Click_1);

        bkManager.RemoveBackStepMethod(ResuemBtn);
        // Stays blocked until MenuUnPause clears it, so the back key has no effect during the
        // resume countdown.
        bkManager.isBlockBackStep = true;

        if (useResumeCount)
        {

            resumCounterAnimation.gameObject.SetActive(true);
            resumCounterAnimation.Reset();
        }
        else
        {
            MenuUnPause();

        }

        // The menu hides at once in both branches; only the unpause itself may come later.
        pauseMenuRoot.SetActive(false);
    }
    public void RestartGameBtn()
    {
        isMenuPaused = false;
        isHelpPaused = false;
        isTipPaused = false;
        UnPause();

        bkManager.RemoveBackStepMethod(ResuemBtn);
        // After a restart, the back key opens the pause menu again.
        bkManager.AddBackStepMethod(MenuPause);

        OnPauseBtnAction(PauseMenuAction.Restart);
    }

    public void MenuUnPause()
    {
        isMenuPaused = false;

        bkManager.isBlockBackStep = false;
        UnPause();

        resumCounterAnimation.gameObject.SetActive(false);

        bkManager.AddBackStepMethod(MenuPause);

        // Music and the resume event wait until a help or tip pause is cleared as well.
        if (canUnPause)
        {
            mmManager.ContinueCurPlayListController();
            OnPauseBtnAction(PauseMenuAction.Resum);
        }
    }

    public void GoToMenu()
    {
        isMenuPaused = false;
        isHelpPaused = false;
        isTipPaused = false;
        mmManager.SoundEffect(SEffectType.Click_1);

        UnPause();

        bkManager.RemoveBackStepMethod(ResuemBtn);

        OnPauseBtnAction(PauseMenuAction.GoToMenu);
    }

    /// <summary>
    /// Unlike MenuPause, help and tip pauses touch neither the back key nor the music.
    /// </summary>
    public void HelpPause()
    {
        Pause();
        isHelpPaused = true;
    }
    public void HelpUnPause()
    {
        isHelpPaused = false;
        UnPause();

        // Fires Resum even when the menu or tip flag still holds the game paused.
        OnPauseBtnAction(PauseMenuAction.Resum);
    }

    public void TipPause()
    {
        Pause();

        isTipPaused = true;
    }
    public void TipUnPause()
    {
        isTipPaused = false;

        UnPause();

        OnPauseBtnAction(PauseMenuAction.Resum);
    }
}
