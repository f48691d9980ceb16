/*
 * Shows and hides a loading overlay by playing every tween forward to show it or backward to hide
 * it. isOpenloadingScreen reaches its new state only when LoadingScreenTweenFinish toggles it
 * after the tweens finish. StartLoadingScreen fades in and later fades back out by itself. The
 * back key is blocked while the overlay is up, and OnScreenTweenFinish reports each new open
 * state.
 */
using System.Collections;
using UnityEngine;

using SA.Common.Pattern;

public class MyLoadingScreen : Singleton<MyLoadingScreen>
{
    public static System.Action<bool> OnScreenTweenFinish;

    private bool isOpenloadingScreen = false;

    public UITweener[] loadinsScreentweens;

    private float delayTime = 0f;
    private bool isAutoFadeOut = false;

    private BackKeyManager bkManager;

    void Start()
    {
        bkManager = BackKeyManager.Instance;
    }

    private void StartScreenTween(bool isForward)
    {
        // The flag is preset to the opposite of the target so the later toggle lands on it. For
        // example, FadeIn sets false and the finish call flips it to true.
        isOpenloadingScreen = !isForward;

        loadinsScreentweens[0].gameObject.SetActive(true);

        for (int i = 0; i < loadinsScreentweens.Length; i++)
        {
            loadinsScreentweens[i].Play(isForward);
        }

        isAutoFadeOut = false;

        delayTime = 0f;
    }

    /// <summary>
    /// 自動でシーンが閉じます
    /// Loadingが出て、シーンが切り替わる直前にFadeOutはしない
    /// </summary>
    /// <param name="delayTime">ロード画面表示時間</param>
    public void StartLoadingScreen(float delayTime = 0f)
    {
        // Ignored while the screen is fully open.
        if (isOpenloadingScreen)
        {
            return;
        }

        isAutoFadeOut = true;

        isOpenloadingScreen = false;

        loadinsScreentweens[0].gameObject.SetActive(true);

        for (int i = 0; i < loadinsScreentweens.Length; i++)
        {
            loadinsScreentweens[i].Play(true);
        }

        this.delayTime = delayTime;

        bkManager.isBlockBackStep = true;
    }

    public void FadeIn()
    {
        StartScreenTween(true);

        bkManager.isBlockBackStep = true;
    }

    public void FadeOut()
    {
        StartScreenTween(false);
    }

#region Action
    public void LoadingScreenTweenFinish()
    {
        isOpenloadingScreen = !isOpenloadingScreen;

        if (isAutoFadeOut)
        {
            // After an automatic fade-in completes, the flag is true. With zero delay the fade-out
            // starts at once; otherwise CheckDelayTime waits delayTime seconds first.
            if (isOpenloadingScreen && delayTime == 0f)
            {
                loadinsScreentweens[0].gameObject.SetActive(true);

                for (int i = 0; i < loadinsScreentweens.Length; i++)
                {
                    loadinsScreentweens[i].Play(false);
                }
            }
            else
            {
                StartCoroutine("CheckDelayTime");
            }

            isAutoFadeOut = false;
        }

        // Only once closed is the first tween's object switched off and the back key released.
        if (isOpenloadingScreen == false)
        {
            loadinsScreentweens[0].gameObject.SetActive(false);
            bkManager.isBlockBackStep = false;
        }

        OnScreenTweenFinish(isOpenloadingScreen);
    }
#endregion

    IEnumerator CheckDelayTime()
    {
        yield return new WaitForSeconds(delayTime);

        for (int i = 0; i < loadinsScreentweens.Length; i++)
        {
            loadinsScreentweens[i].Play(false);
        }

        delayTime = 0f;
    }
}
