// Stand-in services' shared plumbing: the test hook that puts the remote services' state (sign-in,
// leaderboards, achievements, billing, the open rate dialog, the audio mutes) back to a fresh start, and
// Later, which raises a service's answer on the next frame.
using System;
using System.Collections;
using UnityEngine;

public static class StubServices
{
    public static void Reset()
    {
        GooglePlayConnection.TestReset();
        GooglePlayManager.TestReset();
        AndroidInAppPurchaseManager.TestReset();
        AndroidRateUsPopUp.Last = null;
        DarkTonic.MasterAudio.MasterAudio.TestReset();
    }

    internal static void Later(this MonoBehaviour service, Action answer) { service.StartCoroutine(NextFrame(answer)); }

    static IEnumerator NextFrame(Action answer) { yield return null; answer(); }
}
