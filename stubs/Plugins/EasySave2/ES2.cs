// Stand-in for Easy Save 2 (ES2): a small tag store, one JSON file per save file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
    static readonly JsonSerializerOptions Indented = new JsonSerializerOptions { WriteIndented = true };

    // "file?tag=NAME&key=value..." -> (full file path, tag); a bare file name holds one value under the tag "".
    static (string file, string tag) Parse(string path)
    {
        string file = path, tag = "";
        int q = path.IndexOf('?');
        if (q >= 0)
        {
            file = path.Substring(0, q);
            // Only tag= is read, so other path parameters that Easy Save 2 honours, such as
            // encryption settings, have no effect here.
            foreach (string part in path.Substring(q + 1).Split('&'))
                if (part.StartsWith("tag=")) tag = part.Substring(4);
        }
        return (Path.Combine(Application.persistentDataPath, file), tag);
    }

    static JsonObject Read(string file)
    {
        return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
    }

    public static void Save<T>(T value, string path)
    {
        var (file, tag) = Parse(path);
        JsonObject data = Read(file);
        // Values go through System.Text.Json, unlike Easy Save 2's own binary format.
        data[tag] = JsonSerializer.SerializeToNode(value, value == null ? typeof(T) : value.GetType());
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, data.ToJsonString(Indented));
    }

    static JsonNode Get(string path)
    {
        var (file, tag) = Parse(path);
        JsonObject data = Read(file);
        if (!data.ContainsKey(tag))
            throw new Exception(tag.Length == 0 ? "ES2: file " + file + " does not exist" : "ES2: tag '" + tag + "' was not found in " + file);
        return data[tag];
    }

    public static T Load<T>(string path) { return Get(path).Deserialize<T>(); }

    public static List<T> LoadList<T>(string path) { return Get(path).Deserialize<List<T>>(); }

    public static bool Exists(string path)
    {
        var (file, tag) = Parse(path);
        return File.Exists(file) && (tag.Length == 0 || Read(file).ContainsKey(tag));
    }

    public static string[] GetTags(string path)
    {
        var tags = new List<string>();
        foreach (var kv in Read(Parse(path).file))
            if (kv.Key.Length > 0) tags.Add(kv.Key);
        return tags.ToArray();
    }

    public static void DeleteDefaultFolder()
    {
        string dir = Application.persistentDataPath;
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }
}
