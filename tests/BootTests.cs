using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start (issue 4): the splash scenes on the way to the main menu, its music and its buttons.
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

    [Fact]
    public void MenuButtonsLoadGameplayTheDeckBuilderAndTheChosenTutorial()
    {
        Play.Start();
        Play.Run("wait 30", "click PlayButton", "wait 1");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene((int)SceneType.MainMenu);
        Play.Run("wait 1", "click DeckBuilderButton", "wait 1");
        Assert.Equal("DeckBuilder", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene((int)SceneType.MainMenu);
        Play.Run("wait 1", "click gainTutorialButton", "wait 1");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.Equal("gain", Object.FindObjectOfType<BeginTutorial>().stringType);
    }

    [Fact]
    public void EveryResourceTheScriptsLoadByNameIsNextToTheProgram()
    {
        Play.NewDataFolder();
        foreach (CardName card in CardFactory.cardsAvailableForPlay)
        {
            Assert.NotNull(CardFactory.LoadSprite(EnumHelper.GetCardFilename(card)));
        }
        foreach (AdData ad in XMLAdvertising.GetAdEntries())
        {
            Assert.NotNull(Resources.Load((ad.type == AdType.Image ? "AdImages/" : "AdVideos/") + ad.filename));
        }
        foreach (string clip in new[] { "draw", "draw4", "discard", "boop", "success", "Fly_High", "Beat_your_Competition", "Move_Ya" })
        {
            Assert.NotNull(AudioLoader.GetAudioFromName(clip));
        }
        foreach (string avatar in XMLAI.GetAINames().Append("Mascot2.0"))
        {
            Assert.NotNull(Resources.Load<Sprite>("Images/Avatars/" + avatar));
        }
        Assert.NotNull(EnumHelper.GetStatusSprite(InputStatus.Error));
    }
}
