// Stand-in for the game engine (UnityEngine): Debug log, Resources loading text from the Resources folder, TextAsset and the script attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
    }

    public class TextAsset : Object
    {
        byte[] data;
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0; // UTF-8 mark
                return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public static class Resources
    {
        // text assets only (the .txt files of the Resources folder next to the program)
        public static T Load<T>(string path) where T : Object
        {
            var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(f) ? new TextAsset(File.ReadAllBytes(f), Path.GetFileName(path)) as T : null;
        }
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored here, unlike Unity, which adds a component of that type to
        /// the object along with the script.
        /// </summary>
        public RequireComponent(Type type) { }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
