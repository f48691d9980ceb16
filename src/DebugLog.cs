using UnityEngine;

public static class DebugLog
{
    public static void PlugIn(string message)
    {
        Debug.Log(message);
    }
}
