// Stand-in for the DarkTonic Master Audio middleware: prints what it is asked to play; muted mixer/playlists stay silent.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        static bool playlistsMuted, mixerMuted, playlistPlaying;
        static string currentPlaylist;

        // Test hook: the state of a fresh process.
        public static void TestReset() { playlistsMuted = mixerMuted = playlistPlaying = false; currentPlaylist = null; }

        public static bool PlaylistsMuted
        {
            get { return playlistsMuted; }
            set
            {
                if (playlistsMuted == value) return;
                playlistsMuted = value;
                Debug.Log("MasterAudio: playlists " + (value ? "muted" : "unmuted"));
                if (!value && playlistPlaying) Debug.Log("MasterAudio: playlist " + currentPlaylist);
            }
        }

        public static bool MixerMuted
        {
            set
            {
                if (mixerMuted == value) return;
                mixerMuted = value;
                Debug.Log("MasterAudio: mixer " + (value ? "muted" : "unmuted"));
            }
        }

        public static void PlaySound(string soundName)
        {
            if (!mixerMuted) Debug.Log("MasterAudio: play sound " + soundName);
        }

        public static void ChangePlaylistByName(string playlistName)
        {
            currentPlaylist = playlistName;
            playlistPlaying = true;
            if (!playlistsMuted) Debug.Log("MasterAudio: playlist " + playlistName);
        }

        public static void PausePlaylist() { playlistPlaying = false; Debug.Log("MasterAudio: pause playlist"); }

        public static void UnpausePlaylist()
        {
            playlistPlaying = currentPlaylist != null;
            Debug.Log("MasterAudio: unpause playlist" + (playlistsMuted ? " (muted)" : ""));
        }

        /// <summary>
        /// StopMixer and FadePlaylistToVolume only write a log line here, while Master Audio stops
        /// the playing sounds and fades the playlist volume over fadeTime seconds.
        /// </summary>
        public static void StopMixer() { Debug.Log("MasterAudio: stop mixer"); }

        public static void FadePlaylistToVolume(float targetVolume, float fadeTime)
        {
            Debug.Log("MasterAudio: fade playlist to " + targetVolume + " over " + fadeTime + "s");
        }
    }
}
