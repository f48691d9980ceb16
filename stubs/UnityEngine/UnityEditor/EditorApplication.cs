// Stand-in for the game engine's editor API (UnityEditor): the editor update callback, run each Host.Step.
namespace UnityEditor
{
    public static class EditorApplication
    {
        public delegate void CallbackFunction();
        public static CallbackFunction update;
        static EditorApplication() { UnityEngine.Host.EditorUpdate += () => update?.Invoke(); }
    }
}
