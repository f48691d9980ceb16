// The start's typed commands: the host's input (time, touches, keys, pointer) and a view of the scene.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static partial class Commands
{
    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the device locale. F parses with it
    /// and V prints with it, so "0.5" reads and prints the same everywhere.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Parses one command argument as a float. Text that is not a number makes float.Parse throw
    /// rather than return a default.
    /// </summary>
    static float F(string s) { return float.Parse(s, Inv); }

    public static void Run(string line)
    {
        // Splits on spaces and tabs and drops empty entries. For example, "tap   PlayBtn" gives
        // ["tap", "PlayBtn"].
        string[] a = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # do nothing. This lets a command
        // script carry comment lines.
        if (a.Length == 0 || a[0].StartsWith("#")) return;
        // rest is cut from the trimmed line, not rebuilt from a[], so runs of spaces inside a name
        // survive. This works because the trimmed line always begins with a[0].
        string rest = a.Length > 1 ? line.Trim().Substring(a[0].Length).Trim() : "";
        GameObject go;
        switch (a[0])
        {
            case "wait": Host.Run(F(a[1])); return;
            case "tap": if ((go = Find(rest)) != null) UICamera.Tap(go); return;
            case "press": if ((go = Find(rest)) != null) UICamera.Press(go, true); return;
            case "release": if ((go = Find(rest)) != null) UICamera.Press(go, false); return;
            case "drag":
                // The last two tokens are the drag delta, and the tokens between the command and
                // them form the object name, joined with single spaces. For example, "drag Scroll
                // View 0 -50" finds "Scroll View" and drags it by (0, -50).
                if ((go = Find(string.Join(" ", a, 1, a.Length - 3))) != null)
                    UICamera.Drag(go, new Vector2(F(a[a.Length - 2]), F(a[a.Length - 1])));
                return;
            case "key":
                KeyCode k;
                // The key name is matched with ignoreCase, so "space" and "Space" give the same
                // KeyCode.
                if (Enum.TryParse(a[1], true, out k)) { Host.PressKey(k); Host.Step(); }
                else Console.WriteLine("unknown key " + a[1]);
                return;
            case "mouse": Host.MousePosition = new Vector3(F(a[1]), F(a[2]), 0); return;
            case "scroll": Host.SetAxis("Mouse ScrollWheel", F(a[1])); return;
            case "select":
                // The same split as drag: the last token is the value given to the popup, and the
                // tokens before it form the object name.
                if ((go = Find(string.Join(" ", a, 1, a.Length - 2))) != null) go.GetComponent<UIPopupList>().value = a[a.Length - 1];
                return;
            case "show":
                // With a name, only that object's subtree is printed, headed by its full path.
                // Without one, each active root object is printed by its own name.
                if (a.Length > 1) { if ((go = Find(rest)) != null) Show(go.transform, Path(go.transform)); }
                else foreach (GameObject r in Host.RootObjects) if (r.activeSelf) Show(r.transform, r.name);
                return;
        }
        // Words not matched above go to RunMore, which returns false for anything it does not know
        // either.
        if (!RunMore(a)) Console.WriteLine("unknown command " + a[0]);
    }

    /// <summary>
    /// Unity's GameObject.Find only finds active objects. On a miss this prints the name and
    /// returns null, so every caller checks for null.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no object " + name);
        return go;
    }

    /// <summary>
    /// Recurses up to the root and joins the names with slashes. For example, PlayBtn under MenuUI
    /// under UI Root gives "UI Root/MenuUI/PlayBtn".
    /// </summary>
    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// Prints at most two decimals: 1.5f gives "1.5", 2f gives "2" and 0.125f gives "0.13".
    /// </summary>
    static string V(float f) { return f.ToString("0.##", Inv); }

    static void Show(Transform t, string path)
    {
        // An inactive object ends the recursion here, so none of its children are printed either.
        if (!t.gameObject.activeInHierarchy) return;
        StringBuilder sb = new StringBuilder(path);
        // World positions are printed only for objects outside the UI Root hierarchy.
        if (!path.StartsWith("UI Root"))
        {
            Vector3 p = t.position;
            sb.Append(" (").Append(V(p.x)).Append(", ").Append(V(p.y)).Append(", ").Append(V(p.z)).Append(")");
        }
        UILabel l = t.GetComponent<UILabel>();
        if (l != null) sb.Append(" label \"").Append(l.text).Append("\"");
        UISprite s = t.GetComponent<UISprite>();
        if (s != null) sb.Append(" sprite ").Append(s.spriteName).Append(" fill ").Append(V(s.fillAmount));
        UIProgressBar b = t.GetComponent<UIProgressBar>();
        if (b != null) sb.Append(" progress ").Append(V(b.value));
        UIToggle tg = t.GetComponent<UIToggle>();
        if (tg != null) sb.Append(" toggle ").Append(tg.value ? "on" : "off");
        UITexture tx = t.GetComponent<UITexture>();
        if (tx != null) sb.Append(" texture ").Append(tx.mainTexture != null ? tx.mainTexture.name : "none");
        Console.WriteLine(sb.ToString());
        // Children are printed in sibling order, depth first, each under its parent's path plus
        // its own name.
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            Show(c, path + "/" + c.name);
        }
    }
}
