// Part of the host, which does the Unity engine's part: the DeckBuilder scene, where a signed-in
// player buys cards in the shop and builds, saves, loads and deletes decks.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildDeckBuilder()
    {
        // The object named Canvas is the parent of every object built in this scene.
        Transform canvas = Build.Obj("Canvas").transform;
        // The factory's prefab is the two-row card built by DeckBuilderCard, not the gameplay
        // card.
        Build.Obj("CardFactory", canvas).AddComponent<CardFactory>().cardPrefab = DeckBuilderCard();
        ShopManager shop = Build.Obj<ShopManager>("ShopManager", canvas);
        // Both managers start with empty lists rather than null.
        shop.cardList = new List<GameObject>();
        shop.shopView = Build.Obj<ShopView>("ShopView", canvas);
        DeckManager deck = Build.Obj<DeckManager>("DeckManager", canvas);
        deck.deckList = new List<GameObject>();
        deck.deckView = Build.Obj<DeckView>("DeckView", canvas);

        DeckBuilder builder = Build.Obj("DeckBuilder", canvas).AddComponent<DeckBuilder>();
        builder.shopManager = shop;
        builder.deckManager = deck;
        // Part adds a single component and fills nothing, so each field set here holds exactly one
        // plain component.
        builder.cardDisplay = Part<Image>("cardDisplay", builder.transform).gameObject;
        builder.warningDisplay = Part<Animator>("warningDisplay", builder.transform, false).gameObject;
        builder.warningMessage = Part<TextMeshProUGUI>("warningMessage", builder.warningDisplay.transform);
        // Both overlays and the deck selection window start inactive.
        builder.SaveOverlay = Build.Obj("SaveOverlay", builder.transform, false);
        builder.newName = Part<TMP_InputField>("newName", builder.SaveOverlay.transform);
        builder.confirmSaveDeckButton = Part<Button>("confirmSaveDeckButton", builder.SaveOverlay.transform);
        builder.overlayConfirmDelete = Build.Obj("overlayConfirmDelete", builder.transform, false);
        builder.deleteWarningTextMesh = Part<TextMeshProUGUI>("deleteWarningTextMesh", builder.overlayConfirmDelete.transform);
        builder.confirmDeleteDeckButton = Part<Button>("confirmDeleteDeckButton", builder.overlayConfirmDelete.transform);
        builder.cancelDeleteDeckButton = Part<Button>("cancelDeleteDeckButton", builder.overlayConfirmDelete.transform);
        builder.deckSelectionWindow = Build.Obj<MainMenuWindow>("deckSelectionWindow", canvas, false);
        BootButton("closeButton", builder.deckSelectionWindow.transform, () => builder.deckSelectionWindow.gameObject.SetActive(false));
        builder.deckButtonViewer = Build.Obj("deckButtonViewer", builder.deckSelectionWindow.transform);
        // The DeckButton prefab is a Button with a Text child, so Screen can show its label.
        builder.deckButtonPrefab = Labelled(Build.Prefab("DeckButton").AddComponent<Button>()).gameObject;
        Build.Fill(builder);
        // These two buttons exist only after the Fill above, which is why they are labelled after
        // it.
        Labelled(builder.purchaseCardButton);
        Labelled(builder.purchaseMaxButton);
        // The listener is persistent, so submitting the name field, including Host's submit
        // command, calls builder.OnSubmit.
        UnityEngine.Events.UnityEventTools.AddPersistentListener(builder.newName.onSubmit, builder.OnSubmit);
    }

    /// <summary>
    /// The deck builder's card: a list row whose root the managers give a Button and highlight
    /// Image, holding the row for the deck list and the row for the shop.
    /// </summary>
    static GameObject DeckBuilderCard()
    {
        // This Card is a second prefab named Card under the same Prefabs root as the gameplay
        // card.
        GameObject card = Build.Prefab("Card");
        card.AddComponent<Card>();
        Build.Obj<DeckItem>("DeckItem", card.transform);
        Build.Obj<ShopItem>("ShopItem", card.transform);
        return card;
    }

    /// <summary>
    /// Gives the button a TextMeshProUGUI child named Text to hold its label.
    /// </summary>
    static Button Labelled(Button button)
    {
        Part<TextMeshProUGUI>("Text", button.transform);
        return button;
    }
}
