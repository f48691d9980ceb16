// Stand-in for the plug-in's on-screen status bar (SA_StatusBar): logs the text it is given.
using UnityEngine;

public static class SA_StatusBar
{
    static string shown;
    public static string text
    {
        get { return shown; }
        set { shown = value; Debug.Log("SA_StatusBar: " + value); }
    }
}
