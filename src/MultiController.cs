/*
 * Groups several items so that one click runs all their actions. Items call AddItem from their
 * Awake, which fills two parallel lists in registration order. The controller forwards each mode
 * change to every item and runs all actions on OnClick, whether that comes from its button, an
 * item or AutoTriggerMultiController. With isHoldingOnAction set, actingNum counts actions still
 * running and blocks new clicks until OnActionFinish has brought it back to zero.
 */
using System.Collections.Generic;
using UnityEngine;

using AdvancedInspector;

/// <summary>
/// 複数のスクリプトをまとめて制御
/// </summary>
[AdvancedInspector]
public class MultiController : AMultiController
{
    [Inspect]
    public PlayGameModeManager pgManager;

    [Inspect]
    public bool isHoldingOnAction;

    [Inspect]
    public UIButton button;
    private UITweener buttonTweener;

    [Inspect]
    public SEffectType OnClickSEffect;

    private List<System.Action> listAction = new List<System.Action>();
    private List<IMultiControllerItem> listItems = new List<IMultiControllerItem>();

    private int actingNum = 0;

    void Awake()
    {
        pgManager.OnChangePlayGameMode += OnChangeGameMode;
    }

    void Start()
    {
        if (button)
        {
            buttonTweener = button.GetComponent<UITweener>();
            // Set replaces any handlers already on the button's onClick, leaving OnClick as the
            // only one.
            EventDelegate.Set(button.onClick, OnClick);
        }
    }

    void OnChangeGameMode(PlayGameMode pgMode)
    {
        switch (pgMode)
        {
            case PlayGameMode.Ready:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IReady();
                }
                break;

            case PlayGameMode.Play:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IStart();
                }
                break;

            case PlayGameMode.Pause:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IPause();
                }
                break;

            case PlayGameMode.Resume:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IResume();
                }
                break;

            case PlayGameMode.Reset:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IReset();
                }
                break;

            case PlayGameMode.GameOver:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IGameOver();
                }
                break;

            case PlayGameMode.ResultWindow:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IResultWindow();
                }
                break;

            case PlayGameMode.GoToMenu:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].IGoToMenu();
                }
                break;

            case PlayGameMode.OptionMode:
                for (int i = 0; i < listItems.Count; i++)
                {
                    listItems[i].INextMapPlay();
                }
                break;

            default:
                break;
        }

        // Any mode change clears the hold counter, so clicks are accepted again even if not every
        // action reported finishing.
        actingNum = 0;
    }

    public override void OnClick()
    {
        // Clicks are dropped unless the last mode was Play or Resume.
        if (pgManager.isPlaying == false)
        {
            return;
        }

        // 一つの行動中だったら
        // 全ての行動が終了するまで入力を受け付けない
        if (isHoldingOnAction)
        {
            // Example: with three items, the first click sets actingNum to 3 and runs them. Later
            // clicks return here until three OnActionFinish calls bring it back to 0. With no
            // items it stays 0 and never blocks.
            if (actingNum > 0)
            {
                return;
            }
            else
            {
                actingNum = listAction.Count;
            }
        }

        for (int i = 0; i < listAction.Count; i++)
        {
            listAction[i]();
        }

        MySoundManager.Instance.SoundEffect(OnClickSEffect);

        if (buttonTweener)
        {
            buttonTweener.ResetToBeginning();
            buttonTweener.PlayForward();
        }
    }

    public override void OnActionFinish()
    {
        actingNum--;
    }

    public override void AddItem(IMultiControllerItem iItem, System.Action action)
    {
        // Both lists grow together, so listAction[i] belongs to listItems[i]; an item added twice
        // runs twice.
        listAction.Add(action);
        listItems.Add(iItem);
    }
}
