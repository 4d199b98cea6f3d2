/*
 * Drives the deck builder end to end through Play.Run commands, then reads the results from the
 * screen text, from scene objects found by Host.Find and from the saved profile files. Open starts
 * a fresh run, and Enter walks from the main menu to the builder with the online toggle off, so
 * purchases and decks are written to disk. Tests that restart with Host.Start call Enter again to
 * show what was kept. Cheat has to run after signing in, because the added money goes to the
 * signed-in profile.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The deck builder and card shop, reached from the main menu after signing in.
/// </summary>
public class DeckBuilderTests
{
    /// <summary>
    /// The refusal shown when a purchase costs more than the balance. It is checked before any
    /// cheat and again after leaving the builder and coming back.
    /// </summary>
    const string Money = "You don't have enough money for that.";

    /// <summary>
    /// Starts the program with a fresh folder, plays offline (so the profile is saved), signs in,
    /// adds 10000 by the cheat code when asked and opens the deck builder.
    /// </summary>
    static void Open(bool cheat = true)
    {
        Play.Start();
        Enter(cheat);
    }

    /// <summary>
    /// Sign-in comes before Cheat so the currency lands on a loaded profile. The final wait gives
    /// the builder scene time to appear before the first click.
    /// </summary>
    static void Enter(bool cheat)
    {
        Play.Run("wait 30", "click SettingsButton", "set onlineToggle false", "click SettingsView/closeButton", "click offlineSignInButton");
        if (cheat)
        {
            Cheat();
        }
        Play.Run("click DeckBuilderButton", "wait 5");
    }

    static void Cheat()
    {
        // Toggles the console open, submits the code and toggles it shut. MainMenuTests enters the
        // same code in other letter case and it is still accepted.
        Play.Run("key BackQuote", "type cheatInputField \"packet protector\"", "key Return", "key BackQuote");
    }

    static string Shown(string path)
    {
        return Host.Find(path).GetComponent<TMP_Text>().text;
    }

    static List<string> Rows(string container)
    {
        // Returns the child names in display order, which is how the sort checks compare one order
        // with another.
        return Host.Find(container).transform.Cast<Transform>().Select(t => t.name).ToList();
    }

    static void AddAllOwned()
    {
        // Presses add-max on each base-deck card, so the deck ends up holding every owned copy: 53
        // cards, the same as the shop's owned total.
        foreach (KeyValuePair<CardName, int> owned in CardFactory.baseDeck)
        {
            Play.Run("click shopItemContainer/" + owned.Key, "click addMaxButton");
        }
    }

    [Fact]
    public void ShopListsEveryCardOwnedAndSortsByEachOrder()
    {
        Open(false);
        // Before any sort is picked, the rows are every card available for play in name order.
        Assert.Equal(CardFactory.cardsAvailableForPlay.OrderBy(c => c.ToString()).Select(c => c.ToString()), Rows("shopItemContainer"));
        // Owned copies over the per-card limit: three DesktopComputer owned out of four.
        Assert.Equal("3 / 4", Shown("shopItemContainer/DesktopComputer/ShopItem/quantityText"));
        Assert.Contains("totalCardsOwned \"# Cards Owned: 53/292\"", Play.Run("screen"));
        // For each of the five sort orders, the reverse toggle must flip the list exactly. The
        // toggle is cleared afterwards so the next order starts unreversed.
        for (int order = 0; order < 5; order++)
        {
            Play.Run("set ShopView/sortDropdown " + order);
            List<string> rows = Rows("shopItemContainer");
            Play.Run("set ShopView/sortReverseToggle true");
            rows.Reverse();
            Assert.Equal(rows, Rows("shopItemContainer"));
            Play.Run("set ShopView/sortReverseToggle false");
        }
        Play.Run("set ShopView/sortDropdown 3");
        Assert.Equal("BackupFailure", Rows("shopItemContainer")[0]);
        Assert.Equal("PowerOutage", Rows("shopItemContainer").Last());
    }

    [Fact]
    public void BuyOneThenTheRestIsSavedAndRefusedAtFour()
    {
        Open(false);
        // Without the cheat the balance cannot cover a CISO, so the purchase is refused with the
        // money warning.
        Assert.Contains("warningMessage \"" + Money, Play.Run("click shopItemContainer/CISO", "click purchaseCardButton", "screen"));
        Cheat();
        // Worked numbers: 10000 after the cheat, less 500 for one CISO, gives 9500. Buying the
        // other three at 500 each reaches 8000 and the cap of 4, and then the purchase button is
        // disabled.
        Assert.Contains("profileCurrency \"9500\"", Play.Run("click shopItemContainer/CISO", "click purchaseCardButton", "screen"));
        Assert.Equal("1 / 4", Shown("shopItemContainer/CISO/ShopItem/quantityText"));
        Assert.Contains("purchaseCardButton [button, disabled]", Play.Run("click purchaseMaxButton", "screen"));
        // After the restart, the count and the balance shown must come back from the saved
        // profile.
        Host.Start();
        Enter(false);
        Assert.Equal("4 / 4", Shown("shopItemContainer/CISO/ShopItem/quantityText"));
        Assert.Contains("profileCurrency \"8000\"", Play.Run("screen"));
    }

    [Fact]
    public void BuyingWhileADeckCardIsShownAddsToTheOwnedCount()
    {
        Open();
        Play.Run("click deckObjectContainer/DesktopComputer", "click purchaseCardButton");
        // Buying while a deck row is selected still raises the saved owned count, from 3 to 4.
        Assert.Equal(4, XML.GetShopFromXML("LocalPlayer")[CardName.DesktopComputer]);
        Assert.Equal("4 / 4", Shown("shopItemContainer/DesktopComputer/ShopItem/quantityText"));
    }

    [Fact]
    public void BuildADeckWithinOwnedCopiesKeepingTheRequiredCards()
    {
        Open();
        Play.Run("click shopItemContainer/Host_BasedFirewall", "click addCardButton");
        Assert.Equal("1", Shown("deckObjectContainer/Host_BasedFirewall/DeckItem/quantityText"));
        // Add-max stops at the three owned copies and then disables itself.
        Assert.Contains("addMaxButton [button, disabled]", Play.Run("click addMaxButton", "screen"));
        Assert.Equal("3", Shown("deckObjectContainer/Host_BasedFirewall/DeckItem/quantityText"));
        // Two required cards plus three firewalls, less the one removed, gives 4.
        Assert.Contains("# Cards In Deck: 4", Play.Run("click removeCardButton", "screen"));
        Play.Run("click removeMaxButton");
        Assert.Null(Host.Find("deckObjectContainer/Host_BasedFirewall"));
        // No CISO is owned, so it cannot be added to the deck.
        Assert.Contains("addCardButton [button, disabled]", Play.Run("click shopItemContainer/CISO", "screen"));
        // Removing the deck's only ISPConnection is refused with a message, and the copy stays.
        string screen = Play.Run("click deckObjectContainer/ISPConnection", "click removeCardButton", "screen");
        Assert.Contains("All decks must have at least one ISPConnection", screen);
        Assert.Equal("1", Shown("deckObjectContainer/ISPConnection/DeckItem/quantityText"));
        Play.Run("click shopItemContainer/AntiMalware__Virus", "click addMaxButton", "set DeckView/sortDropdown 3");
        // Sort order 3 puts the three deck rows in this order; the reverse toggle then brings
        // AntiMalware__Virus to the top.
        Assert.Equal(new[] { "DesktopComputer", "ISPConnection", "AntiMalware__Virus" }, Rows("deckObjectContainer"));
        Play.Run("set DeckView/sortReverseToggle true");
        Assert.Equal("AntiMalware__Virus", Rows("deckObjectContainer")[0]);
        // A new deck drops back to the two required cards.
        Assert.Contains("# Cards In Deck: 2", Play.Run("click newDeckButton", "screen"));
    }

    [Fact]
    public void SaveLoadAndDeleteDecks()
    {
        Open();
        // Saving is refused below 50 cards; the full owned set of 53 is enough.
        Assert.Contains("at least 50 cards", Play.Run("click saveDeckButton", "screen"));
        AddAllOwned();
        // StarterDeck is already taken, so the name is refused, and confirming anyway leaves the
        // deck named New Deck.
        Play.Run("click saveDeckButton", "type newName StarterDeck", "submit newName");
        Assert.Contains("Needs a different name.", Play.Run("screen"));
        Assert.Contains("deckNameDisplay \"New Deck\"", Play.Run("click confirmSaveDeckButton", "screen"));
        // Once Mine is saved the name field closes, and the restart below proves the deck reached
        // disk.
        Play.Run("type newName Mine", "submit newName", "click newDeckButton");
        Assert.Null(Host.Find("newName"));
        Host.Start();
        Enter(false);
        Play.Run("click loadDeckButton", "click deckButtonViewer/Mine");
        Assert.Contains("deckNameDisplay \"Mine\"", Play.Run("screen"));
        Assert.Contains("# Cards In Deck: 53", Play.Run("screen"));
        // Cancelling the delete leaves the loaded deck in place; confirming removes StarterDeck,
        // so only Mine stays saved.
        Play.Run("click deleteDeckButton", "click deckButtonViewer/StarterDeck", "click cancelDeleteDeckButton");
        Assert.Contains("deckNameDisplay \"Mine\"", Play.Run("screen"));
        Play.Run("click deleteDeckButton", "click deckButtonViewer/StarterDeck", "click confirmDeleteDeckButton");
        Assert.Equal(new[] { "Mine" }, XML.LoadPlayerXML("LocalPlayer").GetDeckNames());
    }

    [Fact]
    public void SavingNeedsAnIspConnectionAndADesktopComputer()
    {
        Open();
        // ProfileWriter stores these decks directly, without the builder's checks. That lets a
        // deck missing a required card be loaded and then refused at save time.
        ProfileWriter.UpdatePlayerDeck(new Dictionary<CardName, int> { { CardName.DesktopComputer, 1 } }, "NoISP");
        ProfileWriter.UpdatePlayerDeck(new Dictionary<CardName, int> { { CardName.ISPConnection, 1 } }, "NoDesktop");
        Play.Run("click loadDeckButton", "click deckButtonViewer/NoISP", "click saveDeckButton");
        Assert.Contains("such as the ISP Connection card.", Play.Run("screen"));
        Play.Run("click loadDeckButton", "click deckButtonViewer/NoDesktop", "click saveDeckButton");
        Assert.Contains("such as the Desktop Computer card.", Play.Run("screen"));
    }

    [Fact]
    public void AfterLeavingAndComingBackEverythingStillWorks()
    {
        Open(false);
        // Counts the static event's handlers on the first visit. An equal count after leaving and
        // returning shows that another visit leaves the number of subscriptions unchanged.
        int handlers = ItemManager.onErrorOccurred.GetInvocationList().Length;
        Play.Run("click exitButton", "wait 5");
        Assert.StartsWith("Scene MainMenu", Play.Run("screen"));
        Play.Run("click DeckBuilderButton", "wait 5");
        Assert.Contains(Money, Play.Run("click shopItemContainer/CISO", "click purchaseCardButton", "screen"));
        Assert.Equal(handlers, ItemManager.onErrorOccurred.GetInvocationList().Length);
    }
}
