/*
 * Shows the saved high score for one game mode and refreshes it on enable and whenever
 * ScoreRankingManager reports a change.
 */
using UnityEngine;
using SA.Common.Pattern;

public class ScoreRetrive : MonoBehaviour 
{
    public GameMode game;
    public UILabel scoreLbl;

    bool isStarted;
    void Start()
    {
        isStarted = true;
        // OnEnable skips its first call, which comes before Start, so Start sets the flag and
        // fills the label itself.
        OnEnable();
        Singleton<ScoreRankingManager>.Instance.OnChangeHighScore += OnChangeHighScore;
    }

    void OnEnable()
    {
        if (!isStarted)
            return;
        scoreLbl.text = Singleton<ScoreRankingManager>.Instance.GetHighScore(game).ToString();
    }

    void OnDestroy()
    {
        if (!Singleton<ScoreRankingManager>.IsDestroyed)
        {
            Singleton<ScoreRankingManager>.Instance.OnChangeHighScore -= OnChangeHighScore;
        }
    }

    void OnChangeHighScore(int index)
    {
        scoreLbl.text = Singleton<ScoreRankingManager>.Instance.GetHighScore(game).ToString();
    }
}
