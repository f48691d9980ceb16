/*
 * Shows a tween's timing on a filled sprite. In TweenTime mode the fill follows the absolute tween
 * factor of the target tweener. In DelayTime mode SetTargetTween fills the sprite completely, and
 * Update drains it over the tweener's delay, using unscaled time when the tweener ignores time
 * scale, until it reaches zero.
 */
using UnityEngine;

public class MyTweenTimeVisualizer : MonoBehaviour {
    public enum VisualType {
        TweenTime,
        DelayTime        
    };

    public UITweener targetTweener;
    public UISprite timerSprite;
    private float curTweenFactor;
    public VisualType vType;

    private float iDelayTime;
    private bool ignoreTimeScale;
    private bool isDrained;

	// Use this for initialization
	void Start () {
        if (targetTweener) {
            SetTargetTween(targetTweener);
        }
	}
	
	// Update is called once per frame
	void Update () {
        switch (vType) {
            case VisualType.TweenTime:
                // curTweenFactor is only captured in SetTargetTween, so the fill is refreshed
                // whenever the factor differs from that first value.
                if(targetTweener && curTweenFactor != targetTweener.tweenFactor) {
                    timerSprite.fillAmount = Mathf.Abs(targetTweener.tweenFactor);
                }
                break;
            case VisualType.DelayTime:
                // Once drained, nothing happens until SetTargetTween fills the sprite again.
                if (isDrained)
                    return;

                float deltaTime = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
                // iDelayTime is 1 / delay, so a delay of 2 s removes 0.5 of the fill per second
                // and empties it in 2 s.
                timerSprite.fillAmount -= iDelayTime * deltaTime;
                if (timerSprite.fillAmount <= 0f) {
                    isDrained = true;
                }
                break;
            default:
                break;
        }	
	}

    public void SetTargetTween(UITweener targetTweener) {
        this.targetTweener = targetTweener;
        switch (vType) {
            case VisualType.TweenTime:
                curTweenFactor = targetTweener.tweenFactor;
                timerSprite.fillAmount = Mathf.Abs(targetTweener.tweenFactor);
                break;
            case VisualType.DelayTime:
                timerSprite.fillAmount = 1f;
                iDelayTime = 1f / targetTweener.delay;
                ignoreTimeScale = targetTweener.ignoreTimeScale;
                isDrained = false;
                break;
            default:
                break;
        }
    }
}
