/*
 * Builds the shop's card library from the player's saved purchase counts, keeps those counts in
 * cardPurchaseMap, and handles buying one copy at a time. Start reconciles the saved data with the
 * playable card list, creates a shop card object for each name except NULL, and sorts them by
 * name; later view sort events re-sort them. Each purchase checks the balance and the copy cap,
 * charges the player, updates the map and the item, and refreshes the owned-over-ownable total.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : ItemManager
{
    /// <summary>
    /// Owned copies per card name; UpdateShopData replaces the whole map.
    /// </summary>
    public Dictionary<CardName, int> cardPurchaseMap;
    public Dictionary<CardName, GameObject> libraryObjectMap;
    public List<GameObject> cardList;
    public ShopView shopView;

    void Start()
    {
        // This map is overwritten inside InitializeLibrary by the data UpdateShopData reads.
        cardPurchaseMap = new Dictionary<CardName, int>();
        InitializeLibrary();
        shopView.onSortTypeChanged += SortLibrary;
        SortLibrary(SortType.CardName, false);
    }

    public GameObject GetCardObject(CardName name)
    {
        if (!libraryObjectMap.ContainsKey(name)) { return null; }

        return libraryObjectMap[name];
    }

    public int GetPurchaseQuantityForCard(CardName cardName)
    {
        if (!cardPurchaseMap.ContainsKey(cardName)) { return 0; }
        
        return cardPurchaseMap[cardName];
    }

    private void UpdateShopData()
    {
        // Loads the player's saved counts, keyed by card name.
        cardPurchaseMap = XML.GetShopFromXML(ProfileManager.instance.GetCurrentPlayer().XMLname);

        Dictionary<CardName, int> missingCards = new Dictionary<CardName, int>();

        // Check against gamedata to see if card does not exist anymore
        List<CardName> keyList = new List<CardName>(cardPurchaseMap.Keys);
        // Keys are iterated from a copy because removing from a dictionary while enumerating it
        // throws InvalidOperationException.
        foreach(CardName card in keyList)
        {
            if (!CardFactory.cardsAvailableForPlay.Contains(card))
            {
                cardPurchaseMap.Remove(card);
            }
        }

        // Check if it exists in shops (new update or cards added to shop list)
        foreach (CardName cardInGameData in CardFactory.cardsAvailableForPlay)
        {
            if (!cardPurchaseMap.ContainsKey(cardInGameData))
            {
                // Playable cards absent from the saved data start at zero owned.
                missingCards.Add(cardInGameData, 0);
            }
        }

        // Update missing cards to Shop, and local dictionary
        foreach(CardName missingCard in missingCards.Keys)
        {
            // Each missing card gets a new profile entry and is then set to zero, so the saved and
            // in-memory data agree.
            ProfileWriter.InsertPlayerShopData(missingCard);
            ProfileWriter.UpdatePlayerShopData(missingCard, missingCards[missingCard]);
            cardPurchaseMap.Add(missingCard, missingCards[missingCard]);
        }
    }

    private void InitializeLibrary()
    {
        UpdateShopData();

        libraryObjectMap = new Dictionary<CardName, GameObject>();
        // Add buttons for each card that you can buy
        foreach (CardName name in cardPurchaseMap.Keys)
        {
            // CardName.NULL gets no shop entry, but it still counts toward the owned and ownable
            // totals.
            if (name == CardName.NULL) continue;
            // Every other card name gets one shop object, so libraryObjectMap and cardList hold no
            // NULL entry.
            CreateCardForLibrary(name, cardPurchaseMap[name]);
        }
        shopView.UpdateNumberOfCardsOwned(GetNumberOfCardsOwned(), GetTotalNumberOfOwnableCards());
    }

    private void CreateCardForLibrary(CardName cardName, int numOwned)
    {
        GameObject card = CreateCard(cardName);
        // The object is placed under the shop container right away, and SortLibrary in Start then
        // fixes its order.
        card.transform.SetParent(shopView.shopItemContainer.transform, false);

        ShopItem shopComponent = card.GetComponentInChildren<ShopItem>(true);
        DeckItem deckComponent = card.GetComponentInChildren<DeckItem>(true);
        shopComponent.Initialize(cardName, numOwned, CardFactory.GetCardCost(cardName));

        // The same prefab holds both views; here the deck view is hidden and the shop view shown,
        // the reverse of what DeckManager does.
        deckComponent.gameObject.SetActive(false);
        shopComponent.gameObject.SetActive(true);

        libraryObjectMap.Add(cardName, card);
        cardList.Add(card);
    }

    public void PurchaseItem(ShopItem item)
    {
        if (ProfileManager.instance.GetCurrentPlayer().currentBalance < item.cost)
        {
            DisplayErrorMessage($"You don't have enough money for that.");
            return;
        }

        // Buying stops at the copy cap: with 4 owned the purchase is refused, while with 3 owned
        // it goes through and reaches 4.
        if (cardPurchaseMap.ContainsKey(item.cardName) && cardPurchaseMap[item.cardName] >= DeckManager.namedCardLimitInDeck)
        {
            DisplayErrorMessage($"You cannot purchase more than {DeckManager.namedCardLimitInDeck} copies of that card.");
            return;
        }

        // Update player balance
        ProfileManager.instance.GetCurrentPlayer().UpdateCurrency(-item.cost);
        // Update player statistic
        ProfileManager.instance.GetCurrentPlayer().UpdateCardsPurchased(1);
        // Update Shop Data
        cardPurchaseMap[item.cardName] += 1;
        // Raises the item's own count and saves it to the profile; the map was raised just above,
        // so both hold the same total.
        item.HandlePurchase();
        shopView.UpdateNumberOfCardsOwned(GetNumberOfCardsOwned(), GetTotalNumberOfOwnableCards());
    }

    private int GetNumberOfCardsOwned()
    {
        int runningCards = 0;

        // Sums every key, including CardName.NULL.
        foreach (CardName name in cardPurchaseMap.Keys)
        {
            runningCards += cardPurchaseMap[name];
        }

        return runningCards;
    }

    private int GetTotalNumberOfOwnableCards()
    {
        int totalCards = 0;

        foreach (CardName name in cardPurchaseMap.Keys)
        {
            // Each card name, NULL included, can be owned up to the cap, so 10 names give 40.
            totalCards += DeckManager.namedCardLimitInDeck;
        }

        return totalCards;
    }

    private void SortLibrary(SortType sortType, bool isReversed)
    {
        // Quantity sorting reads cardPurchaseMap, which holds a key for every card in cardList
        // because each card was built from its keys.
        List<GameObject> sortedShopList = GetSortedList(sortType, isReversed, cardList, cardPurchaseMap);
        cardList.Clear();
        cardList.AddRange(sortedShopList);

        for (int i = 0; i < cardList.Count; i++)
        {
            GameObject card = cardList[i];
            card.transform.SetParent(shopView.shopItemContainer.transform, false);
            card.transform.SetSiblingIndex(i);
        }
    }
}
