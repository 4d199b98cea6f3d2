using UnityEngine;
using Xunit;

/// <summary>
/// The start: the splash scenes on the way to the main menu and its music.
/// </summary>
public class BootTests
{
    [Fact]
    public void StartPassesTheSplashScenesToTheMainMenuAndItsMusic()
    {
        Play.Start();
        Assert.StartsWith("Scene GameSplashOutro", Play.Run("wait 1", "screen"));
        string menu = Play.Run("wait 29", "screen");
        Assert.StartsWith("Scene MainMenu", menu);
        Assert.Contains("versionDisplay \"v1.0.0b\"", menu);
        AudioSource music = SoundController.instance.GetComponentsInChildren<AudioSource>()[1];
        Assert.True(music.isPlaying);
        Assert.Equal("Move_Ya", music.clip.name);
    }
}
