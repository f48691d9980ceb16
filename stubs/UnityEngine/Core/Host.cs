// Stand-in for the game engine (UnityEngine): the host side (scenes, prefabs, frame loop, input feed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        internal static string pendingLevel;
        internal static readonly List<(string name, AsyncOperation op)> pendingLoads = new List<(string name, AsyncOperation op)>();
        static bool quitSent;

        public static Vector3 MousePosition = Vector3.zero;
        public static bool QuitRequested;
        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static event Action EditorUpdate;
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static IEnumerable<GameObject> RootObjects { get { return Engine.objects.Where(g => !g.destroyed && g.transform.m_parent == null && !g.isTemplate).ToList(); } }

        internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        public static void LoadScene(string name) { LoadScene(name, false); }
        public static void LoadScene(string name, bool additive)
        {
            if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("LoadScene: no scene called '" + name + "'"); return; }
            if (!additive)
            {
                foreach (var g in Engine.objects.ToArray())
                    if (!g.destroyed && g.transform.m_parent == null && !g.isTemplate) Engine.DestroyNow(g);
            }
            Engine.suspend++;
            try { build(); }
            finally { Engine.suspend--; }
            Engine.SyncAll();
            if (!additive) Engine.Send("OnLevelWasLoaded", SceneIndex(name));
        }

        public static GameObject NewPrefab(string name) { return new GameObject(name) { isTemplate = true }; }

        public static void PressKey(KeyCode k) { Input.pending.Add(k); }
        public static void SetAxis(string name, float v) { Input.pendingAxes[name] = v; }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < n; i++) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.timeD += FrameTime * Time.timeScale;
            Time.realD += FrameTime;
            Input.BeginFrame();
            Engine.RunStarts();
            if (Time.timeScale > 0)
            {
                Engine.CallAll(0);
                // Physics moves once per frame by the frame's deltaTime, unlike Unity, which steps
                // physics on its own fixed timestep (0.02 s by default), zero or more times per
                // frame.
                Physics.Step(Time.deltaTime);
                Engine.RunStarts();
            }
            Engine.CallAll(1);
            Sched.StepInvokes();
            Sched.StepCoroutines(false);
            Engine.RunStarts();
            Engine.CallAll(2);
            Sched.StepCoroutines(true);
            Engine.ProcessDestroyQueue();
            if (pendingLevel != null) { var n = pendingLevel; pendingLevel = null; LoadScene(n, false); }
            foreach (var l in pendingLoads.ToArray()) { pendingLoads.Remove(l); LoadScene(l.name, true); l.op.done = true; }
            if (QuitRequested && !quitSent) { quitSent = true; Engine.Send("OnApplicationQuit", null); }
            EditorUpdate?.Invoke();
        }

        public static void Reset()
        {
            foreach (var g in Engine.objects.ToArray()) if (!g.destroyed && g.transform.m_parent == null) Engine.DestroyNow(g);
            Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.colliders.Clear(); Engine.bodies.Clear();
            Engine.destroyQueue.Clear(); Engine.pendingStart.Clear(); Engine.suspend = 0;
            Sched.all.Clear(); Sched.invokes.Clear();
            pendingLevel = null; pendingLoads.Clear();
            Time.Reset(); Input.Reset(); Physics.Reset();
            MousePosition = Vector3.zero; QuitRequested = false; quitSent = false;
            SystemLanguage = SystemLanguage.English; Exceptions.Clear();
        }
    }
}
