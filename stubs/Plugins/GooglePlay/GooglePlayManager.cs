// Stand-in for the Google Play games services (GooglePlayManager): the signed-in player, players and friends
// from StubData/players.json, leaderboards and achievements kept in memory; requests are logged and their
// results raised on the next frame. Calls made while not connected fail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };
    public static event Action<GP_LeaderboardResult> ActionScoresListLoaded = delegate { };
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded = delegate { };
    public static event Action<GooglePlayResult> ActionFriendsListLoaded = delegate { };

    public static string MyPlayerId;
    static Dictionary<string, GooglePlayerTemplate> players;
    static List<string> fileFriends = new List<string>();
    static Dictionary<string, long> otherScores = new Dictionary<string, long>();
    static Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
    static List<string> achievements = new List<string>();

    public List<string> friendsList = new List<string>();

    static GooglePlayManager() { LoadData(); }

    static void LoadData()
    {
        players = new Dictionary<string, GooglePlayerTemplate>();
        using var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StubData", "players.json")));
        var root = doc.RootElement;
        MyPlayerId = root.GetProperty("me").GetString();
        foreach (var p in root.GetProperty("players").EnumerateArray())
        {
            var gp = new GooglePlayerTemplate(p.GetProperty("id").GetString(), p.GetProperty("name").GetString(), p.GetProperty("icon").GetBoolean());
            players[gp.playerId] = gp;
        }
        fileFriends = root.GetProperty("friends").EnumerateArray().Select(f => f.GetString()).ToList();
        otherScores = root.GetProperty("scores").EnumerateObject().ToDictionary(s => s.Name, s => s.Value.GetInt64());
    }

    static bool Connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

    public GooglePlayerTemplate player { get { return Connected ? players[MyPlayerId] : null; } }

    public GooglePlayerTemplate GetPlayerById(string playerId)
    {
        GooglePlayerTemplate p;
        return playerId != null && players.TryGetValue(playerId, out p) ? p : null;
    }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        GPLeaderBoard b;
        return boards.TryGetValue(leaderboardId, out b) ? b : null;
    }

    static GPLeaderBoard Board(string id)
    {
        if (!boards.ContainsKey(id)) boards[id] = new GPLeaderBoard(id, otherScores);
        return boards[id];
    }

    static GP_GamesStatusCodes Status { get { return Connected ? GP_GamesStatusCodes.STATUS_OK : GP_GamesStatusCodes.STATUS_CLIENT_RECONNECT_REQUIRED; } }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        Debug.Log("GooglePlayManager.SubmitScoreById(" + leaderboardId + ", " + score + ")" + (Connected ? "" : ": not connected"));
        GPLeaderBoard b = null;
        if (Connected)
        {
            b = Board(leaderboardId);
            long best;
            if (!b.scores.TryGetValue(MyPlayerId, out best) || score > best) b.scores[MyPlayerId] = score;
        }
        var r = new GP_LeaderboardResult(b, Status);
        this.Later(() => ActionScoreSubmited(r));
    }

    /// <summary>
    /// span, collection and maxResults are ignored and the whole board comes back, where Play Games
    /// returns at most maxResults scores around the player.
    /// </summary>
    public void LoadPlayerCenteredScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
    {
        Debug.Log("GooglePlayManager.LoadPlayerCenteredScores(" + leaderboardId + ", " + span + ", " + collection + ", " + maxResults + ")");
        var r = new GP_LeaderboardResult(Connected ? Board(leaderboardId) : null, Status);
        this.Later(() => ActionScoresListLoaded(r));
    }

    /// <summary>
    /// Logs the ranking instead of opening the Play Games leaderboard screen: scores 500, 300 and
    /// 300 log ranks 1, 2 and 2.
    /// </summary>
    public void ShowLeaderBoardById(string leaderboardId)
    {
        if (!Connected) { Debug.Log("GooglePlayManager.ShowLeaderBoardById(" + leaderboardId + "): not connected"); return; }
        Debug.Log("GooglePlayManager.ShowLeaderBoardById(" + leaderboardId + "): " + string.Join(", ",
            Board(leaderboardId).Ranked().Select(s => s.Rank + ". " + GetPlayerById(s.PlayerId).name + " " + s.LongScore)));
    }

    /// <summary>
    /// Unlocks live only in memory for this run and reach no server.
    /// </summary>
    public void UnlockAchievementById(string achievementId)
    {
        Debug.Log("GooglePlayManager.UnlockAchievementById(" + achievementId + ")" + (Connected ? "" : ": not connected"));
        if (Connected && !achievements.Contains(achievementId)) achievements.Add(achievementId);
    }

    /// <summary>
    /// Logs the unlocked list instead of opening the achievements screen.
    /// </summary>
    public void ShowAchievementsUI()
    {
        Debug.Log("GooglePlayManager.ShowAchievementsUI()" + (Connected ? ": unlocked [" + string.Join(", ", achievements) + "]" : ": not connected"));
    }

    public void LoadFriends()
    {
        Debug.Log("GooglePlayManager.LoadFriends()" + (Connected ? "" : ": not connected"));
        var r = new GooglePlayResult(Status);
        this.Later(() =>
        {
            if (r.IsSucceeded) friendsList = new List<string>(fileFriends);
            ActionFriendsListLoaded(r);
        });
    }


    public static void TestReset()
    {
        boards.Clear();
        achievements.Clear();
    }
}
