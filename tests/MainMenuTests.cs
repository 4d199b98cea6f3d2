/*
 * Checks the main menu's profile and settings features by driving the menu with Play.Run and
 * reading the screen text, scene objects and the profile files in the run's folder. Menu starts
 * each test from a fresh folder, so profiles and balances begin empty. Some tests write profiles
 * directly through XML, or change the loaded player through ProfileManager, and then check that
 * the menu shows the change or that it reached disk.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's profile and settings jobs: signing in and out, the profile windows,
/// stats, settings and the cheat code.
/// </summary>
public class MainMenuTests
{
    /// <summary>
    /// Starts the program with a fresh folder and waits for the main menu.
    /// </summary>
    static string Menu()
    {
        string folder = Play.Start();
        Play.Run("wait 30");
        return folder;
    }

    static int SavedCurrency()
    {
        return XML.GetPlayerData("LocalPlayer").currentBalance;
    }

    [Fact]
    public void SignInOfflineCreatesTheLocalProfileReadsItBackAndSignOutClearsIt()
    {
        string folder = Menu();
        // Offline sign-in is the default here, and it creates LocalPlayer.xml with a balance of 0.
        string screen = Play.Run("click offlineSignInButton", "screen");
        Assert.Contains("headerProfileName \"LocalPlayer\"", screen);
        Assert.Contains("profileCurrency \"0\"", screen);
        Assert.True(File.Exists(Path.Combine(folder, "LocalPlayer.xml")));
        Assert.Contains("headerProfileName \"[No Player Profile Loaded]\"", Play.Run("click signOutButton", "screen"));
        // After sign-out the currency line is gone from the screen.
        Assert.DoesNotContain("profileCurrency", Play.Run("screen"));
        XML.CreateLocalPlayer("LocalPlayer", Color.red, 700, true, "Mascot2.0");
        // The profile is rewritten on disk with 700 while signed out, and signing in shows 700, so
        // the balance comes from the file.
        Assert.Contains("profileCurrency \"700\"", Play.Run("click offlineSignInButton", "screen"));
    }

    [Fact]
    public void CreateAProfileOfflineWithTheFormAfterItsEmptyNameError()
    {
        Menu();
        Play.Run("click SettingsButton", "set onlineToggle false", "click SettingsView/closeButton", "click createProfileButton");
        // With the online toggle off, the second page has no password field.
        Assert.DoesNotContain("playerPasswordInput", Play.Run("click nextPageButton", "screen"));
        // Submitting before a name is typed is refused with the empty-name error.
        Assert.Contains("Invalid player name - cannot be empty", Play.Run("click submitButton", "screen"));
        Play.Run("click prevPageButton", "type playerNameInput/inputField Ann", "set greenSlider 0.5", "click nextPageButton", "click submitButton");
        Assert.Contains("headerProfileName \"LocalPlayer\"", Play.Run("screen"));
        Assert.Null(Host.Find("ProfileCreatorView"));
        // The typed name is Ann, yet the only profile created is LocalPlayer.
        Assert.Equal(new[] { "LocalPlayer" }, XML.GetPlayerNames());
    }

    [Fact]
    public void CreateAProfileOnlineSaysWhenTheNewProfileCannotBeLoaded()
    {
        Menu();
        // The online toggle is still on by default, so this form asks for a password and three
        // answers.
        Play.Run("click createProfileButton", "type playerNameInput/inputField Ann", "click nextPageButton", "type playerPasswordInput/inputField pw");
        Play.Run("type playerPasswordVerifyInput/inputField pw", "type question1/inputField a", "type question2/inputField b", "type question3/inputField c");
        string screen = Play.Run("click submitButton", "screen");
        // The submit fails with a load error, and the header stays signed out.
        Assert.Contains("errorMessage \"Profile could not be loaded. Please try again.", screen);
        Assert.Contains("headerProfileName \"[No Player Profile Loaded]\"", screen);
    }

    [Fact]
    public void CreatingTheProfileAgainShowsThatItExists()
    {
        Menu();
        Play.Run("click offlineSignInButton", "click SettingsButton", "set onlineToggle false", "click createProfileButton");
        // LocalPlayer already exists from the sign-in above, so submitting the form again is
        // refused even though the name typed is Bo.
        string screen = Play.Run("type playerNameInput/inputField Bo", "click nextPageButton", "click submitButton", "screen");
        Assert.Contains("errorMessage \"Player name already exists on this machine.\"", screen);
    }

    [Fact]
    public void PickAProfileFromTheOfflineList()
    {
        Menu();
        foreach (string name in new[] { "Ann", "Bea", "Cy" })
        {
            XML.CreateLocalPlayer(name, Color.red, 40, false, "Mascot2.0");
        }
        // Called before opening the list, which must then show no profile named Bot.
        XMLAI.GetAINames();
        string list = Play.Run("click loadProfileButton", "screen");
        Assert.Contains("  buttonListWindow\n", list);
        Assert.DoesNotContain("Bot", list);
        // Piece 0 is the text before the first button, so piece 2 starts with the second button's
        // name; that name must be the one loaded by clicking the second button.
        string second = list.Split("ProfileButton(Clone) \"")[2].Split('"')[0];
        string screen = Play.Run("click ProfileButton(Clone)#2", "screen");
        Assert.Contains("headerProfileName \"" + second + "\"", screen);
        Assert.Contains("profileCurrency \"40\"", screen);
        Assert.Null(Host.Find("ProfileOfflineLoginView"));
    }

    [Fact]
    public void OnlineWrongSignInsAreRefusedAndTheThirdHidesTheButtonForASecond()
    {
        Menu();
        Play.Run("click onlineSignInButton", "type usernameInput/inputField bob", "type passwordInput/inputField pw");
        Assert.Contains("errorText \"Invalid credentials.\"", Play.Run("click signIn", "screen"));
        // Two more wrong tries make three, after which the sign-in button is hidden for one
        // second.
        string screen = Play.Run("click signIn", "click signIn", "screen");
        Assert.Contains("delayed for 1 seconds", screen);
        Assert.Null(Host.Find("signIn"));
        Play.Run("wait 1");
        Assert.NotNull(Host.Find("signIn"));
        Assert.Contains("headerProfileName \"[No Player Profile Loaded]\"", Play.Run("screen"));
    }

    [Fact]
    public void OfflineTheOnlineWindowSignsInTheLocalProfile()
    {
        Menu();
        // With the toggle off, the online window signs in the local profile whatever username is
        // typed.
        Play.Run("click SettingsButton", "set onlineToggle false", "click onlineSignInButton", "type usernameInput/inputField x", "click signIn");
        Assert.Contains("headerProfileName \"LocalPlayer\"", Play.Run("screen"));
        Assert.Null(Host.Find("ProfileOnlineLoginView"));
    }

    [Fact]
    public void ViewStatsOfTheSignedInProfile()
    {
        Menu();
        Play.Run("click offlineSignInButton");
        ProfileManager.instance.GetCurrentPlayer().UpdateGamesWon(3);
        string screen = Play.Run("click viewStatsButton", "screen");
        Assert.Contains("gamesWon \"3\"", screen);
        // With no games played, the average is shown as 0.00.
        Assert.Contains("averageRoundsPerGame \"0.00\"", screen);
        Play.Run("click ProfileStatsUI/closeButton");
        Assert.Null(Host.Find("ProfileStatsUI"));
    }

    [Fact]
    public void SettingsReachTheSpeakersAndTheOpponentSpeed()
    {
        Menu();
        Play.Run("click SettingsButton", "set musicVolumeSlider 0.5", "set sfxVolumeSlider 0.25", "set aiSpeedSlider 2");
        AudioSource[] speakers = SoundController.instance.GetComponentsInChildren<AudioSource>();
        // Speaker 0 stays at 0.1 whatever these sliders do; speaker 1 follows the music slider and
        // speaker 2 the sound-effects slider.
        Assert.Equal(0.1f, speakers[0].volume, 5);
        Assert.Equal(0.5f, speakers[1].volume, 5);
        Assert.Equal(0.25f, speakers[2].volume, 5);
        // Slider value 2 gives Fast; setting Normal from code gives a speed value of 1.
        Assert.Equal(GameSpeed.Fast, CTD.Settings.instance.AISpeed);
        CTD.Settings.instance.AISpeed = GameSpeed.Normal;
        Assert.Equal((GameSpeed.Normal, 1f), (CTD.Settings.instance.AISpeed, CTD.Settings.instance.speedValue));
    }

    [Fact]
    public void ChangesReachTheDiskOnlyWhileOffline()
    {
        Menu();
        Play.Run("click offlineSignInButton", "click SettingsButton");
        ProfileManager.instance.GetCurrentPlayer().UpdateCurrency(5);
        // The toggle is still on at this point, so the first 5 is kept in memory but not written
        // to disk.
        Assert.Equal(0, SavedCurrency());
        Play.Run("set onlineToggle false");
        ProfileManager.instance.GetCurrentPlayer().UpdateCurrency(5);
        // Once offline, the next change saves the whole balance of 10, including the earlier 5.
        Assert.Equal(10, SavedCurrency());
        Play.Run("set onlineToggle true");
        ProfileManager.instance.GetCurrentPlayer().UpdateCurrency(5);
        // Back online, the third 5 does not reach the file, which stays at 10.
        Assert.Equal(10, SavedCurrency());
    }

    [Fact]
    public void CheatCodeAddsTenThousandForASignedInPlayerOnly()
    {
        Menu();
        Play.Run("key BackQuote");
        // Before signing in, the back-quote key opens no cheat field.
        Assert.Null(Host.Find("cheatInputField"));
        Play.Run("click offlineSignInButton", "key BackQuote", "type cheatInputField wrong", "key Return");
        // A wrong code leaves the balance at 0.
        Assert.Contains("profileCurrency \"0\"", Play.Run("screen"));
        // The code is accepted in this letter case, and DeckBuilderTests enters it in lower case.
        Play.Run("type cheatInputField \"Packet Protector\"", "key Return");
        Assert.Contains("profileCurrency \"10000\"", Play.Run("screen"));
    }
}
