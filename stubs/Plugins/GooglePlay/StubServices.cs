// Stand-in services' test hook: puts the remote services' state (sign-in, leaderboards, achievements,
// billing, the open rate dialog, the audio mutes) back to a fresh start.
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
}
