// Replacement for NGUI: UITweener and the tweens the scripts use (position, rotation, scale, transform).
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse, Forward }
}

// A tween moves its factor between 0 (from) and 1 (to) by the elapsed time over the duration, forward or
// back. Its clock starts on the step after a (re)start, and the delay counts from there.
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    float sign = 1f;
    bool restarted = true;
    float runsFrom;

    // the factor's change per second: its sign is the direction
    public float amountPerDelta { get { return sign / duration; } }

    public float tweenFactor { get { return factor; } set { factor = Mathf.Clamp01(value); } }

    public AnimationOrTween.Direction direction
    {
        get { return sign < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    protected void Start() { Step(); }

    protected void Update() { Step(); }

    void Step()
    {
        float now = ignoreTimeScale ? RealTime.time : Time.time;
        float elapsed = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        if (restarted)
        {
            restarted = false;
            runsFrom = now + delay;
            elapsed = 0f;
        }
        if (now < runsFrom) return;

        factor += duration > 0f ? amountPerDelta * elapsed : sign;
        if (style == Style.Once)
        {
            if (factor > 1f || factor < 0f)
            {
                factor = Mathf.Clamp01(factor);
                Sample(factor);
                enabled = false;
                EventDelegate.Execute(onFinished);
                return;
            }
        }
        else if (style == Style.Loop)
        {
            if (factor > 1f) factor %= 1f;
        }
        else if (factor > 1f || factor < 0f)
        {
            // ping-pong: bounce off the end it passed and turn round
            factor = factor > 1f ? 2f - factor : -factor;
            sign = -sign;
        }
        Sample(Mathf.Clamp01(factor));
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        sign = forward ? 1f : -1f;
        if (!enabled)
        {
            enabled = true;
            restarted = true;
        }
        if (restarted) Step();
    }

    public void ResetToBeginning()
    {
        restarted = true;
        factor = sign < 0f ? 1f : 0f;
        Sample(factor);
    }

    // turns back if it has left its start, else goes forward
    public void Toggle()
    {
        sign = factor > 0f ? -sign : 1f;
        enabled = true;
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    // puts the object where the factor f (0..1) says
    protected abstract void Sample(float f);

    protected static Vector3 Mix(Vector3 a, Vector3 b, float f) { return a * (1f - f) + b * f; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    protected override void Sample(float f)
    {
        if (worldSpace) transform.position = Mix(from, to, f);
        else transform.localPosition = Mix(from, to, f);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Mix(from, to, f)); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f) { transform.localScale = Mix(from, to, f); }
}

// Without a from, it starts where the object was when first sampled.
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    Vector3? start;

    protected override void Sample(float f)
    {
        if (to == null) return;
        if (start == null) start = transform.position;
        transform.position = Mix(from != null ? from.position : start.Value, to.position, f);
    }
}
