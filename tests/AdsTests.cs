/*
 * Drives the game through Play.Start and Play.Run command scripts and checks its ads: which image
 * each slot shows, the views and clicks counted by GameServer, the currency earned by watching a
 * video, and the ad file on disk. A module initializer picks a free loopback port and sets
 * http_proxy to it before any test runs. Server() starts GameServer on that port for the length of
 * a using block. Tests that skip Server() send their requests to a port where nothing listens.
 * Logged captures what a command run writes to standard error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The ads: board and setup ads, ad clicks, video ads for currency, the ad file and
/// AdTester, with the server stand-in (stubs/GameServer) counting views and clicks.
/// </summary>
public class AdsTests
{
    static int port;

    /// <summary>
    /// Points the run's requests at a free port of this machine through http_proxy, as the README
    /// tells the user, so that none leaves it; the server stand-in listens there only while a test
    /// runs it.
    /// </summary>
    [ModuleInitializer]
    internal static void UseLocalProxy()
    {
        // Port 0 makes the system choose a free port; stopping the listener at once leaves that
        // port free for GameServer to bind later.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Set in a module initializer, so it is in place before any test in this assembly runs and
        // before its first request.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    /// <summary>
    /// The server stand-in listening on that port, with its counts cleared, until disposed.
    /// </summary>
    static IDisposable Server()
    {
        // Counts are static and keyed by ad name, so each test clears them to see only its own
        // views and clicks.
        GameServer.views.Clear();
        GameServer.clicks.Clear();
        WebApplication server = GameServer.Create(new[] { "--urls", "http://127.0.0.1:" + port });
        // Blocks until the server listens, so requests made right after the call reach it.
        server.StartAsync().Wait();
        // WebApplication is disposable, and disposing it at the end of the caller's using block
        // stops the server.
        return server;
    }

    static string Logged(params string[] commands)
    {
        // Console.Error is restored in finally, so a command that throws does not leave later
        // output redirected into this writer.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            Play.Run(commands);
        }
        finally
        {
            Console.SetError(error);
        }
        return log.ToString();
    }

    static Image Match()
    {
        // Signs in offline and starts a match, then waits 5 seconds so the ad slots are filled
        // before the LargeAd image is returned.
        Play.Start();
        Play.Run("wait 30", "click offlineSignInButton", "click PlayButton", "wait 5");
        return Host.Find("LargeAd").GetComponent<Image>();
    }

    [Fact]
    public void AMatchShowsAnAdInEachSlotRerollsThemEachRoundAndReportsEachView()
    {
        using (Server())
        {
            Image large = Match();
            // Four slots are shown at the start of a match, giving four views.
            Assert.Equal(4, GameServer.views.Values.Sum());
            Assert.Contains(large.sprite.name, GameServer.views.Keys);
            Assert.NotNull(Host.Find("SetupLogoAd").GetComponent<Image>().sprite);
            Play.Run("click simulateButton");
            // At most 100 waits of 0.5 seconds, which is 50 seconds of play, for the simulated
            // match to reach its second round.
            for (int i = 0; i < 100 && GameData.gameplayRoundCount < 2; i++)
            {
                Play.Run("wait 0.5");
            }
            // Each later round adds three views: at round count 2 this is 4 + 3 = 7, and at round
            // count 3 it is 10.
            int expected = 4 + 3 * (GameData.gameplayRoundCount - 1);
            Assert.True(GameData.gameplayRoundCount >= 2);
            // The server may count a view after the game has moved on, so the test waits up to 5
            // seconds; Assert.Equal then also fails on extra views.
            SpinWait.SpinUntil(() => GameServer.views.Values.Sum() >= expected, 5000);
            Assert.Equal(expected, GameServer.views.Values.Sum());
            Assert.Contains(large.sprite.name, GameServer.views.Keys);
        }
    }

    [Fact]
    public void AMatchWhoseAdFileHasNoAdForASlotFillsTheOthersAndGoesOn()
    {
        Play.Start();
        Play.Run("wait 30", "click offlineSignInButton");
        // The ad file is replaced by an empty list plus one GameBoardLogo entry, so only the logo
        // slot has an ad to show.
        File.WriteAllText(XMLUtility.GetPathForXMLFile(XMLAdvertising.advertisementFileName), "<Advertising />");
        XMLAdvertising.CreateAdEntry(new AdData(AdImageType.GameBoardLogo, "RENDANOR_Medium_Logo", 1, DateTime.Now, DateTime.Now.AddYears(1), 0, "http://www.center.example"));
        Play.Run("click PlayButton", "wait 5", "click simulateButton");
        for (int i = 0; i < 100 && GameData.gameplayRoundCount < 2; i++)
        {
            Play.Run("wait 0.5");
        }
        Assert.True(GameData.gameplayRoundCount >= 2);
        Assert.Null(Host.Find("LargeAd").GetComponent<Image>().sprite);
        Assert.Equal("RENDANOR_Medium_Logo", Host.Find("LogoAd").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ClickingAnAdReportsItOpensItsAddressAndBlocksItForASecond()
    {
        using (Server())
        {
            string name = Match().sprite.name;
            // The address comes from the ad file entry whose filename matches the sprite shown in
            // the large slot.
            string url = XMLAdvertising.GetAdEntries().First(ad => ad.filename == name).URL;
            Assert.Contains("Opening URL " + url, Logged("click LargeAd"));
            // The second click lands while the button is disabled, which is why the click count
            // below is still 1.
            Assert.Contains("LargeAd [button, disabled]", Play.Run("click LargeAd", "screen"));
            Assert.Equal(1, GameServer.clicks[name]);
            // After one second the button can be clicked again.
            Assert.Contains("LargeAd [button]", Play.Run("wait 1", "screen"));
        }
    }

    static void VideoMenu()
    {
        Play.Start();
        Play.Run("wait 30", "click offlineSignInButton", "click SettingsButton", "set onlineToggle false", "click SettingsView/closeButton");
    }

    [Fact]
    public void WatchingAVideoInTheMenuPausesTheMusicCountsAViewAndAddsItsCurrency()
    {
        VideoMenu();
        string menu = Play.Run("click VideoAdButton", "screen");
        Assert.Contains("watch50Byte [button]", menu);
        Assert.DoesNotContain("watch10Byte", menu);
        Assert.DoesNotContain("signOutButton", menu);
        // The test treats the second AudioSource under SoundController as the music.
        AudioSource music = SoundController.instance.GetComponentsInChildren<AudioSource>()[1];
        Assert.True(music.isPlaying);
        VideoAdManager video = Host.Find("VideoAdManager").GetComponent<VideoAdManager>();
        using (Server())
        {
            // Any of three videos may be chosen, hence the alternation.
            Assert.Matches("Playing video (SYVETO_15secs|AirForceAd|LANVEVEX 15secs)", Logged("click watch50Byte"));
            Assert.False(music.isPlaying);
            Assert.Equal(Color.white, video.backgroundScreen.color);
            Assert.DoesNotContain("watch50Byte", Play.Run("screen"));
            // Four seconds is longer than the one-second placeholder clip, so playback ends within
            // the wait.
            Play.Run("wait 4");
            Assert.Equal(1, GameServer.views.Values.Sum());
        }
        // The server is already stopped here, so the checks that follow run without it.
        Assert.True(music.isPlaying);
        Assert.Contains("profileCurrency \"50\"", Play.Run("screen"));
        Assert.Equal(50, XML.GetPlayerData("LocalPlayer").currentBalance);
        Assert.Contains("signOutButton [button]", Play.Run("click closeWindow", "screen"));
        Assert.Null(Host.Find("VideoAdMenu"));
    }

    [Fact]
    public void AVideoThatFailsToPlayGrantsNoCurrency()
    {
        VideoMenu();
        XMLAdvertising.CreateAdXML();
        // Only an IncentiveShort entry named Missing is added, and VideoLoader is reinitialized so
        // the watch10Byte offer uses the new list.
        XMLAdvertising.CreateAdEntry(new AdData(AdVideoType.IncentiveShort, "Missing", 1, DateTime.Now, DateTime.Now.AddYears(1), 0));
        VideoLoader.Initialize();
        try
        {
            string menu = Play.Run("click VideoAdButton", "click watch10Byte", "wait 4", "screen");
            // The offer is still there and the balance is still 0, so the failed playback granted
            // nothing.
            Assert.Contains("watch10Byte [button]", menu);
            Assert.Contains("profileCurrency \"0\"", menu);
        }
        finally
        {
            // The video list is kept past Play.Start: load it from the defaults again for later tests.
            XMLAdvertising.CreateAdXML();
            VideoLoader.Initialize();
        }
    }

    [Fact]
    public void WithoutTheServerTheFailedUpdateIsLoggedAndTheGameGoesOn()
    {
        VideoMenu();
        // Without Server() the request goes to a port where nothing listens, so the update fails;
        // the test expects it to be logged and the 50 to be granted anyway.
        Assert.Contains("Error updating ad data in database.", Logged("click VideoAdButton", "click watch50Byte", "wait 4"));
        Assert.Contains("profileCurrency \"50\"", Play.Run("screen"));
    }

    [Fact]
    public void TheAdFileIsSeededWithTheDefaultsAndReadBack()
    {
        string folder = Play.Start();
        XMLAdvertising.CreateAdXML();
        // Play.Start returns the folder where the ad file is written.
        Assert.True(File.Exists(Path.Combine(folder, ".advert.xml")));
        XMLAdvertising.CreateAdEntry(new AdData(AdVideoType.IncentiveShort, "Extra", 2, DateTime.Now, DateTime.Now, 0));
        Assert.Contains("Name=\"Extra\"", File.ReadAllText(Path.Combine(folder, ".advert.xml")));
        List<AdData> ads = XMLAdvertising.GetAdEntries();
        // The twelve default entries plus Extra make 13.
        Assert.Equal(13, ads.Count);
        Assert.Contains(ads, ad => ad.filename == "Extra");
        AdData large = ads.First(ad => ad.imageType == AdImageType.GameBoardLarge);
        Assert.Equal(("RENDANOR_Ad-Promo", 1, "http://www.center.example"), (large.filename, large.weight, large.URL));
        // Three of the defaults are IncentiveLong videos with no address.
        Assert.Equal(3, ads.Count(ad => ad.videoType == AdVideoType.IncentiveLong && ad.URL == ""));
    }

    [Fact]
    public void AdTesterRerollsItsTwoImagesAndCountsHowOftenEachAdWins()
    {
        Play.Start();
        Play.Run("wait 30");
        // A harness in no scene of the build: placed as the Inspector would, with its two Images.
        AdTester tester = Build.Obj<AdTester>("AdTester");
        string log = Logged("wait 2");
        Assert.Contains("Setting on refresh #: 10", log);
        // Keeps only log lines from the first 10 refreshes, takes the highest Displayed count each
        // ad reaches, and sums them. Two images over ten refreshes should give 20 wins, for
        // example maxima of 7, 8 and 5.
        int wins = Regex.Matches(log, @"Selected ad: (.+) \|\| Displayed: (\d+) / (\d+) ").Where(m => int.Parse(m.Groups[3].Value) <= 10)
            .GroupBy(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value)).Sum(g => g.Max());
        Assert.Equal(20, wins);
        Assert.NotNull(tester.largeImage.sprite);
    }
}
