// Stand-in for a Google Play games leaderboard (GPLeaderBoard, GPScore, GPBoardTimeSpan, GPCollectionType):
// the others' fixed scores from StubData/players.json plus the local player's best, ranked.
using System.Collections.Generic;
using System.Linq;

public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL }

public class GPScore
{
    public string PlayerId;
    public long LongScore;
    public int Rank;
}

public class GPLeaderBoard
{
    public string Id;
    public Dictionary<string, long> scores;

    public GPLeaderBoard(string id, Dictionary<string, long> others) { Id = id; scores = new Dictionary<string, long>(others); }

    public List<GPScore> Ranked()
    {
        return scores.Select(kv => new GPScore { PlayerId = kv.Key, LongScore = kv.Value, Rank = 1 + scores.Values.Count(v => v > kv.Value) })
            .OrderBy(s => s.Rank).ThenBy(s => s.PlayerId).ToList();
    }

    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection)
    {
        return Ranked().Find(s => s.PlayerId == GooglePlayManager.MyPlayerId);
    }
}
