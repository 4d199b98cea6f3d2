/*
 * Plays each tutorial lesson through text commands sent by Play to Host, then checks the printed
 * screen lines and the object paths found with Host.Find. Every test must open with Lesson,
 * because its Play.Start call resets the game's static state and data folder. EndRound and
 * Continue assume a lesson is already on the board. Steps within a test depend on their order,
 * since lesson pages unlock cards and buttons one after another.
 */
using Xunit;

/// <summary>
/// The five tutorial lessons, each started from the main menu as the first thing
/// played: the dealt cards and scores, Begin's first page, the pages the played cards open and
/// the end of the round.
/// </summary>
public class TutorialTests
{
    /// <summary>
    /// Signs in, starts the lesson from the main menu and returns the board's screen.
    /// </summary>
    static string Lesson(string type)
    {
        Play.Start();
        return Play.Run("wait 30", "click offlineSignInButton", "click " + type + "TutorialButton", "wait 1", "screen");
    }

    /// <summary>
    /// Ends the turn, waits five seconds and returns the round-result screen without clicking
    /// continueButton, so the caller can still go on.
    /// </summary>
    static string EndRound()
    {
        return Play.Run("click endTurnButton", "wait 5", "screen");
    }

    /// <summary>
    /// Ends the round, goes on past its result and returns the screen after it.
    /// </summary>
    static string Continue()
    {
        return Play.Run("click endTurnButton", "wait 5", "click continueButton", "screen");
    }

    [Fact]
    public void BasicShowsTheBoardAndItsButtonPagesAndScoresTheStartingAssets()
    {
        string board = Lesson("basic");
        // Both scores come from the first screen, before any card is played.
        Assert.Contains("playerScoreText \"28\"", board);
        Assert.Contains("enemyScoreText \"26\"", board);
        Assert.NotNull(Host.Find("Opponent/Hand/DesktopComputer"));
        Assert.Null(Host.Find("BasicPage1"));
        Play.Run("click BeginButton");
        Assert.NotNull(Host.Find("BasicPage1"));
        Assert.NotNull(Host.Find("BasicButtonPage1"));
        Assert.NotNull(Host.Find("Player/Asset/ISPConnection"));
        string end = EndRound();
        Assert.Contains("titleText \"End of Round 1\"", end);
        Assert.Contains("playerPointsText \"LocalPlayer: 2\"", end);
    }

    [Fact]
    public void GainLocksTheHandUntilTheFirstPageThenThreeAssetsWinTheGame()
    {
        Assert.Contains("enemyScoreText \"28\"", Lesson("gain"));
        Assert.NotNull(Host.Find("Player/Hand/ISPConnection"));
        Play.Run("click BeginButton", "drag ISPConnection Player/Asset");
        // The card is still in the hand after this drag because AssetPage1Button has not been
        // clicked yet. Only after that click does the same drag place it.
        Assert.NotNull(Host.Find("Player/Hand/ISPConnection"));
        Play.Run("click AssetPage1Button", "drag ISPConnection Player/Asset", "drag DesktopComputer Player/Asset");
        // One DesktopComputer does not bring up AssetPage2Button; the second drag below does.
        Assert.Null(Host.Find("AssetPage2Button"));
        Play.Run("drag DesktopComputer Player/Asset");
        Play.Run("click AssetPage2Button");
        Assert.NotNull(Host.Find("AssetPage3"));
        Assert.Contains("playerPointsText \"LocalPlayer: 5\"", EndRound());
        // Continuing past the round result leads to the win title. The counts below check that the
        // result was saved on both sides.
        Assert.Contains("titleText \"LocalPlayer wins!\"", Play.Run("click continueButton", "screen"));
        Assert.Equal(1, ProfileManager.instance.GetCurrentPlayer().gamesWon);
        Assert.Equal(1, AICharacterManager.currentPlayerData.gamesLost);
    }

    [Fact]
    public void DefendOpensAPagePerDefenseAndEndTurnAfterTheThirdAndWins()
    {
        Assert.Contains("enemyScoreText \"25\"", Lesson("defend"));
        Assert.NotNull(Host.Find("Opponent/Attack/Spoofing__Hacking"));
        Play.Run("click BeginButton", "click DefensePage1Button", "drag Firewall Player/Defense");
        Assert.NotNull(Host.Find("DefensePageFirewall"));
        // endTurnButton stays disabled after two of the three defenses. It turns enabled only once
        // Encryption is placed and its target chosen.
        Assert.Contains("endTurnButton [button, disabled]", Play.Run("drag AntiMalware__Virus Player/Defense", "screen"));
        Assert.NotNull(Host.Find("DefensePageAntiMalware"));
        string screen = Play.Run("drag Encryption Player/Defense", "click WirelessRouter", "click chooseCardButton", "screen");
        Assert.Contains("DefensePageEncryptionButton [button]", screen);
        Assert.Contains("endTurnButton [button]", screen);
        Assert.Contains("titleText \"LocalPlayer wins!\"", Continue());
        Assert.NotNull(Host.Find("DefensePageEnd"));
    }

    [Fact]
    public void AttackCardsOpenTheNextPageAndCostTheOpponentTheGame()
    {
        Assert.Contains("playerScoreText \"29\"", Lesson("attack"));
        Assert.NotNull(Host.Find("Opponent/Asset/LaptopComputer"));
        Play.Run("click BeginButton", "click AttackPage1Button", "drag DenialOfService Player/Attack");
        // The attack needs a target, picked by clicking the opponent's asset and confirming with
        // chooseCardButton.
        Play.Run("click Opponent/Asset/DesktopComputer", "click chooseCardButton");
        Play.Run("drag PasswordCracked Player/Attack", "drag Phishing Player/Attack", "click AttackPage2Button");
        Assert.NotNull(Host.Find("AttackPage3"));
        Assert.Contains("titleText \"LocalPlayer wins!\"", Continue());
    }

    [Fact]
    public void EventSecurityTrainingAndBudgetIncreasedWinAfterATie()
    {
        Assert.Contains("enemyScoreText \"29\"", Lesson("event"));
        Assert.NotNull(Host.Find("Player/Hand/BudgetIncreased"));
        Play.Run("click BeginButton", "click EventPage1Button", "drag SecurityTraining Player/Defense");
        Play.Run("click Opponent/Attack/Phishing", "click chooseCardButton");
        // SecurityTraining aimed at the opponent's Phishing sends that card to the opponent's
        // discard pile and opens the next page.
        Assert.NotNull(Host.Find("Opponent/Discard/Phishing"));
        Assert.NotNull(Host.Find("EventPage2"));
        Play.Run("drag BudgetIncreased Player/Asset", "click Player/Asset/DesktopComputer", "click chooseCardButton");
        // No win is asserted after the first Continue; only the second Continue reaches the win
        // title.
        Assert.Contains("enemyScoreText \"31\"", Continue());
        Assert.Contains("titleText \"LocalPlayer wins!\"", Continue());
    }

    [Fact]
    public void ALessonLeftAfterThreeCardsLeavesTheNextOneAtRoundOneWithCardsToPlay()
    {
        // No Play.Start happens between the two runs, so restarting through gainTutorialButton
        // must itself reset the round and the hand.
        Lesson("gain");
        string[] play = { "click BeginButton", "click AssetPage1Button", "drag ISPConnection Player/Asset" };
        Play.Run(play);
        Play.Run("drag DesktopComputer Player/Asset", "drag DesktopComputer Player/Asset", "click quitGameButton", "wait 5");
        Play.Run("click gainTutorialButton", "wait 1");
        Play.Run(play);
        Assert.NotNull(Host.Find("Player/Asset/ISPConnection"));
        Assert.Contains("titleText \"End of Round 1\"", EndRound());
    }
}
