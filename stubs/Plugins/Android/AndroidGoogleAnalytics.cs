// Stand-in for the Android Google Analytics plug-in: logs what it was asked to send.
using SA.Common.Pattern;
using UnityEngine;

public class AndroidGoogleAnalytics : Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking() { Debug.Log("AndroidGoogleAnalytics.StartTracking()"); }
    public void SendView(string screen) { Debug.Log("AndroidGoogleAnalytics.SendView(" + screen + ")"); }
    public void SendEvent(string category, string action, string label) { Debug.Log("AndroidGoogleAnalytics.SendEvent(" + category + ", " + action + ", " + label + ")"); }
    public void SendTiming(string category, long value) { Debug.Log("AndroidGoogleAnalytics.SendTiming(" + category + ", " + value + ")"); }
}
