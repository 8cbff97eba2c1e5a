/*
 * Drives the options window and the mute buttons through the game host, then launches again to
 * check the choices were kept.
 */
using Xunit;

/// <summary>The options window and the mute buttons, kept at the next launch.</summary>
public class OptionsTests : HostFixture
{
    [Fact]
    public void TogglesAndMuteButtonsAreSavedOnCloseAndKeptAtNextLaunch()
    {
        Launch();
        Run("click Mute Audio");
        // The audio mute silences the sound-effect and ambient sources but not the music, and the
        // options window shows the audio toggle off to match.
        Assert.True(GameManager.Audio.SE1.mute && GameManager.Audio.SE4.mute && GameManager.Audio.BGS.mute);
        Assert.False(GameManager.Audio.BGM.mute);
        Run("click Options");
        Assert.Equal("off", Text("Toggle Audio Off"));
        Run("click Toggle Music", "click Toggle Vibrations", "click Close Options");
        Assert.True(GameManager.Audio.BGM.mute);

        Launch();
        Assert.True(GameManager.Audio.BGM.mute && GameManager.Audio.SE2.mute);
        Run("click Options");
        foreach (string off in new[] { "Audio", "Music", "Vibrations" })
            Assert.Equal("off", Text("Toggle " + off + " Off"));
        Assert.Equal("on", Text("Toggle Notifications On"));
        Assert.Equal("on", Text("Toggle Recording On"));
    }

    [Fact]
    public void MuteButtonAloneIsKeptAtNextLaunch()
    {
        Launch();
        // The music mute is kept even with no visit to the options window before quitting.
        Run("click Mute Music", "click Exit", "click Quit");
        Launch();
        Assert.True(GameManager.Audio.BGM.mute);
    }
}
