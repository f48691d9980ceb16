using SA.Common.Pattern;

using UnityEngine;

/// <summary>
/// 
/// 사용법:
/// 씬에 Empty오브젝트에 붙여주고, EmptyObject도 Inspector상에서 안보이게 비활성화 해준다.
/// 
/// ToastManager 인스턴스를 가져와서 함수 호출.
/// </summary>


public class ToastManager : Singleton<ToastManager>
{
    public TweenScale toastTweenScale;
    public UILabel toastMessageLabel;

    public float maintainTime;

    bool isReverseTween;

    public GameObject root;

    public void ToastMessage(string msg)
    {
        // Null or empty messages are ignored, and the current toast stays as it is.
        if (string.IsNullOrEmpty(msg))
            return;

        root.SetActive(true);
        toastTweenScale.ResetToBeginning();
        // Cancels a pending hide from an earlier toast so it cannot cut this message short.
        CancelInvoke("ReverseTween");

        toastMessageLabel.text = msg;
        toastTweenScale.PlayForward();

        MySoundManager.Instance.SoundEffect(SEffectType.Hint);
    }

    /// <summary>
    /// Runs when the tween finishes and hides the whole toast.
    /// </summary>
    public void ToastTweenOnFinish()
    {
        root.SetActive(false);
    }





}//class
