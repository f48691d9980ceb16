using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the sprite names of frames one after another on this object's UISprite, then runs
/// onFinished once the last frame has had its time. It runs on real time, so it also counts
/// while the pause menu holds Time.timeScale at 0.
/// </summary>
public class MyUISpriteAnimation : MonoBehaviour
{
    public string[] frames;
    public float framesPerSecond = 1f;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float startTime;
    int curFrame;
    bool isFinished = true;

    /// <summary>
    /// Restarts from the first frame.
    /// </summary>
    public void Reset()
    {
        startTime = Time.realtimeSinceStartup;
        curFrame = 0;
        isFinished = false;
        GetComponent<UISprite>().spriteName = frames[0];
    }

    void Update()
    {
        if (isFinished)
            return;

        int frame = (int)((Time.realtimeSinceStartup - startTime) * framesPerSecond);

        if (frame >= frames.Length)
        {
            // Set before the callbacks, which may call Reset again.
            isFinished = true;
            EventDelegate.Execute(onFinished);
        }
        else if (frame != curFrame)
        {
            curFrame = frame;
            GetComponent<UISprite>().spriteName = frames[curFrame];
        }
    }
}
