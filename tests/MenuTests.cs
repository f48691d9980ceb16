// Rankings and achievements, sharing and pages, the rate prompt, first-run tips, the level
// button and the scenery (the texts floating over the hero are read by SingleRunTests).
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own launch through Game.Start, so no state carries over from another test
/// except through keepSaves.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Path prefix of the main menu panel, joined to button and label names below.
    /// </summary>
    const string Menu = "UI Root/MenuUI/";

    // A run of n hops along the course (the side a player sees it go), then its end: the result window, and the menu.
    static string Run(int hops, bool toMenu = true)
    {
        // Play taps the play button and passes the touch guide when it shows, so the hops below
        // start on a running course.
        string log = Game.Play();
        GroundTileManager tiles = Object.FindObjectOfType<GroundTileManager>();
        Transform hero = Object.FindObjectOfType<MyCharacterController>().transform;
        for (int i = 0; i < hops; i++)
        {
            // Both candidate tiles are looked up again on each hop from the hero's current x and
            // z, so every choice follows the hero's position after the previous hop and its 0.3
            // second wait.
            GroundTile right = tiles.GetNextGroundTile(true, true, hero.position.x, hero.position.z);
            GroundTile left = tiles.GetNextGroundTile(true, false, hero.position.x, hero.position.z);
            // The side whose tile scores higher under Safe is tapped, and a tie goes left: an
            // obstacle on the right (1) and a path tile on the left (3) gives TapLeft.
            log += Game.Run("tap UI Root/TapPanel/" + (Safe(right) > Safe(left) ? "TapRight" : "TapLeft"), "wait 0.3");
        }
        // Seven seconds without taps must be enough for the run to end, because the result window
        // is asserted right after.
        log += Game.Run("wait 7");
        Assert.True(Game.Active("UI Root/ResultWindow"));
        // With toMenu false the result window stays open, so the caller can read labels such as
        // the best score from it.
        return toMenu ? log + Game.Run("tap UI Root/ResultWindow/ToMenuBtn", "wait 2") : log;
    }

    /// <summary>
    /// Ranks a tile for hopping: 0 for no tile, an empty tile or background, 1 for a fixed obstacle
    /// or enemy, 3 for a path tile, and 2 for any other tile.
    /// </summary>
    static int Safe(GroundTile t)
    {
        if (t == null || t.tileType == GroundTileType.Empty || t.tileType == GroundTileType.Background) return 0;
        return t.itemType == GroundItemType.FixedObstacle || t.itemType == GroundItemType.Enemy ? 1 : t.isPath ? 3 : 2;
    }

    [Fact]
    public void LeaderboardSignsInFirstANewBestIsRankedAndUnlocksAndSignInIsRemembered()
    {
        Game.Start();
        string log = Game.Run("tap " + Menu + "LeaderboardBtn");
        Assert.Contains("GooglePlayConnection.Connect()", log);
        Assert.DoesNotContain("ShowLeaderBoardById", log);
        // The connection comes first, and the board is only shown once a tenth of a second has
        // run.
        Assert.Contains("ShowLeaderBoardById(leaderboard_single)", Game.Run("wait 0.1"));
        Assert.Equal("5", Game.Text(Menu + "SingleRankLbl"));

        // The score of 63 follows from the course seeded in Game.Start and from the hop choices,
        // so changing Safe or the hop count changes the numbers asserted below.
        log = Run(13);
        Assert.Contains("SubmitScoreById(leaderboard_single, 63)", log);
        Assert.Equal("63", Game.Text(Menu + "HighScoreLbl"));
        Assert.Equal("3", Game.Text(Menu + "SingleRankLbl"));
        // 63 passes the thresholds for achievement_10 and achievement_50 but not achievement_100.
        Assert.Contains("UnlockAchievementById(achievement_10)", log);
        Assert.DoesNotContain("UnlockAchievementById(achievement_100)", log);
        Assert.Contains("unlocked [achievement_10, achievement_50]", Game.Run("tap " + Menu + "AchievementBtn"));
        // A second run with no hops scores less, and the best label still shows the earlier 63.
        Run(0, false);
        Assert.Equal("63", Game.Text("UI Root/ResultWindow/Best/BestLbl"));

        Game.Start(keepSaves: true);
        // The second launch connects again without the leaderboard button being tapped, because
        // the earlier sign-in was saved.
        Assert.Contains("GooglePlayConnection.Connect()", Game.Log);
        Assert.Equal("63", Game.Text(Menu + "HighScoreLbl"));
    }

    [Fact]
    public void ShareStoreAndSocialPagesAndMoreGames()
    {
        Game.Start();
        Assert.Contains("StartShareIntent(This is Awesome Game, https://play.google.com/store/apps/details?id=game.hop, )", Game.Run("tap " + Menu + "ShareBtn"));
        string icons = Game.Run("show " + Menu + "MoreGameBtn");
        Assert.Contains("Icon1 sprite game_", icons);
        Assert.NotEqual(icons, Game.Run("wait 10", "show " + Menu + "MoreGameBtn", "wait 10", "show " + Menu + "MoreGameBtn"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=hop.games", Game.Run("tap " + Menu + "MoreGameBtn"));
        Game.Run("tap " + Menu + "OptionBtn", "wait 1");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=game.hop", Game.Run("tap UI Root/OptionWindow/StorePageBtn"));
        Assert.Contains("OpenURL: https://www.facebook.com/game.hop", Game.Run("tap UI Root/OptionWindow/FacebookPageBtn"));
        Game.Run("tap UI Root/OptionWindow/OptionCloseBtn", "wait 1");
        Run(0, false);
        // The screenshot share only goes out after a short wait, and its last argument names an
        // image.
        Assert.Contains("StartShareIntent(Hello Share Intent, https://play.google.com/store/apps/details?id=game.hop, image ", Game.Run("tap UI Root/ResultWindow/ScreenshotBtn", "wait 0.1"));
    }

    // The fifth result window asks once; "remind" lets it ask on the next launch, an answer ends it for good.
    [Fact]
    public void RatePromptAfterFiveResultsUntilAnswered()
    {
        Game.Start();
        // The first four results show no prompt, and the fifth does.
        for (int i = 0; i < 4; i++) Assert.DoesNotContain("AndroidRateUsPopUp.Create", Run(0));
        Assert.Contains("AndroidRateUsPopUp.Create(Please rate us, ", Run(0));
        // REMIND answers the prompt, and no further prompt appears during the same launch.
        Game.Run("rate REMIND");
        Assert.DoesNotContain("AndroidRateUsPopUp.Create", Run(0));
        Game.Start(keepSaves: true);
        // On the next launch the prompt comes at the first result, since the count is already past
        // five.
        Assert.Contains("AndroidRateUsPopUp.Create", Run(0));
        Game.Run("rate RATED");
        // After RATED, a later launch never asks again.
        Game.Start(keepSaves: true);
        Assert.DoesNotContain("AndroidRateUsPopUp.Create", Run(0));
    }

    [Fact]
    public void TipsShowOnTheFirstLaunchOnlyAndHide()
    {
        Game.Start();
        Assert.Equal("Tap to start", Game.Text(Menu + "PlayTipPos/PlayTip(Clone)/TipLbl"));
        Assert.True(Game.Active(Menu + "ShopTipPos/ShopTip(Clone)"));
        // The play tip hides by itself within five seconds.
        Game.Run("wait 5");
        Assert.False(Game.Active(Menu + "PlayTipPos/PlayTip(Clone)"));
        Game.Start(keepSaves: true);
        // The show command lists the menu's children, and none of them is a tip on a second
        // launch.
        Assert.DoesNotContain("Tip(Clone)", Game.Run("show " + Menu));
    }

    [Fact]
    public void LevelButtonFadesAndTheSceneryMoves()
    {
        Game.Start();
        // The home button covers the screen with the loading screen within 0.2 seconds, and it is
        // gone about a second later.
        Assert.Contains("LoadingScreen sprite", Game.Run("tap " + Menu + "HomeBtn", "wait 0.2", "show UI Root/LoadingScreen"));
        Assert.Contains("no object", Game.Run("wait 1", "show UI Root/LoadingScreen"));
        string scenery = Game.Run("show SkinBackgroundManager");
        Assert.Contains("DefaultSkin/Cloud", scenery);
        Assert.Contains("DefaultSkin/Island", scenery);
        Assert.DoesNotContain("WinterSkin/", scenery);
        // Each get command reads a field through an object path, a component and a member chain.
        string sea = "get Sea/Water MyMaterialTextureOffset.mat.mainTextureOffset", bend = "get CurvedWorld CurvedWorld_Controller._V_CW_Bend_X";
        Assert.Contains("_V_CW_Bend_X = 0", Game.Run(bend));
        // The sea's texture offset changes over one second, so the water scrolls.
        Assert.NotEqual(Game.Run(sea), Game.Run("wait 1", sea));
        // Thirty-two seconds later the world bend has moved from 0 to -4, and a sound marks the
        // change.
        Assert.Contains("_V_CW_Bend_X = -4", Game.Run("wait 32", bend));
        Assert.Contains("play sound ChangeCurve", Game.Log);

        // The skin buttons swap the scenery.
        scenery = Game.Run("tap " + Menu + "OptionBtn", "wait 0.5", "tap UI Root/OptionWindow/WinterSkinBtn", "show SkinBackgroundManager");
        Assert.Contains("WinterSkin/Iceberg", scenery);
        Assert.DoesNotContain("DefaultSkin/", scenery);
        Assert.Contains("DefaultSkin/Island", Game.Run("tap UI Root/OptionWindow/DefaultSkinBtn", "show SkinBackgroundManager"));

        // Reloading the current level covers and uncovers the screen the same way.
        Singleton<MenuController>.Instance.ReloadLevelScene();
        Assert.Contains("LoadingScreen sprite", Game.Run("wait 0.2", "show UI Root/LoadingScreen"));
        Assert.Contains("no object", Game.Run("wait 1", "show UI Root/LoadingScreen"));

        // A second tap before the fade is over still ends it once.
        Game.Run("tap " + Menu + "HomeBtn", "wait 0.1", "tap " + Menu + "HomeBtn");
        string log = Game.Run("wait 2", "show UI Root/LoadingScreen");
        // Exactly one line may announce the playlist fade, even though the home button was tapped
        // twice; lines still ending in a carriage return still match.
        Assert.Single(log.Split('\n'), l => l.Contains("fade playlist to 1"));
        Assert.Contains("no object", log);
    }
}
