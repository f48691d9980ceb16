/*
 * Keeps the background-music and sound-effect switches, each mirrored to on-state sprites, a
 * MasterAudio mute flag and an ES2 save tag. The property setters apply, save and raise a static
 * event. LoadData, run in Start, applies saved values without saving or raising events; when none
 * exist, it sets both switches to on through the setters. The toggle methods flip a switch and log
 * the new state to Google Analytics.
 */
using UnityEngine;
using SA.Common.Pattern;

public class MyGameOption : Singleton<MyGameOption>
{
	public static System.Action<bool> OnChangeIsEffectSound = (bool a) => {};
	public static System.Action<bool> OnChangeBackgroundSound = (bool a) => {};

    public GameObject[] bGsoundOnSprite;
    /// <summary>
    /// Writing the public backing field directly skips the sprites, audio, saving and event that
    /// the property handles.
    /// </summary>
    public bool _isBackgroundSound;
    public bool isBackgroundSound
    {
        get { return _isBackgroundSound; }
        set
        {
            _isBackgroundSound = value;
            
            for(int a = 0; a < bGsoundOnSprite.Length; a++)
            {
                bGsoundOnSprite[a].SetActive(_isBackgroundSound);
            }
            

			DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = !value;

            if (_isBackgroundSound == false)
				mmManager.StopCurPlayListController();
			else
				mmManager.ContinueCurPlayListController();

            // Saved under the raw tag string, since these tags are not passed through SaveConfig.
            ES2.Save<bool>(value, backsoundSaveTag);
			
			OnChangeBackgroundSound(value);
        }
    }

    public GameObject[] effectSoundOnSprite;
    public bool _isEffectSound;
    public bool isEffectSound
    {
        get { return _isEffectSound; }
        set
        {
            _isEffectSound = value;

            for (int a = 0; a < effectSoundOnSprite.Length; a++)
            {
                effectSoundOnSprite[a].SetActive(_isEffectSound);
            }

			DarkTonic.MasterAudio.MasterAudio.MixerMuted =!value;
            ES2.Save<bool>(value, effectsoundSaveTag);

			OnChangeIsEffectSound(value);
        }
    }

	public string backsoundSaveTag = "backsoundSaveTag";
	public string effectsoundSaveTag = "effectsoundSaveTag";
    public string pushNotificationSaveTag = "pushNotificationSaveTag";

    SaveConfig sConfig;

    MySoundManager mmManager;

	void Awake()
	{
		sConfig = Singleton<SaveConfig>.Instance;
        // The isBackgroundSound setter uses mmManager, so it must be set before LoadData runs in
        // Start.
        mmManager = Singleton<MySoundManager>.Instance;
    }

	void Start()
	{
        LoadData ();
    }

	void LoadData()
	{
		if(ES2.Exists(backsoundSaveTag))
		{
			// Loaded into the backing field, so only the mute flag is applied and the playlist
			// controller is not stopped or continued.
			_isBackgroundSound = ES2.Load<bool>(backsoundSaveTag);
            for (int a = 0; a < bGsoundOnSprite.Length; a++)
            {
                bGsoundOnSprite[a].SetActive(_isBackgroundSound);
            }

			DarkTonic.MasterAudio.MasterAudio.PlaylistsMuted = !_isBackgroundSound;
		}
		else
		{
			// On first run, going through the setter saves true and raises
			// OnChangeBackgroundSound.
			isBackgroundSound = true;
		}

		if (ES2.Exists(effectsoundSaveTag)) {
			_isEffectSound = ES2.Load<bool>(effectsoundSaveTag);

			for (int a = 0; a < effectSoundOnSprite.Length; a++) {
				effectSoundOnSprite [a].SetActive (_isEffectSound);
			}
			DarkTonic.MasterAudio.MasterAudio.MixerMuted =!_isEffectSound;
		} else {
			isEffectSound = true;
		}
	}

	public void ChangeOnOffBGSound()
	{
        isBackgroundSound = !isBackgroundSound;

        if (isBackgroundSound == true)
        {
            // The getter is read after the toggle, so the event reports the new state.
            Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "GameOption", "ChangeBGSound", "On");
        }
        else
        {
            Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "GameOption", "ChangeBGSound", "Off");
        }

    }
    
	public void ChangeOnOffEffSound()
	{
        isEffectSound = !isEffectSound;
        if (isEffectSound == true)
        {
            Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "GameOption", "ChangeEffectSound", "On");
        }
        else
        {
            Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "GameOption", "ChangeEffectSound", "Off");
        }
    }
}
