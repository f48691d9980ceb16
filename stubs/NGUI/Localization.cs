// Replacement for NGUI: Localization (CSV table from Resources/Localization.txt) and the UILocalize label component.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string[]> mDictionary;
    static string[] mLanguages = new string[0];
    static string mLanguage;
    static int mIndex = -1;

    public static string[] knownLanguages { get { Load(); return mLanguages; } }

    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(mLanguage)) Select(knownLanguages.Length > 0 ? mLanguages[0] : "English");
            return mLanguage;
        }
        set
        {
            if (mLanguage == value) return;
            if (Select(value))
                foreach (GameObject go in Host.RootObjects)
                    if (go != null) go.BroadcastMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    static bool Select(string lang)
    {
        Load();
        mLanguage = lang;
        mIndex = System.Array.IndexOf(mLanguages, lang);
        return mIndex >= 0;
    }

    public static string Get(string key)
    {
        if (key == null) return null;
        if (mLanguage == null) _ = language;
        string[] vals;
        if (mIndex >= 0 && mDictionary.TryGetValue(key, out vals) && mIndex < vals.Length && vals[mIndex] != "") return vals[mIndex];
        return key;
    }

    static void Load()
    {
        if (mDictionary != null) return;
        mDictionary = new Dictionary<string, string[]>();
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        bool header = true;
        foreach (string line in asset.text.Replace("\r", "").Split('\n'))
        {
            if (line.Trim() == "") continue;
            List<string> cells = SplitCsv(line);
            if (header)
            {
                header = false;
                mLanguages = cells.GetRange(1, cells.Count - 1).ToArray();
                continue;
            }
            mDictionary[cells[0]] = cells.GetRange(1, cells.Count - 1).ToArray();
        }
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

public class UILocalize : MonoBehaviour
{
    public string key;
    bool mStarted;

    protected void OnEnable() { if (mStarted) OnLocalize(); }

    protected void Start() { mStarted = true; OnLocalize(); }

    protected void OnLocalize()
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl == null) return;
        if (string.IsNullOrEmpty(key)) key = lbl.text;
        lbl.text = Localization.Get(key);
    }
}
