// Stand-in for the plug-in's on-screen status bar (SA_StatusBar): logs the text it is given.
using UnityEngine;

public static class SA_StatusBar
{
    public static string text { set { Debug.Log("SA_StatusBar: " + value); } }
}
