// The pause menu and the back key.
using UnityEngine;
using Xunit;

/// <summary>
/// Both tests start a fresh game with Game.Start, drive it with Game.Run scripts of taps, keys and
/// waits, and check the UI by object path.
/// </summary>
public class PauseTests
{
    [Fact]
    public void PauseStopsTimeAndResumeCountsDownRestartAndToMenuWork()
    {
        Game.Start();
        Game.Play();
        // The six-second wait passes while paused, and the wave bar still reads 0 afterwards, so a
        // paused run does not advance the wave.
        Game.Run("tap UI Root/PlayUI/PauseBtn", "wait 6");
        Assert.True(Game.Active("UI Root/PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Game.Find<UIProgressBar>("UI Root/PlayUI/SpecialBar/WaveBar").value);

        // Half a second after Resume the countdown shows 3, and a second later it shows 2, so it
        // changes digit once per second.
        Game.Run("tap UI Root/PauseMenu/ResumeBtn", "wait 0.5");
        Assert.Equal("3", Game.Find<UISprite>("UI Root/ResumeCounter").spriteName);
        Game.Run("wait 1");
        Assert.Equal("2", Game.Find<UISprite>("UI Root/ResumeCounter").spriteName);
        // By 3.5 s the countdown is gone and time runs again, so the single RightArrow step counts
        // as distance 1.
        Game.Run("wait 2", "key RightArrow", "wait 0.3");
        Assert.False(Game.Active("UI Root/ResumeCounter"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1 / 0", Game.Text("UI Root/PlayUI/DistanceLbl"));

        // Restart is a fresh run: the distance goes back to 0 and the hero returns to its start
        // cell at (3, 1, 3).
        Game.Run("tap UI Root/PlayUI/PauseBtn", "tap UI Root/PauseMenu/RestartBtn", "wait 1");
        Assert.False(Game.Active("UI Root/PauseMenu"));
        Assert.Equal("0 / 0", Game.Text("UI Root/PlayUI/DistanceLbl"));
        Assert.Equal(new Vector3(3, 1, 3), Object.FindObjectOfType<MyCharacterController>().ownTrans.position);

        // Leaving for the menu while paused must also set timeScale back from the paused 0 to 1.
        Game.Run("tap UI Root/PlayUI/PauseBtn", "tap UI Root/PauseMenu/ToMenuBtn", "wait 2");
        Assert.False(Game.Active("UI Root/PauseMenu"));
        Assert.False(Game.Active("UI Root/PlayUI/PauseBtn"));
        Assert.False(Game.Active("UI Root/TapPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheBackKeyClosesTheTopmostStepFirstAndAtTheBottomAsksToQuit()
    {
        Game.Start();
        // The open option window is the top step, so the first Escape only closes it and the quit
        // window stays shut.
        Game.Run("tap UI Root/MenuUI/OptionBtn", "wait 0.5", "key Escape", "wait 0.5");
        Assert.False(Game.Active("UI Root/OptionWindow"));
        Assert.False(Game.Active("UI Root/QuitWindow"));
        Game.Run("key Escape", "wait 0.5");
        Assert.True(Game.Active("UI Root/QuitWindow"));
        Game.Run("key Escape", "wait 0.5");
        Assert.False(Game.Active("UI Root/QuitWindow"));

        // In a run it pauses, in the pause menu it resumes, and during the countdown it does nothing.
        Game.Play();
        Game.Run("key Escape", "wait 0.5");
        Assert.True(Game.Active("UI Root/PauseMenu"));
        Game.Run("key Escape", "wait 0.5");
        Assert.False(Game.Active("UI Root/PauseMenu"));
        Assert.True(Game.Active("UI Root/ResumeCounter"));
        // This Escape comes during the countdown and is ignored; three seconds later the run plays
        // with no pause menu.
        Game.Run("key Escape", "wait 3");
        Assert.False(Game.Active("UI Root/PauseMenu"));
        Assert.False(Game.Active("UI Root/QuitWindow"));
        Assert.Equal(1f, Time.timeScale);

        // Escape pauses the run and the menu button leaves it. A later Escape at the menu then
        // opens the quit window, whose button sets Host.QuitRequested.
        Game.Run("key Escape", "tap UI Root/PauseMenu/ToMenuBtn", "wait 2", "key Escape", "wait 0.5", "tap UI Root/QuitWindow/QuitBtn", "wait 1");
        Assert.True(Host.QuitRequested);
    }
}
