using System;
using UnityEngine;

/// <summary>
/// Plays a group of tweeners together. OnTweenFinish is raised once, when every tweener of the
/// group has finished, with the direction that was played.
/// </summary>
public class MultiTweenPlay : MonoBehaviour
{
    public event Action<bool> OnTweenFinish = (bool isForward) => { };

    public UITweener[] tweeners;

    bool isForward;
    int finishedNum;

    void Awake()
    {
        for (int i = 0; i < tweeners.Length; i++)
        {
            EventDelegate.Add(tweeners[i].onFinished, OnTweenerFinish);
        }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    void Play(bool forward)
    {
        isForward = forward;
        finishedNum = 0;

        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].Play(forward);
        }
    }

    void OnTweenerFinish()
    {
        finishedNum++;

        if (finishedNum == tweeners.Length)
            OnTweenFinish(isForward);
    }
}
