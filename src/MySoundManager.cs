using UnityEngine;
using SA.Common.Pattern;
using DarkTonic.MasterAudio;

/// <summary>
/// Plays effects and the background playlist through MasterAudio, which keeps them silent while
/// MyGameOption has muted its mixer (effects) or its playlists (background).
/// </summary>
public class MySoundManager : Singleton<MySoundManager>
{
    public void SoundEffect(SEffectType type)
    {
        MasterAudio.PlaySound(type.ToString());
    }

    public void BackgroundSound(BSoundType type)
    {
        MasterAudio.ChangePlaylistByName(type.ToString());
    }

    public void SetFadeBackgroundVolume(float volume, float seconds)
    {
        MasterAudio.FadePlaylistToVolume(volume, seconds);
    }

    public void StopCurPlayListController()
    {
        MasterAudio.PausePlaylist();
    }

    /// <summary>
    /// Stays paused while the background sound is switched off.
    /// </summary>
    public void ContinueCurPlayListController()
    {
        if (MasterAudio.PlaylistsMuted)
            return;

        MasterAudio.UnpausePlaylist();
    }

    public void StopMixer()
    {
        MasterAudio.StopMixer();
    }
}
