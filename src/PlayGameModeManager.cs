/*
 * Holds the current play mode and broadcasts it. Assigning curPlayGameMode sets isPlaying, adjusts
 * background volume for some modes, stores the mode and then raises OnChangePlayGameMode, which
 * MultiController and standalone items listen to. isPlaying is true only after Play or Resume, and
 * MultiController ignores clicks while it is false.
 */
using UnityEngine;

using SA.Common.Pattern;

public class PlayGameModeManager : Singleton<PlayGameModeManager>
{
    [HideInInspector]
    public virtual bool isPlaying { get; protected set; }

    private PlayGameMode _curPlayGameMode;

    /// <summary>
    /// Starts as an empty delegate so the event can be raised before anyone subscribes.
    /// </summary>
    public System.Action<PlayGameMode> OnChangePlayGameMode = delegate {};

    public PlayGameMode curPlayGameMode
    {
        get
        {
            return _curPlayGameMode;
        }

        set
        {
            // The volume call uses 0.3 for Ready, Pause, GameOver and GoToMenu, and 1 for Play and
            // Resume. Reset, ResultWindow and OptionMode leave the volume unchanged. A value with
            // no case changes nothing and raises no event.
            switch (value)
            {
                case PlayGameMode.Ready:
                    MySoundManager.Instance.SetFadeBackgroundVolume(0.3f, 1f);
                    isPlaying = false;
                    // The field is written before the event so that handlers reading
                    // curPlayGameMode see the new mode.
                    _curPlayGameMode = value;
                    OnChangePlayGameMode(value);
                    break;

                case PlayGameMode.Play:
                    MySoundManager.Instance.SetFadeBackgroundVolume(1f, 1f);
                    isPlaying = true;
                    _curPlayGameMode = value;
                    OnChangePlayGameMode(value);
                    break;

                case PlayGameMode.Pause:
                    MySoundManager.Instance.SetFadeBackgroundVolume(0.3f, 1f);
                    isPlaying = false;
                    _curPlayGameMode = value;
                    OnChangePlayGameMode(value);
                    break;

                case PlayGameMode.Resume:
                    MySoundManager.Instance.SetFadeBackgroundVolume(1f, 1f);
                    isPlaying = true;
                    _curPlayGameMode = value;
                    OnChangePlayGameMode(value);
                    break;

                case PlayGameMode.Reset:
                    isPlaying = false;
                    _curPlayGameMode = value;
                    OnChangePlayGameMode(PlayGameMode.Reset);
                    break;

                case PlayGameMode.GameOver:
                    // Setting GameOver again, or after ResultWindow, returns with no volume change
                    // and no event, so handlers run once for each game over.
                    if (curPlayGameMode == PlayGameMode.GameOver ||
                        curPlayGameMode == PlayGameMode.ResultWindow)
                    {
                        return;
                    }

                    MySoundManager.Instance.SetFadeBackgroundVolume(0.3f, 1f);
                    isPlaying = false;
                    _curPlayGameMode = value;
                    OnChangePlayGameMode(PlayGameMode.GameOver);
                    break;

                case PlayGameMode.ResultWindow:
                    // A repeated ResultWindow is ignored the same way.
                    if (curPlayGameMode == PlayGameMode.ResultWindow)
                    {
                        return;
                    }

                    isPlaying = false;
                    _curPlayGameMode = value;
                    OnChangePlayGameMode(PlayGameMode.ResultWindow);
                    break;

                case PlayGameMode.GoToMenu:
                    isPlaying = false;

                    MySoundManager.Instance.SetFadeBackgroundVolume(0.3f, 1f);

                    _curPlayGameMode = value;
                    OnChangePlayGameMode(PlayGameMode.GoToMenu);
                    break;

                case PlayGameMode.OptionMode:
                    isPlaying = false;

                    _curPlayGameMode = value;
                    OnChangePlayGameMode(PlayGameMode.OptionMode);
                    break;

                default:
                    break;
            }
        }
    }
}
