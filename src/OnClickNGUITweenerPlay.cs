/*
 * Plays a group of NGUI tweens on click, with one member able to act as master so that a click on
 * any member plays the whole group once. The group is the tweenPosition array; members that carry
 * this component are linked through isMaster and masterTweenPlayer, set in the inspector or found
 * in Start. The master, or a single or unlinked component, handles the button click, the optional
 * finish counting and the reset on PlayGameMode.Reset from the shared PlayGameModeManager. Linked
 * non-masters pass their clicks to it. Clicks are ignored unless the manager reports playing.
 */
using UnityEngine;
using SA.Common.Pattern;
using AdvancedInspector;

[AdvancedInspector.AdvancedInspector]
public class OnClickNGUITweenerPlay : MonoBehaviour {

    private PlayGameModeManager pgManager;
    [Inspect]
    public bool holdTweeningMode = false;


    [UnityEngine.SerializeField]
    private bool _isMaster;
    [Inspect("CheckCanNotice")]
    public OnClickNGUITweenerPlay masterTweenPlayer;

    /// <summary>
    /// 변동적으로 체크
    /// </summary>
    [Inspect("CheckTweenNumber")]
    public bool isMaster {
        get {
            return _isMaster;
        }
        // Making one component master walks the group, clears isMaster on every other member that
        // carries this component and points their masterTweenPlayer here. The master itself keeps
        // no master.
        set {
            _isMaster = value;
            if (value) {
                SetOtherTweenPlayerNonMaster();
                masterTweenPlayer = null;
            }
        }
    }

    /// <summary>
    /// 다른 애들은 마스터가 아니야!!
    /// </summary>
    private void SetOtherTweenPlayerNonMaster() {
        // A group of one tween has no other members to demote.
        if (tweenPosition.Length <= 1) {
            return;
        }

        for (int i = 0; i < tweenPosition.Length; i++) {                
            OnClickNGUITweenerPlay onClickNGUITweenPlay = tweenPosition[i].GetComponent<OnClickNGUITweenerPlay>();
            if (onClickNGUITweenPlay && onClickNGUITweenPlay != this) {
                onClickNGUITweenPlay.isMaster = false;
                onClickNGUITweenPlay.masterTweenPlayer = this;
            }
        }
    }

    [Inspect]
    public UITweener[] tweenPosition;

    [Inspect("CheckCanNotice")]
    public UIButton button;
    private UITweener buttonTweener;
    [Inspect("CheckCanNotice")]
    public UITweener[] noticeTweeners;
    [Inspect]
    public int tweeningNum;
    [Inspect]
    public bool isPingPong = true;

    /// <summary>
    /// Also used by the inspector to show the notice fields; true for a master or a single-tween
    /// group.
    /// </summary>
    private bool CheckCanNotice() {
        return isMaster || tweenPosition.Length == 1;
    }

    /// <summary>
    /// A non-master in a group of more than one tween.
    /// </summary>
    private bool IsSlave {
        get {
            return (!isMaster && tweenPosition.Length > 1);
        }
    }

    private bool IsSingle {
        get {
            return tweenPosition.Length == 1;
        }
    }

    private bool CheckTweenNumber() {
        return tweenPosition.Length > 1;
    }

    void Awake() {
        pgManager = Singleton<PlayGameModeManager>.Instance;
        // The handler is removed again in OnDestroy, so the singleton keeps no handler for a
        // destroyed component.
        pgManager.OnChangePlayGameMode += OnChangeGameMode;
    }

    void OnDestroy() {
        pgManager.OnChangePlayGameMode -= OnChangeGameMode;
    }

    void Start() {
        // An unlinked non-master looks for a master among the group's components, and the first
        // one found is used.
        if (!IsSingle && IsSlave && !masterTweenPlayer) {
            for (int i = 0; i < tweenPosition.Length; i++) {
                OnClickNGUITweenerPlay tmpOnClickNGUITweenPlay = tweenPosition[i].GetComponent<OnClickNGUITweenerPlay>();
                if (tmpOnClickNGUITweenPlay && tmpOnClickNGUITweenPlay != this && tmpOnClickNGUITweenPlay.isMaster) {
                    masterTweenPlayer = tmpOnClickNGUITweenPlay;
                    break;
                }
            }
        }        

        // SetOnFinished replaces any other finish handlers on these tweens. Every finish
        // decrements tweeningNum. A non-master without a master plays the group itself, so it
        // counts the finishes too.
        if (holdTweeningMode && (CheckCanNotice() || !masterTweenPlayer)) {
            for (int i = 0; i < tweenPosition.Length; i++) {
                tweenPosition[i].SetOnFinished(OnTweenFinish);
            }
        }

        // EventDelegate.Set replaces the button's other click handlers with OnClick.
        if (CheckCanNotice() && button) {
            buttonTweener = button.GetComponent<UITweener>();
            EventDelegate.Set(button.onClick, OnClick);
        }

        // Either a single tween or the master starts the group from the beginning; other members
        // leave this to the master.
        if (IsSingle) {
            tweenPosition[0].ResetToBeginning();
            tweenPosition[0].PlayForward();
        } else if(isMaster) {
            for (int i = 0; i < tweenPosition.Length; i++) {
                tweenPosition[i].ResetToBeginning();
                tweenPosition[i].PlayForward();
            }
        }
    }

    void OnChangeGameMode(PlayGameMode pgMode) {
        switch (pgMode) {
            case PlayGameMode.Ready:
                //횟수 0상태임
                break;
            case PlayGameMode.Play:
                break;
            case PlayGameMode.Pause:
                break;
            case PlayGameMode.Resume:
                break;
            case PlayGameMode.Reset:
                ResetToBeginning();
                break;
            case PlayGameMode.GameOver:
                break;
            case PlayGameMode.ResultWindow:
                break;
            case PlayGameMode.GoToMenu:
                break;
            case PlayGameMode.OptionMode:
                break;
            default:
                break;
        }
    }

    private void ResetToBeginning() {
        // Non-masters with a master skip the reset. The master, or a non-master without one,
        // resets every tween for the group.
        if (tweenPosition.Length <= 0 || (!IsSingle && IsSlave && masterTweenPlayer)) {
            return;
        }

        for (int i = 0; i < tweenPosition.Length; i++) {
            tweenPosition[i].ResetToBeginning();
            tweenPosition[i].PlayForward();
        }

        tweeningNum = 0;
    }

    public void OnClick() {
        if (!pgManager.isPlaying) {
            return;
        }

        if (tweenPosition.Length <= 0) {
            return;
        }

        if (!IsSingle && IsSlave && masterTweenPlayer) {
            masterTweenPlayer.OnClick();
            return;
        }

        // In hold mode a click is ignored while tweens from the previous play are still counted.
        // For example, three tweens set the count to 3, and it returns to 0 only after all three
        // finish.
        if(holdTweeningMode) {
            if (tweeningNum > 0) {
                return;
            } else {
                tweeningNum = tweenPosition.Length;
            }
        }

        if (isPingPong) {
            for (int i = 0; i < tweenPosition.Length; i++) {
                // A tween last played in reverse, with negative amountPerDelta, now plays forward,
                // and any other tween plays backward, so each click flips the direction.
                tweenPosition[i].Play(tweenPosition[i].amountPerDelta < 0);
            }

            // Only a master or a single-tween component replays the notice tweeners and the
            // button's own tweener from the start.
            if (CheckCanNotice()) {
                for (int i = 0; i < noticeTweeners.Length; i++) {
                    noticeTweeners[i].ResetToBeginning();
                    noticeTweeners[i].PlayForward();
                }
                if (buttonTweener) {
                    buttonTweener.ResetToBeginning();
                    buttonTweener.PlayForward();
                }
            }
        } else {
            for (int i = 0; i < tweenPosition.Length; i++) {
                tweenPosition[i].ResetToBeginning();
                tweenPosition[i].PlayForward();
            }

            if (CheckCanNotice()) {
                for (int i = 0; i < noticeTweeners.Length; i++) {
                    noticeTweeners[i].ResetToBeginning();
                    noticeTweeners[i].PlayForward();
                }
                if (buttonTweener) {
                    buttonTweener.ResetToBeginning();
                    buttonTweener.PlayForward();
                }
            }
        }
    }

    /// <summary>
    /// Called once per finished tween in the group when hold mode registered it in Start.
    /// </summary>
    void OnTweenFinish() {
        tweeningNum--;
    }
}
