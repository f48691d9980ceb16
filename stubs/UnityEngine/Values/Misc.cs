// Stand-in for the game engine (UnityEngine): Debug log, Resources loading from the Resources folder, TextAsset and the script attributes.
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
        static readonly string[] textExts = { ".txt", ".bytes", ".csv", ".json", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        public static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static TextAsset LoadText(string path)
        {
            foreach (var ext in textExts)
            {
                var f = Path.Combine(Root, path + ext);
                if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f), Path.GetFileName(path));
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        // text files give TextAssets; textures and other assets give a blank placeholder with the asset's name; prefabs can't be loaded
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset))) return LoadText(path);
            var n = Path.GetFileName(path);
            if (typeof(Texture).IsAssignableFrom(type) && type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D(4, 4) { name = n };
            if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = n };
            if (typeof(Component).IsAssignableFrom(type) || typeof(GameObject).IsAssignableFrom(type) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = n;
            return o;
        }
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
