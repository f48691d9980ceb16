/*
 * Plays the click sound and opens the leaderboard for the configured game mode.
 */
using UnityEngine;
using SA.Common.Pattern;

public class OpenLeaderboardBtn : MonoBehaviour
{
    public GameMode game;
    void OnClick()
    {
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        Singleton<ScoreRankingManager>.Instance.OpenLeaderBoard(game);
    }
}
