/*
 * Plays the tweener on its own object as the group action of an AMultiControllerItem, gated by the
 * inherited pgManager's playing state. Awake hooks the finish event, starts the tweener from the
 * beginning if it was disabled and marks it as tweening. Each finish clears that flag and reports
 * to multiController. GroupAction then toggles the tween direction or restarts it, and it ignores
 * clicks while a tween is running if isHoldOnTween is set.
 */
using UnityEngine;
using AdvancedInspector;

[AdvancedInspector.AdvancedInspector]
[RequireComponent(typeof(UITweener))]
public class OnClickTweenPlayer : AMultiControllerItem {
    private UITweener tweener;
    private bool isTweening;
    [Inspect]
    public bool isPingPong = true;
    [Inspect]
    public bool isHoldOnTween = true;
    
    protected override void Awake() {
        base.Awake();        
        tweener = GetComponent<UITweener>();
        // EventDelegate.Add keeps any finish handlers that are already there.
        EventDelegate.Add(tweener.onFinished, OnTweenFinish);

        if (!tweener.enabled) {
            tweener.enabled = true;    
            tweener.ResetToBeginning();
            tweener.PlayForward();            
        } 

        isTweening = true;
    }

    void OnTweenFinish() {
        isTweening = false;
        if (multiController) {
            multiController.OnActionFinish();
        }
    }

    protected override void GroupAction() {
        if (!pgManager.isPlaying) {
            return;
        }
        if (isHoldOnTween && isTweening) {
            return;
        }
        isTweening = true;
        if (isPingPong) {
            tweener.Play(tweener.amountPerDelta < 0);
            // Only the ping-pong branch plays GroupActionSoundEffect.
            GroupActionSoundEffect();
        } else {
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }      

        NoticeTween();
    }

    public override void IReady() {
    }

    public override void IStart() {
    }

    public override void IPause() {
    }

    public override void IResume() {
    }

    /// <summary>
    /// Restarts the tween but clears isTweening, so a click is accepted before this replay
    /// finishes.
    /// </summary>
    public override void IReset() {
        tweener.ResetToBeginning();
        tweener.PlayForward();
        isTweening = false;
    }

    public override void IGameOver() {
    }

    public override void IResultWindow() {
    }

    public override void IGoToMenu() {
    }

    public override void INextMapPlay() {
    }
}
