// A single run, its deaths, the result window with the continue offer and the return to the menu.
using System.Collections.Generic;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

public class SingleRunTests
{
    static GroundTileManager Course { get { return Object.FindObjectOfType<GroundTileManager>(); } }

    // The course is random; where a rule needs a kind of tile, the test lays it right ahead of the start.
    static void Ahead(GroundTileType t) { Course.GetGroundTile(4, 3).SetTileType(t, false); }

    [Fact]
    public void ARunOverTheCourseCollectsCoinsAndTheGoalBonusAndEndsInANewBest()
    {
        Game.Start();
        Game.Run("tap UI Root/MenuUI/PlayBtn", "wait 1");
        Assert.True(Game.Active("UI Root/TouchGuide"));

        // The start area (columns 0-7, rows 0-11) is all ground: go through one of its bonus tiles to its far corner.
        GroundTile bonus = Enumerable.Range(4, 4).SelectMany(x => Enumerable.Range(3, 9).Select(z => Course.GetGroundTile(x, z)))
            .First(t => t.itemType == GroundItemType.Bonus);
        int bx = bonus.columIndex_X, bz = bonus.rowInndex_Z;
        string route = new string('R', bx - 3) + new string('L', bz - 3) + new string('R', 7 - bx) + new string('L', 11 - bz);
        int coins = 0, x = 3, z = 3;
        foreach (char c in route)
        {
            if (c == 'R') x++; else z++;
            if (Course.GetGroundTile(x, z).itemType == GroundItemType.Bonus) coins++;
        }
        var shown = new HashSet<string>();
        Game.Run("tap UI Root/TouchGuide", "wait 0.3");
        for (int i = 0; i < route.Length; i++)
        {
            string dir = route[i] == 'R' ? "Right" : "Left";
            Game.Run(i % 2 == 0 ? "key " + dir + "Arrow" : "tap UI Root/TapPanel/Tap" + dir, "wait 0.25");
            foreach (UILabel l in GameObject.Find("UI Root/HUD").GetComponentsInChildren<UILabel>()) shown.Add(l.text);
        }
        Assert.Equal("62 / 0", Game.Text("UI Root/PlayUI/DistanceLbl"));
        Assert.Equal(0f, Game.Find<Transform>("UI Root/PlayUI/SpecialBar/Goal").localPosition.y);
        Assert.Equal(coins.ToString(), Game.Text("UI Root/CoinLbl"));
        Assert.Contains("+1", shown);
        Assert.Contains("50", shown);

        // Idling lets the wave rise until the sea takes the hero.
        Game.Run("wait 3");
        Assert.True(Game.Find<UIProgressBar>("UI Root/PlayUI/SpecialBar/WaveBar").value > 0.1f);
        Game.Run("wait 3.5");
        Assert.Equal("62", Game.Text("UI Root/ResultWindow/ResultLbl"));
        Assert.Equal("6", Game.Text("UI Root/ResultWindow/ContinueTimeBar/TimeLbl"));

        Game.Run("wait 8");
        Assert.False(Game.Active("UI Root/ResultWindow"));
        Assert.Equal("62", Game.Text("UI Root/MenuUI/HighScoreLbl"));
        Assert.Equal(coins, Singleton<GameDataManager>.Instance.coin);

        Game.Start(keepSaves: true);
        Assert.Equal("62", Game.Text("UI Root/MenuUI/HighScoreLbl"));
        Assert.Equal(coins.ToString(), Game.Text("UI Root/CoinLbl"));

        // Enemies wander.
        Dictionary<EnemyCharacterController, Vector3> enemies = Course.lSpawendEnemy.ToDictionary(e => e, e => e.ownTrans.position);
        Game.Run("wait 30");
        Assert.Contains(enemies, e => !e.Key.ownTrans.position.Equals(e.Value));
    }

    [Fact]
    public void EveryKindOfDeathOpensTheResultWindowAndEveryFourthReturnShowsAnAd()
    {
        Game.Start();
        Game.Play();
        var deaths = new (GroundTileType tile, float wait, string sound)[]
        {
            (GroundTileType.Empty, 2, "Falling Water"), (GroundTileType.MovingGround_Y, 5, "Water"),
            (GroundTileType.FixedObstacle, 1, ""), (GroundTileType.EnemySpawn, 1, ""), (GroundTileType.Ground, 7, "Timeup"),
        };
        foreach (var d in deaths)
        {
            Ahead(d.tile);
            string log = Game.Run("key RightArrow", "wait " + d.wait);
            Assert.Equal("1", Game.Text("UI Root/ResultWindow/ResultLbl"));
            foreach (string s in new[] { "Falling", "Water", "Timeup" })
                Assert.Equal(d.sound.Contains(s), log.Contains("play sound " + s));
            Game.Run("tap UI Root/ResultWindow/ToMenuBtn", "wait 2");
            Game.Play();
        }
        Assert.Single(Game.Log.Split('\n'), l => l.Trim() == "AndroidAdMobController.ShowInterstitialAd()");
    }

    [Fact]
    public void ContinueNeedsAHundredCoinsAndIsOfferedOncePerRun()
    {
        Game.Start();
        Game.Play();
        Ahead(GroundTileType.FixedObstacle);
        Game.Run("key RightArrow", "wait 1", "tap UI Root/ResultWindow/ContinueBtn", "wait 0.5");
        Assert.Equal("Not enough coins. Please charge coins.", Game.Text("UI Root/Toast/ToastLbl"));
        Assert.True(Game.Active("UI Root/ResultWindow/ContinueBtn"));

        Singleton<GameDataManager>.Instance.coin = 220;
        Game.Run("tap UI Root/ResultWindow/ContinueBtn", "wait 0.5", "key RightArrow", "wait 0.3");
        Assert.False(Game.Active("UI Root/ResultWindow"));
        Assert.Equal("120", Game.Text("UI Root/CoinLbl"));
        Assert.Equal("2 / 0", Game.Text("UI Root/PlayUI/DistanceLbl"));

        // A restart from the pause menu is a new run: its death offers the continue again.
        Game.Run("tap UI Root/PlayUI/PauseBtn", "tap UI Root/PauseMenu/RestartBtn", "wait 1");
        Ahead(GroundTileType.FixedObstacle);
        Game.Run("key RightArrow", "wait 1");
        Assert.True(Game.Active("UI Root/ResultWindow/ContinueTimeBar"));
        Game.Run("tap UI Root/ResultWindow/ContinueBtn", "wait 0.5", "key RightArrow", "wait 0.3");
        Assert.Equal("20", Game.Text("UI Root/CoinLbl"));

        // The next death goes to the menu without the offer.
        Game.Run("wait 7");
        Assert.False(Game.Active("UI Root/ResultWindow"));
        Assert.Equal("2", Game.Text("UI Root/MenuUI/LastScoreLbl"));
        Assert.False(Game.Active("UI Root/TapPanel"));

        // On a later result window the back key goes to the menu; it is not the last run's continue.
        Game.Play();
        Ahead(GroundTileType.FixedObstacle);
        Game.Run("key RightArrow", "wait 1", "key Escape", "wait 3");
        Assert.False(Game.Active("UI Root/ResultWindow"));
        Assert.False(Game.Active("UI Root/TapPanel"));
        Assert.Equal("20", Game.Text("UI Root/CoinLbl"));
    }

    // Moving tiles move their tile root from its rest on the cell; a column is laid against the tiles of the one before
    // it in the same global row, so past its first rows a tile that an x-moving tile slides into is never made ground.
    [Fact]
    public void CourseRulesKeepMovingTilesOnTheirCellsAndTheirWayClear()
    {
        Game.Start();
        Ahead(GroundTileType.MovingGround_X);
        Game.Run("wait 4");
        GroundTile moving = Course.GetGroundTile(4, 3);
        Assert.InRange(moving.tileRoot.position.x, 4f, 5f);
        Assert.Equal(3f, moving.tileRoot.position.z);
        Assert.Same(moving, Course.GetGroundTile(4f, 2.9f));

        for (int n = 0; n < 300; n++)
        {
            Course.CharacterRightMove();
            var prev = Course.lRowTileData[Course.lRowTileData.Count - 2];
            var cur = Course.lRowTileData[Course.lRowTileData.Count - 1];
            for (int k = 3; k < cur.lTiles.Count; k++)
            {
                int p = cur.startRowIndex + k - prev.startRowIndex;
                if (p < prev.lTiles.Count && prev.lTiles[p].tileType == GroundTileType.MovingGround_X)
                    Assert.NotEqual(GroundTileType.Ground, cur.lTiles[k].tileType);
            }
        }
    }
}
