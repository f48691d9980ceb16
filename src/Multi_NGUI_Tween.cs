/*
 * Plays a list of NGUI tweeners one at a time as an item driven by a multi-controller. Awake makes
 * each tweener play once, disables it and routes its finish event to OnTweenFinish, then starts
 * the first one. When a tween ends, the controller is told and the next index is picked in order
 * or at random. The Play variants start that tween at once, while the Stop variants wait for the
 * next GroupAction. The isTweening flag is shared by these paths to block overlapping starts.
 */
using System;
using UnityEngine;
using AdvancedInspector;
using SA.Common.Pattern;

[AdvancedInspector]
public class Multi_NGUI_Tween : AMultiControllerItem
{
    public enum TweenFinishAction { NextPlay, NextStop, RandomPlay, RandomStop }

    [Inspect]
    public TweenFinishAction sequencetype;

    [Inspect]
    public MyTweenTimeVisualizer tVisual;

    [Inspect]
    public UITweener[] uiTweeners;

    UITweener curTweener;
    int curTweenIndex;

    [Inspect]
    public bool isHoldOnTween = true;
    /// <summary>
    /// True from a tween's start until its finish callback; while isHoldOnTween is set,
    /// PlayCurTween ignores requests as long as this is true.
    /// </summary>
    bool isTweening;
    
    void Awake()
    {
        base.Awake();
        for (int i = 0; i < uiTweeners.Length; i++)
        {
            uiTweeners[i].style = UITweener.Style.Once;
            uiTweeners[i].enabled = false;
            uiTweeners[i].AddOnFinished(OnTweenFinish);
        }
        Inital();
    }

    /// <summary>
    /// Resets any current tweener, then restarts from index 0 and marks the item as tweening; with
    /// an empty list it does nothing. IReset also uses it.
    /// </summary>
    void Inital()
    {
        if(uiTweeners.Length > 0)
        {
            if(curTweener)
            {
                curTweener.ResetToBeginning();
                curTweener.enabled = false;
            }

            curTweenIndex = 0;
            curTweener = uiTweeners[curTweenIndex];
            curTweener.enabled = true;         
            curTweener.ResetToBeginning();
            curTweener.PlayForward();
            isTweening = true;

            if (tVisual)
            {
                tVisual.SetTargetTween(curTweener);
            }
        }
    }

    void PlayCurTween()
    {
        if(isHoldOnTween && isTweening)
        {
            return;
        }
        isTweening = true;
        curTweener = uiTweeners[curTweenIndex];
        curTweener.ResetToBeginning();
        curTweener.PlayForward();
        if (tVisual)
        {
            tVisual.SetTargetTween(curTweener);
        }
        NoticeTween();
    }

    void OnTweenFinish()
    {
        isTweening = false;
        if (multiController)
        {
            multiController.OnActionFinish();
        }

        switch (sequencetype)
        {
            case TweenFinishAction.NextStop:
                // Advances and wraps: with three tweeners, index 2 goes back to 0.
                if (uiTweeners.Length - 1 > curTweenIndex)
                    curTweenIndex += 1;
                else
                    curTweenIndex = 0;
                break;
            case TweenFinishAction.NextPlay:
                if (uiTweeners.Length - 1 > curTweenIndex)
                    curTweenIndex += 1;
                else
                    curTweenIndex = 0; 
                PlayCurTween();
                break;
            case TweenFinishAction.RandomStop:
                // Range with int arguments excludes the maximum, so the result is a valid index;
                // the same tween may repeat.
                curTweenIndex = UnityEngine.Random.Range(0, uiTweeners.Length);
                break;
            case TweenFinishAction.RandomPlay:
                curTweenIndex = UnityEngine.Random.Range(0, uiTweeners.Length);
                PlayCurTween();
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Play sequences chain themselves from OnTweenFinish, so group actions only trigger Stop
    /// sequences.
    /// </summary>
    protected override void GroupAction()
    {
        if (sequencetype == TweenFinishAction.NextPlay || sequencetype == TweenFinishAction.RandomPlay)
        {
            return;
        }
        PlayCurTween();
        GroupActionSoundEffect();
        NoticeTween();
    }    
    public override void IReady()
    {
    }

    public override void IStart()
    {
    }

    public override void IPause()
    {
    }

    public override void IResume()
    {
    }

    public override void IReset()
    {
        Inital();
    }

    public override void IGameOver()
    {
    }

    public override void IResultWindow()
    {
    }

    public override void IGoToMenu()
    {
    }

    public override void INextMapPlay()
    {
    }
}
