// Stand-in for the game engine (UnityEngine): Application (levels, URLs, quit, platform facts).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static bool Known(string name)
        {
            if (Host.scenes.ContainsKey(name)) return true;
            Debug.LogError("LoadLevel: no scene called '" + name + "'");
            return false;
        }
        public static void LoadLevel(string name) { if (Known(name)) Host.pendingLevel = name; }
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            if (!Known(name)) return null;
            var op = new AsyncOperation();
            Host.pendingLoads.Add((name, op));
            return op;
        }

        /// <summary>
        /// OpenURL only logs the address and Quit only sets a flag, where Unity opens the link and
        /// closes the player.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }

        public static SystemLanguage systemLanguage { get { return Host.SystemLanguage; } }
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }
}
