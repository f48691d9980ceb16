// Test helpers: each test starts the start's scenes on an empty save folder and drives them with the
// start's own commands, reading what the program printed.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static StringWriter output = new StringWriter();
    static bool registered;
    static string dataDir;

    // A fresh process as far as the engine, the stand-in services and the save folder go.
    // keepSaves starts again on the same save folder, as a second launch does; language is the device's.
    public static void Start(string scene = "Splash", float seconds = 3, bool keepSaves = false, SystemLanguage language = SystemLanguage.English)
    {
        Host.Reset();
        Host.SystemLanguage = language;
        StubServices.Reset();
        ClearQuittingFlags();
        if (!keepSaves || dataDir == null)
        {
            dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
        }
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        if (!registered) { Scenes.RegisterAll(); registered = true; }
        UnityEngine.Random.InitState(1);
        Capture(() => { Host.LoadScene(scene); Host.Run(seconds); });
    }

    // Runs the typed commands and returns what they printed.
    public static string Run(params string[] commands)
    {
        return Capture(() => { foreach (string c in commands) Commands.Run(c); });
    }

    // Play from the menu, past the touch guide when it shows.
    public static string Play()
    {
        string log = Run("tap UI Root/MenuUI/PlayBtn", "wait 1");
        return Active("UI Root/TouchGuide") ? log + Run("tap UI Root/TouchGuide", "wait 0.5") : log;
    }

    // Everything printed since the last Start.
    public static string Log { get { return output.ToString(); } }

    public static T Find<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no object " + path);
        return go.GetComponent<T>();
    }

    public static string Text(string path) { return Find<UILabel>(path).text; }

    public static bool Active(string path) { return GameObject.Find(path) != null; }

    static string Capture(Action a)
    {
        TextWriter old = Console.Out;
        var now = new StringWriter();
        Console.SetOut(now);
        try { a(); }
        finally { Console.SetOut(old); }
        output.Write(now.ToString());
        Assert.Empty(Host.Exceptions);
        return now.ToString();
    }

    // A new process: the static events of the game and the plug-ins drop the handlers of the objects destroyed by the reset,
    // and singletons of the game's own that refuse to come back once destroyed are let back.
    static void ClearQuittingFlags()
    {
        output = new StringWriter();
        foreach (Type t in typeof(UIManager).Assembly.GetTypes().Concat(typeof(ES2).Assembly.GetTypes()))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (f.Name == "applicationIsQuitting") f.SetValue(null, false);
                else if (typeof(Delegate).IsAssignableFrom(f.FieldType) && f.GetValue(null) is Delegate d)
                {
                    foreach (Delegate h in d.GetInvocationList())
                        if (h.Target is UnityEngine.Object o && o == null) d = Delegate.Remove(d, h);
                    f.SetValue(null, d);
                }
            }
    }
}
