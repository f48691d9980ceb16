// Stand-in for the game engine (UnityEngine): Time and Input, fed by the Host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, realD;
        public static float time { get { return (float)timeD; } }
        /// <summary>
        /// Always 1/60 s times timeScale, unlike Unity, where it follows the real length of each
        /// frame.
        /// </summary>
        public static float deltaTime { get { return Host.FrameTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Host.FrameTime; } }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get { return (float)realD; } }
        public static int frameCount { get; internal set; }
        internal static void Reset() { timeD = realD = 0; timeScale = 1f; frameCount = 0; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> pendingAxes = new Dictionary<string, float>(), axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }

        internal static void BeginFrame()
        {
            down.Clear(); down.UnionWith(pending); pending.Clear();
            axes.Clear(); foreach (var p in pendingAxes) axes[p.Key] = p.Value; pendingAxes.Clear();
        }
        internal static void Reset()
        {
            pending.Clear(); down.Clear(); pendingAxes.Clear(); axes.Clear();
        }
    }
}
