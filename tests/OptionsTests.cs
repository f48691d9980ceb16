// The options window, its sound switches, the language and the rate and account buttons
// (its version label is read by LaunchTests, its closing by Escape by PauseTests).
using UnityEngine;
using Xunit;

public class OptionsTests
{
    const string Win = "UI Root/OptionWindow/";

    [Fact]
    public void OptionsMuteChooseTheLanguageReachTheServicesAndSurviveARestart()
    {
        // The device language is French, so the texts start in French.
        Game.Start(language: SystemLanguage.French);
        Game.Run("tap UI Root/MenuUI/OptionBtn", "wait 0.5");
        Assert.Equal("Merci de nous noter", Game.Text(Win + "RateBtn/RateLbl"));
        Assert.Equal("French", Game.Text(Win + "LanguagePopup/Lbl"));
        Assert.True(Game.Active(Win + "MusicBtn/On"));

        string log = Game.Run("tap " + Win + "MusicBtn", "tap " + Win + "EffectBtn", "tap " + Win + "RateBtn", "tap " + Win + "AccountBtn");
        // Carriage returns are dropped so that this two-line match holds on any platform; the
        // music tap mutes the playlists before pausing the playlist.
        Assert.Contains("MasterAudio: playlists muted\nMasterAudio: pause playlist", log.Replace("\r", ""));
        Assert.Contains("MasterAudio: mixer muted", log);
        Assert.Contains("Application.OpenURL: market://details?id=game.hop", log);
        Assert.Contains("GooglePlusAPI.ClearDefaultAccount()", log);
        Assert.False(Game.Active(Win + "MusicBtn/On"));
        Assert.False(Game.Active(Win + "EffectBtn/On"));

        // The choice takes effect within 0.3 seconds.
        Game.Run("select LanguagePopup German", "wait 0.3");
        Assert.Equal("Bitte bewerte uns", Game.Text(Win + "RateBtn/RateLbl"));
        Game.Run("tap " + Win + "OptionCloseBtn", "wait 0.5");
        Assert.False(Game.Active("UI Root/OptionWindow"));

        // The mutes and the German choice come back on the next launch, even though the device
        // language is still French.
        Game.Start(keepSaves: true);
        Game.Run("tap UI Root/MenuUI/OptionBtn", "wait 0.5");
        Assert.False(Game.Active(Win + "MusicBtn/On"));
        Assert.False(Game.Active(Win + "EffectBtn/On"));
        Assert.Equal("Bitte bewerte uns", Game.Text(Win + "RateBtn/RateLbl"));
        Assert.Equal("German", Game.Text(Win + "LanguagePopup/Lbl"));
    }
}
