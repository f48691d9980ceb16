// Replacement for NGUI: Localization (CSV table from Resources/Localization.txt) and the UILocalize label component.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string[]> table;   // key -> its text in each language's column
    static string[] columns = new string[0];     // the languages, from the table's first line
    static string inUse;
    static int column = -1;

    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(inUse)) Use(Columns().Length > 0 ? columns[0] : "English");
            return inUse;
        }
        set
        {
            if (inUse == value) return;
            if (!Use(value)) return;
            foreach (GameObject root in Host.RootObjects)
                if (root != null) root.BroadcastMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    // false when the table has no such language (its keys then stand for themselves)
    static bool Use(string lang)
    {
        inUse = lang;
        column = System.Array.IndexOf(Columns(), lang);
        return column >= 0;
    }

    public static string Get(string key)
    {
        if (key == null) return null;
        if (inUse == null) _ = language;
        string[] texts;
        if (column >= 0 && table.TryGetValue(key, out texts) && column < texts.Length && texts[column] != "") return texts[column];
        return key;
    }

    static string[] Columns()
    {
        if (table != null) return columns;
        table = new Dictionary<string, string[]>();
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return columns;
        bool first = true;
        foreach (string line in asset.text.Replace("\r", "").Split('\n'))
        {
            if (line.Trim() == "") continue;
            List<string> cells = SplitCsv(line);
            string[] rest = cells.GetRange(1, cells.Count - 1).ToArray();
            if (first) columns = rest;
            else table[cells[0]] = rest;
            first = false;
        }
        return columns;
    }

    static List<string> SplitCsv(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; ++i)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"') sb.Append(c);
                else if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); ++i; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { cells.Add(sb.ToString().Replace("\\n", "\n")); sb.Length = 0; }
            else sb.Append(c);
        }
        cells.Add(sb.ToString().Replace("\\n", "\n"));
        return cells;
    }
}

// Shows its key's text on its object's label: once it has started, again each time it is shown and on a change of language.
public class UILocalize : MonoBehaviour
{
    public string key;
    bool started;

    protected void Start() { started = true; Show(); }

    protected void OnEnable() { if (started) Show(); }

    protected void OnLocalize() { Show(); }

    void Show()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null) label.text = Localization.Get(key);
    }
}
