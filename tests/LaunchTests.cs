// The launch from the splash to the menu, and the first launch being recorded.
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void SplashLeadsToTheMenuAndASecondLaunchFindsTheFirst()
    {
        Game.Start();
        Assert.Equal("0", Game.Text("UI Root/CoinLbl"));
        Assert.Equal("0", Game.Text("UI Root/MenuUI/HighScoreLbl"));
        Assert.Equal("0", Game.Text("UI Root/MenuUI/MultiScoreLbl"));
        Assert.Equal("ver 1", Game.Text("UI Root/MenuUI/VersionLbl"));
        Assert.True(Object.FindObjectOfType<MasterGameManager>().isFirstPlay);

        Game.Start(keepSaves: true);
        Assert.False(Object.FindObjectOfType<MasterGameManager>().isFirstPlay);
    }
}
