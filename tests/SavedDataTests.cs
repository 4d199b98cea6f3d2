/*
 * Checks the saved-data rules directly, without starting the game. Each test first calls
 * Play.NewDataFolder so its files land in an empty folder. Missing profiles and missing decks read
 * as null instead of throwing.
 */
using System.IO;
using Xunit;

/// <summary>
/// The saved-data rules that profile, deck and opponent jobs rest on.
/// </summary>
public class SavedDataTests
{
    [Fact]
    public void MissingProfileAndMissingDeckReadAsNull()
    {
        Play.NewDataFolder();
        Assert.Null(XML.LoadPlayerXML("Nobody"));
        XML.CreateLocalPlayer("Someone", new UnityEngine.Color32(1, 2, 3, 255), 0, false, "Mascot2.0");
        var xml = XML.LoadPlayerXML("Someone");
        Assert.Equal(new[] { "StarterDeck" }, xml.GetDeckNames());
        Assert.Null(XML.GetDeckFromXML(xml, "NoSuchDeck"));
        Assert.Equal(new[] { "Someone" }, XML.GetPlayerNames());
    }

    [Fact]
    public void OpponentFilesAreRebuiltAfterDeletion()
    {
        Play.NewDataFolder();
        Assert.Equal(new[] { "ChaoticBot", "AttackerBot", "DefenderBot", "BuilderBot" }, XMLAI.GetAINames());
        XMLUtility.Delete("DefenderBot");
        Assert.False(File.Exists(XMLUtility.GetPathForXMLFile("DefenderBot")));
        // Listing the opponents again rewrites the deleted file, and the empty player list that
        // follows shows that opponent files are not counted as players.
        XMLAI.GetAINames();
        Assert.NotNull(XML.GetDeckFromXML(XML.LoadPlayerXML("DefenderBot"), "StarterDeck"));
        Assert.Empty(XML.GetPlayerNames());
    }
}
