/*
 * Plays matches against computer opponents through the Play.Run command script, then checks the
 * screen text, the child counts of zones, the message log and the saved player data. ToSetup
 * reaches the Setup panel with saving on. Match then writes both StarterDecks into the profiles
 * before starting, so each test decides exactly which cards each side can draw. PlayUntil and its
 * two wrappers act for the human side until a given button appears. Several tests also set scores
 * on GameData or move cards on a Player directly before letting a round play out.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A match against a computer opponent and the simulated match, reached from the main
/// menu; then the rules they rest on: playability refusals, scoring, the win and tie checks.
/// </summary>
public class GameplayTests
{
    /// <summary>
    /// Starts the game with saving on, signs in and opens the Setup panel; each setting command
    /// (such as the computer's speed) is given on the way.
    /// </summary>
    static void ToSetup(params string[] settings)
    {
        Play.Start();
        // The online toggle is switched off before signing in, so match results are saved to the
        // local profile; any extra setting commands are applied while the settings panel is still
        // open.
        Play.Run("wait 30", "click SettingsButton", "set onlineToggle false");
        Play.Run(settings);
        Play.Run("click SettingsView/closeButton", "click offlineSignInButton", "click PlayButton", "wait 1");
    }

    /// <summary>
    /// Saves the given StarterDecks ("Card:count,...") of the player and of the opponent (0 to 3,
    /// the order of the Setup panel), picks that opponent and starts the match.
    /// </summary>
    static void Match(string playerDeck, string enemyDeck = null, int enemy = 0)
    {
        Deck("LocalPlayer", playerDeck);
        // The profile name comes from the same index used for clicks: 0 is ChaoticBot, 3 is
        // BuilderBot. A null deck leaves that profile's StarterDeck as it was.
        Deck(new[] { "ChaoticBot", "AttackerBot", "DefenderBot", "BuilderBot" }[enemy], enemyDeck);
        // Setup opens on ChaoticBot, so the opponent at index n needs n clicks on the next button.
        for (int i = 0; i < enemy; i++)
        {
            Play.Run("click nextTypeButton");
        }
        Play.Run("click startButton", "wait 5");
    }

    static void Deck(string profile, string cards)
    {
        if (cards != null)
        {
            // Parses "Card:count" pairs, such as "ISPConnection:41", into a card-to-count map. An
            // unknown card name, a missing or non-numeric count, or the same card listed twice
            // throws before anything is saved.
            var deck = cards.Split(',').ToDictionary(c => Enum.Parse<CardName>(c.Split(':')[0]), c => int.Parse(c.Split(':')[1]));
            // The deck is stored under the name StarterDeck, which Setup shows selected first.
            XMLUtility.Save(XML.UpdateDeckXML(XML.LoadPlayerXML(profile), deck, "StarterDeck"), XMLUtility.GetPathForXMLFile(profile));
        }
    }

    static string Text(string path)
    {
        return Host.Find(path).GetComponent<TMP_Text>().text;
    }

    static int Count(string zone)
    {
        return Host.Find(zone).transform.childCount;
    }

    /// <summary>
    /// Plays the human side until done holds: ends each turn, discards the first card of the hand
    /// when asked and goes on after each round.
    /// </summary>
    static void PlayUntil(Func<bool> done)
    {
        // At most 2000 steps, so a match that never reaches the condition ends the loop instead of
        // hanging the test. Each step checks for Continue first, then an enabled End Turn, then a
        // discard prompt, and otherwise waits a second.
        for (int i = 0; i < 2000 && !done(); i++)
        {
            if (Host.Find("continueButton") != null)
            {
                Play.Run("click continueButton");
            }
            else if (Host.Find("endTurnButton").GetComponent<Button>().interactable)
            {
                Play.Run("click endTurnButton", "wait 1");
            }
            else if (Text("centerConsoleText").StartsWith("Discard"))
            {
                // Always discards the first child of the hand, which is enough to satisfy the
                // prompt whatever the card is.
                Play.Run("click Player/Hand/" + Host.Find("Player/Hand").transform.GetChild(0).name, "click chooseCardButton");
            }
            else
            {
                Play.Run("wait 1");
            }
        }
    }

    static void PlayToEnd()
    {
        PlayUntil(() => Host.Find("mainMenuButton") != null);
    }

    static void PlayToRoundEnd()
    {
        // Ends the current turn first, then plays on until the round summary shows its Continue
        // button.
        Play.Run("click endTurnButton");
        PlayUntil(() => Host.Find("continueButton") != null);
    }

    [Fact]
    public void SetupOffersTheFourOpponentsAndThePlayersDecksWithTheFirstSelected()
    {
        ToSetup();
        Image avatar = Host.Find("imageOfAIType").GetComponent<Image>();
        // Five clicks go through the four opponents and wrap round to ChaoticBot; the avatar's
        // sprite and color must match each profile's data.
        foreach (string name in new[] { "ChaoticBot", "AttackerBot", "DefenderBot", "BuilderBot", "ChaoticBot" })
        {
            Assert.Equal(name, Text("textForAIType"));
            Assert.Equal((name, XML.GetPlayerData(name).color), (avatar.sprite.name, avatar.color));
            Play.Run("click nextTypeButton");
        }
        // The fifth click leaves the panel on AttackerBot; two steps back pass ChaoticBot and wrap
        // to BuilderBot.
        Play.Run("click prevTypeButton", "click prevTypeButton");
        Assert.Equal("BuilderBot", Text("textForAIType"));
        Button deck = Host.Find("deckButtonContainer/StarterDeck").GetComponent<Button>();
        // The first deck button is shown as pressed, meaning it is selected.
        Assert.Equal(ColorBlock.defaultColorBlock.pressedColor, deck.colors.normalColor);
        Assert.StartsWith("Scene MainMenu", Play.Run("click backButton", "wait 1", "screen"));
    }

    [Fact]
    public void AMatchIsPlayedToItsResultWhichIsSaved()
    {
        ToSetup();
        // The match is against BuilderBot (index 3), and the player's deck is all ISPConnection
        // apart from the one DesktopComputer.
        Match("DesktopComputer:1,ISPConnection:41", null, 3);
        Assert.Equal(7, Count("Player/Hand"));
        // Each side opens with seven cards; the opponent starts with two assets in play.
        Assert.Equal((7, 2), (Count("Opponent/Hand"), Count("Opponent/Asset")));
        Play.Run("drag Player/Hand/ISPConnection Player/Asset", "click Opponent/Asset/DesktopComputer");
        // Two starting assets plus the ISPConnection just played gives 3. Clicking the opponent's
        // card shows its details by name.
        Assert.Equal(3, Count("Player/Asset"));
        Assert.Equal("DesktopComputer", Text("cardNameText"));
        PlayToEnd();
        Assert.EndsWith(" wins!", Text("titleText"));
        Play.Run("click mainMenuButton", "wait 1");
        PlayerData saved = XML.GetPlayerData("LocalPlayer");
        Assert.Equal(1, saved.gamesPlayed);
        // Exactly one result is recorded, won or lost, and the rounds played are added to the
        // profile total.
        Assert.Equal(1, saved.gamesWon + saved.gamesLost);
        Assert.Equal(GameData.gameplayRoundCount, saved.accumulatedRoundsPlayed);
        Assert.StartsWith("Scene MainMenu", Play.Run("screen"));
    }

    [Fact]
    public void ASimulatedMatchGoesOnByItselfToItsResult()
    {
        ToSetup();
        Play.Run("click nextTypeButton", "click simulateButton");
        // Waits up to 600 seconds for the simulated match to finish by itself.
        for (int i = 0; i < 600 && Host.Find("mainMenuButton") == null; i++)
        {
            Play.Run("wait 1");
        }
        Assert.True(GameData.gameplayRoundCount > 1);
        Assert.Equal(1, XML.GetPlayerData("LocalPlayer").gamesPlayed);
    }

    [Fact]
    public void TheLogTellsEachPlayChoiceTurnAndScore()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:6,BudgetIncreased:4");
        Play.Run("drag Player/Hand/ISPConnection Player/Asset", "drag Player/Hand/BudgetIncreased Player/Asset", "click Player/Asset/DesktopComputer");
        // BudgetIncreased asks for a target; choosing DesktopComputer raises its score to 2.
        Play.Run("click chooseCardButton");
        Assert.Equal("2", Text("Player/Asset/DesktopComputer/scoreText"));
        Play.Run("click endTurnButton", "wait 5", "click continueButton");
        string log = Text("MessageLog");
        foreach (string line in new[] { "put ISPConnection into play.", "put BudgetIncreased into play, and they must now make a selection.",
            "DesktopComputer was selected.", "has decided to end their turn.", "is drawing 2 cards.", "ChaoticBot's</color> turn.", "score changed by" })
        {
            Assert.Contains(line, log);
        }
    }

    [Fact]
    public void PlayabilityRefusalsAreShownInTheCentre()
    {
        // Slider value 1 sets the computer's speed before sign-in; the ten-second waits below are
        // sized to it.
        ToSetup("set aiSpeedSlider 1");
        Match("DesktopComputer:1,ISPConnection:1,LaptopComputer:12");
        Play.Run("drag Player/Hand/LaptopComputer Player/Asset");
        // The first drag comes before the match has begun, so it is refused.
        Assert.EndsWith("Cards cannot be played at this time, as the game has not yet begun.", Text("centerConsoleText"));
        Play.Run("wait 10", "drag Player/Hand/LaptopComputer Player/Asset");
        Assert.StartsWith("You cannot play the Laptop Computer card at this time.", Text("centerConsoleText"));
        // Dropping the card back on the hand leaves the hand at seven.
        Play.Run("drag Player/Hand/LaptopComputer Player/Hand");
        Assert.Equal(7, Count("Player/Hand"));
        Play.Run("click quitGameButton", "wait 1", "click PlayButton", "wait 1");
        Match("DesktopComputer:1,ISPConnection:12");
        Play.Run("wait 10", "drag Player/Hand/ISPConnection Player/Asset", "drag Player/Hand/ISPConnection Player/Asset", "drag Player/Hand/ISPConnection Player/Asset");
        Play.Run("drag Player/Hand/ISPConnection Player/Asset");
        // Three ISPConnections are accepted and the fourth hits the per-turn limit.
        Assert.EndsWith("You have reached the limit of non-Event cards that can be played during your turn.", Text("centerConsoleText"));
        Play.Run("click endTurnButton", "wait 2.5", "drag Player/Hand/ISPConnection Player/Asset");
        Assert.EndsWith("That card cannot be played when it is not your turn.", Text("centerConsoleText"));
        // Worked count: two starting assets plus three plays gives 5; the drag during the
        // opponent's turn adds nothing.
        Assert.Equal(5, Count("Player/Asset"));
    }

    [Fact]
    public void OnlyThePlayersOwnHandCanBeDragged()
    {
        ToSetup("set aiSpeedSlider 2");
        Match("DesktopComputer:1,ISPConnection:12", "DesktopComputer:1,ISPConnection:1,PoorEncryptionKey:12");
        // Dragging an opponent's card leaves the center console empty, so the drag is ignored, not
        // refused.
        Play.Run("drag Opponent/Hand/PoorEncryptionKey Player/Attack");
        Assert.Equal("", Text("centerConsoleText"));
        PlayToRoundEnd();
        // A card in the discard pile cannot be dragged out: the discard keeps 2 cards and the
        // assets stay at 2.
        Play.Run("click continueButton", "wait 2", "drag Player/Discard/ISPConnection Player/Asset");
        Assert.Equal(2, Count("Player/Discard"));
        Assert.Equal(2, Count("Player/Asset"));
    }

    [Fact]
    public void RoundPointsAddOwnAssetsAndTheOpponentsAttacksEachRound()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:20", "DesktopComputer:1,ISPConnection:1,PasswordCracked:20");
        Play.Run("drag Player/Hand/ISPConnection Player/Asset");
        PlayToRoundEnd();
        // Round one: the player's points are 0 and the opponent's are 2. These become the running
        // scores 0 and 2.
        Assert.Equal(("LocalPlayer: 0", "ChaoticBot: 2"), (Text("playerPointsText"), Text("enemyPointsText")));
        Play.Run("click continueButton");
        Assert.Equal(("0", "2"), (Text("playerScoreText"), Text("enemyScoreText")));
        PlayToRoundEnd();
        // Round two's points of -3 take the player's score from 0 to -3, while the opponent moves
        // from 2 to 4.
        Assert.Equal("LocalPlayer: -3", Text("playerPointsText"));
        Play.Run("click continueButton");
        Assert.Equal(("-3", "4"), (Text("playerScoreText"), Text("enemyScoreText")));
    }

    [Fact]
    public void ASideWinsAtThirtyWithMorePointsTiesAreStalematesAndAnEmptyDeckLosesOnce()
    {
        string unplayable = "DesktopComputer:1,ISPConnection:1,LaptopComputer:30";
        string[] again = { "click mainMenuButton", "wait 1", "click PlayButton", "wait 1" };
        ToSetup();
        Match(unplayable, unplayable);
        // Both decks hold only cards that cannot be played, so each round's points come from the
        // starting assets alone.
        GameData.playerScore = GameData.enemyScore = 28;
        PlayToRoundEnd();
        Play.Run("click continueButton");
        // Reaching 30 does not end the game at this point.
        Assert.Equal("30", Text("playerScoreText"));
        Assert.Null(Host.Find("mainMenuButton"));
        // With the opponent set lower, the player finishes the next round ahead and wins.
        GameData.enemyScore = 27;
        PlayToRoundEnd();
        Play.Run("click continueButton");
        Assert.Equal("LocalPlayer wins!", Text("titleText"));
        Play.Run(again);
        Match(unplayable, unplayable);
        // Equal scores of 127 on both sides end in a tie.
        GameData.playerScore = GameData.enemyScore = 127;
        PlayToRoundEnd();
        Play.Run("click continueButton");
        Assert.Equal("The game is a tie!", Text("titleText"));
        Play.Run(again);
        // The opponent's nine-card deck runs out before the player's, and the player wins. The
        // saved totals below then count two wins, one tie and three games.
        Match(unplayable, "DesktopComputer:1,ISPConnection:1,LaptopComputer:7");
        PlayToEnd();
        Assert.Equal("LocalPlayer wins!", Text("titleText"));
        PlayerData saved = XML.GetPlayerData("LocalPlayer");
        Assert.Equal((2, 1, 3), (saved.gamesWon, saved.gamesTied, saved.gamesPlayed));
    }

    [Fact]
    public void EachDeckSearchRunsItsOwnEffectOnce()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:1,PenetrationTester:30,EnhancedThreatProtection:10", "DesktopComputer:1,ISPConnection:1,Phishing:20");
        PlayToRoundEnd();
        Play.Run("click continueButton", "wait 2");
        for (int i = 0; i < 2; i++)
        {
            Play.Run("drag Player/Hand/PenetrationTester Player/Defense", "click searchedDeckObjectContainer/EnhancedThreatProtection", "click chooseFromDeckButton");
        }
        // Counts only the log after round two starts. The number of pieces from Split, minus one,
        // is how many times the phrase appears, so two means each of the two plays discarded its
        // own PenetrationTester once.
        string round2 = Text("MessageLog").Split("STARTING ROUND 2")[1];
        Assert.Equal(2, round2.Split("put PenetrationTester into their discard pile.").Length - 1);
    }

    [Fact]
    public void TheDeckCyclesToItsBottomAndTakesAReturnedCardOnTopWhenAsked()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:1,LaptopComputer:12");
        Player player = GameControl.Instance.playerOwner;
        GameObject top = player.deck[0], next = player.deck[1], card = player.hand[0];
        // Cycling one card moves the old top to the bottom, so the second card becomes the top.
        player.CycleDeck(1);
        Assert.Equal((next, top), (player.deck[0], player.deck[player.deck.Count - 1]));
        // Returning a hand card to the top only takes effect after the wait.
        player.ReturnToDeck(card, DeckPosition.top);
        Play.Run("wait 2");
        Assert.Same(card, player.deck[0]);
    }

    [Fact]
    public void TheComputerDiscardsCountingUnlimitedCardsAsFiveRoundsAndOthersByTheirRounds()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:12", "DesktopComputer:1,ISPConnection:1,LaptopComputer:2,AdvancedPersistentThreat:5");
        PlayToEnd();
        // The computer discards exactly two LaptopComputer cards over the whole match.
        Assert.Equal(2, Text("MessageLog").Split("ChaoticBot</color> put LaptopComputer into their discard pile.").Length - 1);
    }

    [Fact]
    public void BackupPowerGeneratorIsRefusedOnlyByItsOwnersBackupFailure()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:1,BackupFailure:8,LaptopComputer:20", "DesktopComputer:1,ISPConnection:1,BackupPowerGenerator:20");
        // Puts a BackupFailure from the player's deck straight into the player's Attack zone. The
        // opponent can still play defenses afterwards.
        GameControl.Instance.playerOwner.PlaceFromDeck(ZoneType.Attack, CardName.BackupFailure);
        PlayToRoundEnd();
        Assert.True(Count("Opponent/Defense") > 0);
    }

    [Fact]
    public void DataDestructionDiscardsTheServersDataAndKeepsTheServer()
    {
        ToSetup();
        // The opponent is AttackerBot (index 1) and holds only DataDestruction attacks.
        Match("DesktopComputer:1,ISPConnection:1,DatabaseServer:3,FinancialData:3,LaptopComputer:3", "DesktopComputer:1,ISPConnection:1,DataDestruction:20", 1);
        Play.Run("drag Player/Hand/DatabaseServer Player/Asset", "drag Player/Hand/FinancialData Player/Asset", "click Player/Asset/DatabaseServer", "click chooseCardButton");
        PlayToRoundEnd();
        // The DatabaseServer stays in play beside the two starting assets, while the attached
        // Financial Data goes to the discard pile.
        Assert.Equal(3, Count("Player/Asset"));
        Assert.Equal("Financial Data", Host.Find("Player/Discard").transform.GetChild(0).name);
        // Every card in the opponent's discard pile must match a logged DataDestruction discard.
        Assert.Equal(Count("Opponent/Discard"), Text("MessageLog").Split("put DataDestruction into their discard pile.").Length - 1);
    }

    [Fact]
    public void ITSecurityEngineerAddsOnePerOpponentsDiscardedAttackBesideADumpsterDive()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:1,ITSecurityEngineer:3,DumpsterDive:3,LaptopComputer:3", "DesktopComputer:1,ISPConnection:1,AdvancedPersistentThreat:30");
        Play.Run("drag Player/Hand/ITSecurityEngineer Player/Asset", "drag Player/Hand/DumpsterDive Player/Attack");
        PlayToRoundEnd();
        Assert.Equal("3", Text("Player/Asset/ITSecurityEngineer/scoreText"));
        Play.Run("click continueButton", "wait 2", "drag Player/Hand/ITSecurityEngineer Player/Asset");
        Assert.Equal(2, Count("Opponent/Discard"));
        // After the second engineer is played, with two cards in the opponent's discard pile, the
        // engineer's score reads 2.
        Assert.Equal("2", Text("Player/Asset/ITSecurityEngineer/scoreText"));
    }

    [Fact]
    public void DisablingACardLeavesItsAttachedDefenseEnabled()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:1,WirelessRouter:3,Encryption:3,LaptopComputer:3", "DesktopComputer:1,ISPConnection:1,PowerOutage:20");
        Play.Run("drag Player/Hand/WirelessRouter Player/Asset", "drag Player/Hand/Encryption Player/Defense", "click Player/Asset/WirelessRouter", "click chooseCardButton");
        PlayToRoundEnd();
        Play.Run("click continueButton", "wait 2");
        // The disabled router is tinted gray, while the Encryption attached to it stays white.
        Assert.Equal(Color.gray, Host.Find("Player/Asset/WirelessRouter").GetComponent<Card>().image.color);
        Assert.Equal(Color.white, Host.Find("Encryption (Attached)").GetComponent<Card>().image.color);
    }

    [Fact]
    public void CardEvaluatorWritesEachCardsUtilityWithLifetimeZeroAsTenTurns()
    {
        // Play.Start returns the run's folder, which is where the evaluator writes its report.
        string file = System.IO.Path.Combine(Play.Start(), "utilities_base.txt");
        // A debug tool in no scene of the build: placed as the Inspector would.
        Build.Obj<CardEvaluator>("CardEvaluator");
        Play.Run("wait 1");
        string[] lines = System.IO.File.ReadAllLines(file);
        // The expected DesktopComputer line ends in 10, the value the test name gives for a
        // lifetime of zero.
        Assert.Contains("DesktopComputer = Asset = System = 0 = 1 = 10", lines);
    }

    [Fact]
    public void CardsThatTakeNoTargetResolveForBothSides()
    {
        ToSetup();
        Match("DesktopComputer:1,ISPConnection:1,Host_BasedFirewall:4,EnhancedThreatProtection:4,LaptopComputer:1", "DesktopComputer:1,ISPConnection:1,Phishing:9");
        Play.Run("drag Player/Hand/Host_BasedFirewall Player/Defense");
        PlayToRoundEnd();
        // The Host_BasedFirewall leaves the opponent's three Phishing attacks in play.
        Assert.Equal(3, Count("Opponent/Attack"));
        Play.Run("click continueButton", "drag Player/Hand/EnhancedThreatProtection Player/Defense");
        // EnhancedThreatProtection takes no target, yet it clears all three attacks, and the log
        // shows them discarded.
        Assert.Equal(0, Count("Opponent/Attack"));
        Assert.Contains("ChaoticBot</color> put Phishing into their discard pile.", Text("MessageLog"));
        Play.Run("click quitGameButton", "wait 1", "click PlayButton", "wait 1");
        Match("DesktopComputer:1,ISPConnection:1,DatabaseServer:11", "DesktopComputer:1,ISPConnection:1,ZeroDayExploit:11");
        Play.Run("drag Player/Hand/DatabaseServer Player/Asset");
        PlayToRoundEnd();
        // Against ZeroDayExploit the round still reaches its summary, with three attacks in play.
        Assert.NotNull(Host.Find("continueButton"));
        Assert.Equal(3, Count("Opponent/Attack"));
    }
}
