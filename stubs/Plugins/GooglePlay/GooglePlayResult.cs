// Stand-in for the Google Play games result types (GooglePlayResult, GP_LeaderboardResult,
// GooglePlayConnectionResult, GP_GamesStatusCodes).
public enum GP_GamesStatusCodes { STATUS_OK, STATUS_CLIENT_RECONNECT_REQUIRED }

/// <summary>
/// Only two status codes exist here, where Play Games reports many more.
/// </summary>
public class GooglePlayResult
{
    public GP_GamesStatusCodes response;
    public GooglePlayResult(GP_GamesStatusCodes response) { this.response = response; }
    public bool IsSucceeded { get { return response == GP_GamesStatusCodes.STATUS_OK; } }
    public bool isSuccess { get { return IsSucceeded; } }
}

public class GP_LeaderboardResult : GooglePlayResult
{
    public GPLeaderBoard Leaderboard;
    public GP_LeaderboardResult(GPLeaderBoard board, GP_GamesStatusCodes response) : base(response) { Leaderboard = board; }
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}
