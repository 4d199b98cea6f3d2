/*
 * Keeps the deck being edited as two maps keyed by card name, one from name to copy count and one
 * from name to card object, plus deckList, which holds the same objects in display order. Every
 * add, remove, clear and delete updates all three together. Seeding, loading and clearing go
 * through AddCardToDeck and ClearDeck, which also keep the running card count and the DeckView
 * labels current. DeckView sort events drive SortDeck, which reorders deckList and the container's
 * children to match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DeckManager : ItemManager
{
    /// <summary>
    /// Copies per card name; every key here must also be in deckObjectMap, since ClearDeck and
    /// RemoveCardFromDeck look objects up by these keys.
    /// </summary>
    public Dictionary<CardName, int> deckQuantityMap;
    public Dictionary<CardName, GameObject> deckObjectMap;
    public List<GameObject> deckList;
    public string currentDeckLoadedName;

    /// <summary>
    /// Running total kept step by step through ModifyDeckCount and SetDeckCount, whereas
    /// GetCardCountInDeck recomputes the sum from the map.
    /// </summary>
    public int currentDeckCount;
    /// <summary>
    /// Per-name copy cap, also read by ShopItem and ShopManager as the most copies a player can
    /// own.
    /// </summary>
    public const int namedCardLimitInDeck = 4;

    public DeckView deckView;

    void Start()
    {
        deckObjectMap = new Dictionary<CardName, GameObject>();
        deckQuantityMap = new Dictionary<CardName, int>();
        // Subscribing here means any change to the view's sort dropdown or reverse toggle re-sorts
        // this deck.
        deckView.onSortTypeChanged += SortDeck;
        NewDeck();
    }

    public void NewDeck()
    {
        // Clearing first destroys the old card objects, and the maps are then replaced so the
        // seeded cards start from empty.
        ClearDeck();
        deckObjectMap = new Dictionary<CardName, GameObject>();
        deckQuantityMap = new Dictionary<CardName, int>();
        // A new deck starts with one ISPConnection and one DesktopComputer, the two cards
        // RemoveCardFromDeck never lets drop below one.
        AddCardToDeck(CardName.ISPConnection);
        AddCardToDeck(CardName.DesktopComputer);
        SetDeckName("New Deck");
    }

    public void LoadDeck(string deckName)
    {
        ClearDeck();
        deckObjectMap = new Dictionary<CardName, GameObject>();
        deckQuantityMap = new Dictionary<CardName, int>();

        // Returns a map from card name to stored count for the named deck, or null when the deck
        // is missing. The old deck is already cleared by this point, so on that error the deck
        // stays empty with a count of zero.
        Dictionary<CardName, int> deckOfCards = XML.GetDeckFromXML(ProfileManager.instance.GetCurrentPlayer().xml, deckName);

        if (deckOfCards == null)
        {
            DisplayErrorMessage($"ERROR: Deck not found.");
            return;
        }

        foreach (CardName name in deckOfCards.Keys)
        {
            // Each key is new to the cleared map, so the stored count goes in whole through
            // CreateCardForDeck without passing the copy-cap check.
            AddCardToDeck(name, deckOfCards[name]);
        }

        SetDeckName(deckName);
        // Loaded decks come up sorted by name in ascending order, regardless of the dropdown's
        // current selection.
        SortDeck(SortType.CardName, false);
    }

    public void ClearDeck()
    {
        // Guards against calls made before Start has built the maps.
        if (deckQuantityMap == null) { return; }

        foreach (CardName name in deckQuantityMap.Keys)
        {
            // Unity's Destroy takes effect at the end of the frame, so the objects remain valid
            // while the maps are cleared below.
            Destroy(deckObjectMap[name]);
        }

        deckQuantityMap.Clear();
        deckObjectMap.Clear();
        deckList.Clear();

        SetDeckCount(0);
    }

    public void SetDeckName(string deckName)
    {
        currentDeckLoadedName = deckName;
        deckView.SetDeckName(deckName);
    }

    public int GetCardCountInDeck()
    {
        int runningCount = 0;
        foreach(CardName name in deckQuantityMap.Keys)
        {
            runningCount += deckQuantityMap[name];
        }
        return runningCount;
    }

    public void AddCardToDeck(CardName cardName, int quantity = 1)
    {
        if (!deckQuantityMap.ContainsKey(cardName))
        {
            CreateCardForDeck(cardName, quantity);
        }
        else
        {
            // Only existing entries are capped: with 3 copies held, adding 2 gives 5 > 4, so the
            // add is refused with nothing changed.
            if (deckQuantityMap[cardName] + quantity > namedCardLimitInDeck)
            {
                DisplayErrorMessage($"You can only have {namedCardLimitInDeck} copies of that card in a deck.");
                return;
            }

            deckQuantityMap[cardName] += quantity;
        }

        // Runs for both branches, so the card's label shows the new total, for example 2 after
        // adding one copy to a single copy.
        deckObjectMap[cardName].GetComponentInChildren<DeckItem>().SetQuantity(deckQuantityMap[cardName]);
        ModifyDeckCount(quantity);

        // Reparents every deck object under the view's container so a newly created card appears;
        // it does not reorder them.
        deckView.UpdateDeckView(deckObjectMap.Values.ToList());
    }

    public void RemoveCardFromDeck(CardName cardName, int quantity = 1)
    {
        if (!deckQuantityMap.ContainsKey(cardName)) { return; }

        // Check special cards, you can't have a deck without atleast one ISPConnection or DesktopComputer
        if(cardName == CardName.DesktopComputer || cardName == CardName.ISPConnection)
        {
            // With one DesktopComputer held, removing 1 gives 0 < 1, so the removal is refused.
            if (deckQuantityMap[cardName] - quantity < 1)
            {
                DisplayErrorMessage($"All decks must have at least one {cardName}");
                return;
            }
        }

        deckQuantityMap[cardName] -= quantity;
        deckObjectMap[cardName].GetComponentInChildren<DeckItem>().SetQuantity(deckQuantityMap[cardName]);

        // At zero copies, the entry and its object are dropped from both maps and from deckList.
        if (deckQuantityMap[cardName] <= 0)
        {
            DeleteCardFromDeck(cardName);
        }
        // The deck count falls by the requested quantity.
        ModifyDeckCount(-quantity);

        deckView.UpdateDeckView(deckObjectMap.Values.ToList());
    }

    private void DeleteCardFromDeck(CardName cardName)
    {
        deckQuantityMap.Remove(cardName);
        // The object is read from deckObjectMap before that key is removed, so this order matters.
        deckList.Remove(deckObjectMap[cardName]);
        Destroy(deckObjectMap[cardName]);
        deckObjectMap.Remove(cardName);
    }

    private void CreateCardForDeck(CardName cardName, int quantity)
    {
        GameObject card = CreateCard(cardName);

        // Passing true finds the ShopItem and DeckItem even on inactive children, because the card
        // prefab carries both views.
        DeckItem deckItem = card.GetComponentInChildren<DeckItem>(true);
        ShopItem shopItem = card.GetComponentInChildren<ShopItem>(true);
        // The shop view is initialised with zero owned and then hidden, so only the deck view and
        // its count show.
        shopItem.Initialize(cardName, 0, CardFactory.GetCardCost(cardName));
        deckItem.Initialize(cardName, quantity);

        shopItem.gameObject.SetActive(false);
        deckItem.gameObject.SetActive(true);

        deckQuantityMap.Add(cardName, quantity);
        deckObjectMap.Add(cardName, card);
        deckList.Add(card);
    }

    public GameObject GetCardObject(CardName name)
    {
        if (!deckObjectMap.ContainsKey(name)) { return null;  }

        return deckObjectMap[name];
    }

    public int GetQuantityOfCardInDeck(CardName cardName)
    {
        if (!deckQuantityMap.ContainsKey(cardName)) { return 0; }

        return deckQuantityMap[cardName];
    }

    public void ModifyDeckCount(int value)
    {
        SetDeckCount(currentDeckCount + value);
    }

    public void SetDeckCount(int value)
    {
        currentDeckCount = value;
        deckView.SetDeckCount(currentDeckCount);
    }

    private void SortDeck(SortType sortType, bool isReversed)
    {
        // The sorted result is copied back into the same deckList instance. Each object's sibling
        // index is then set to its position, so the container displays that order.
        List<GameObject> sortedDeckList = GetSortedList(sortType, isReversed, deckList, deckQuantityMap);
        deckList.Clear();
        deckList.AddRange(sortedDeckList);

        for (int i = 0; i < deckList.Count; i++)
        {
            GameObject card = deckList[i];
            card.transform.SetParent(deckView.deckObjectContainer.transform, false);
            card.transform.SetSiblingIndex(i);
        }
    }
}
