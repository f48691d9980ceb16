/*
 * Base for UI items that act alone or as part of a MultiController. When multiController is set,
 * Awake registers the item and its GroupAction with the controller, which then relays mode changes
 * and clicks. Otherwise the item subscribes to PlayGameModeManager itself and hooks its own button
 * to GroupAction. OnChangeGameMode maps each mode to one abstract I* method, and NoticeTween and
 * GroupActionSoundEffect are feedback helpers for subclasses.
 */
using UnityEngine;
using AdvancedInspector;

[AdvancedInspector]
public abstract class AMultiControllerItem : MonoBehaviour, IMultiControllerItem
{
    [Inspect]
    public PlayGameModeManager pgManager;

    [Inspect]
    public MultiController multiController;

    [Inspect]
    public UIButton button;

    [Inspect]
    public UITweener noticeTweener;

    /// <summary>
    /// Filled only in the standalone path of Awake, from the button's UITweener, so grouped items
    /// never replay a button tween.
    /// </summary>
    private UITweener triggerTweener;

    [Inspect]
    public SEffectType groupActionSEffect;
    [Inspect]
    public SEffectType noticeSEffect = SEffectType.Click_1;

    protected virtual void Awake()
    {
        // Only one route is wired, because a grouped item that also subscribed here would run each
        // I* handler twice. pgManager must be set when there is no controller.
        if (multiController)
        {
            multiController.AddItem(this, GroupAction);
        }
        else
        {
            pgManager.OnChangePlayGameMode += OnChangeGameMode;

            if (button)
            {
                EventDelegate.Add(button.onClick, GroupAction);
                triggerTweener = button.GetComponent<UITweener>();
            }
        }
    }

    protected virtual void OnChangeGameMode(PlayGameMode pgMode)
    {
        switch (pgMode)
        {
            case PlayGameMode.Ready:
                IReady();
                break;

            case PlayGameMode.Play:
                IStart();
                break;

            case PlayGameMode.Pause:
                IPause();
                break;

            case PlayGameMode.Resume:
                IResume();
                break;

            case PlayGameMode.Reset:
                IReset();
                break;

            case PlayGameMode.GameOver:
                IGameOver();
                break;

            case PlayGameMode.ResultWindow:
                IResultWindow();
                break;

            case PlayGameMode.GoToMenu:
                IGoToMenu();
                break;

            // OptionMode goes to INextMapPlay, and modes without a case do nothing.
            case PlayGameMode.OptionMode:
                INextMapPlay();
                break;

            default:
                break;
        }
    }

    protected void GroupActionSoundEffect()
    {
        MySoundManager.Instance.SoundEffect(groupActionSEffect);
    }

    protected abstract void GroupAction();

    public abstract void IReady();

    public abstract void IStart();

    public abstract void IPause();

    public abstract void IResume();

    public abstract void IReset();

    public abstract void IGameOver();
    
    public abstract void IResultWindow();

    public abstract void IGoToMenu();

    public abstract void INextMapPlay();

    public virtual void UIEventOnPress()
    {

    }

    public virtual void UIEventOnRelease()
    {

    }

    protected void NoticeTween()
    {
        // Restarting from the beginning makes repeated notices replay in full.
        if (triggerTweener)
        {
            triggerTweener.ResetToBeginning();
            triggerTweener.PlayForward();
        }

        if (noticeTweener)
        {
            noticeTweener.ResetToBeginning();
            noticeTweener.PlayForward();
        }
        
        MySoundManager.Instance.SoundEffect(noticeSEffect);
    }

    public void OnClick()
    {
        // Through the controller, every registered action runs, subject to its play and hold
        // checks. Alone, only this GroupAction runs, with no such checks.
        if (multiController)
        {
            multiController.OnClick();
        }
        else
        {
            GroupAction();
        }
    }
}
