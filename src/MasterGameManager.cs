/*
 * Detects the first launch by whether a saved first-play tag exists, writing the tag on that
 * launch, and reports a game-start timing to Google Analytics. GameName is a static prefix that
 * other managers put in front of their analytics names.
 */
using UnityEngine;
using SA.Common.Pattern;


public class MasterGameManager : Singleton<MasterGameManager>
{
    public static string GameName = "Escape";

    [HideInInspector]
	public bool isFirstPlay;
    
    public float gameVersion = 1.0f;

    SaveConfig sConfig;

    string sTag_FirstPlay = "FirstPlay";

    void Awake()
    {
        sConfig = Singleton<SaveConfig>.Instance;

        sTag_FirstPlay = sConfig.MakeTagDefaultFileName_DefaultPass(sTag_FirstPlay);

        // Only the tag's presence is checked; the stored value is never read.
        if (ES2.Exists(sTag_FirstPlay))
        {
            isFirstPlay = false;
        }
        else
        {
            isFirstPlay = true;
            ES2.Save<bool>(true, sTag_FirstPlay);
        }
    }
    
	void Start()
    {
        // Time.time at Start is truncated to whole seconds.
        Singleton<AndroidGoogleAnalytics>.Instance.SendTiming(GameName + "Game Started", ((long)Time.time));
    }

	void OnLevelWasLoaded(int level)
    {
    }

    void OnChagePauseMenu(PauseMenuAction pAction)
    {
        switch (pAction)
        {
            case PauseMenuAction.Pause:
                break;
            case PauseMenuAction.Resum:
                break;
            case PauseMenuAction.GoToMenu:
                break;
            case PauseMenuAction.Restart:
                break;
        }
    }
}
