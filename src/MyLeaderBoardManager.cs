/*
 * Connects to Google Play Games automatically on start if an earlier session connected, and
 * remembers a successful connection in ES2. It submits a score to leaderboardId whenever a
 * connection succeeds. OpenLeaderUI opens that leaderboard's screen.
 */
using UnityEngine;
using SA.Google.Games;
using SA.Google;
using SA.Common.Pattern;

public class MyLeaderBoardManager : Singleton<MyLeaderBoardManager>
{
    public string leaderboardId = "YOUR_LEADERBOARD_ID";

    SaveConfig sConfig;

    bool isGPConnect;

    string sTagGPConnection = "sTagGPConnection";

    void Start()
    {
        sConfig = Singleton<SaveConfig>.Instance;

        // Subscribed before the Connect call below, so the result of the automatic connection is
        // received.
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;


        GooglePlayManager.ActionScoreSubmited += OnScoreSbumitted;
        GooglePlayManager.ActionScoresListLoaded += ActionScoreRequestReceived;

        sTagGPConnection = sConfig.MakeTagDefaultFileName_DefaultPass(sTagGPConnection);
        if (ES2.Exists(sTagGPConnection))
        {
            isGPConnect = ES2.Load<bool>(sTagGPConnection);

            // Only a stored true triggers the connect; other players can connect elsewhere, for
            // example through AchievementManager.ShowAchievementUI.
            if (isGPConnect == true)
                Singleton<GooglePlayConnection>.Instance.Connect();
        }
        else
        {
            isGPConnect = false;
            // First run stores false so later launches find the tag.
            ES2.Save(isGPConnect, sTagGPConnection);
        }
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        // A failure leaves the stored flag unchanged, so a player who connected once keeps
        // auto-connecting.
        if (result.IsSuccess)
        {
            isGPConnect = true;
            ES2.Save(isGPConnect, sTagGPConnection);

            SubmitAllScore();
        }
    }

    void OnPlayerConnected()
    {
        SubmitAllScore();
    }

    void OnPlayerDisconnected()
    {
    }

    private void OnScoreSbumitted(GP_LeaderboardResult result)
    {
    }

    private void ActionScoreRequestReceived(GP_LeaderboardResult obj)
    {
    }

    void SubmitAllScore()
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
            return;

        // Sends a fixed score of 0 to leaderboardId.
        Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardId, 0);
    }

    public void OpenLeaderUI()
    {
        // Called without a connection check, unlike SubmitAllScore.
        Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(leaderboardId);
    }
}
