using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
///     Allows the user to build a custom deck for the main game.
///     Users have access only to cards in their collection (in other words, cards
///     that were purchased in the shop).  
///     A deck must hold at least 50 cards before it can be saved.
/// </summary>
public class DeckBuilder : MonoBehaviour
{
    #region Inspector Variables

    /// <summary>
    ///     Exit button, which takes user back to main menu.
    /// </summary>
    public Button exitButton;

    /// <summary>
    ///     Adds a card to a user's deck.
    /// </summary>
    public Button addCardButton;

    /// <summary>
    ///     Removes a card from a user's deck.
    /// </summary>
    public Button removeCardButton;

    /// <summary>
    ///     Adds all missing cards to a user's deck.
    /// </summary>
    public Button addMaxButton;

    /// <summary>
    ///     Removes all of this card from the deck.
    /// </summary>
    public Button removeMaxButton;

    /// <summary>
    ///     Allows a user to purchase a card.
    /// </summary>
    public Button purchaseCardButton;

    /// <summary>
    /// Allows users purchase all remaining copies of a card.
    /// </summary>
    public Button purchaseMaxButton;

    /// <summary>
    /// Clears the current deck.
    /// </summary>
    public Button newDeckButton;

    /// <summary>
    /// Allows the user to load an existing deck.
    /// </summary>
    public Button loadDeckButton;

    /// <summary>
    /// Saves the deck.
    /// </summary>
    public Button saveDeckButton;

    /// <summary>
    /// Saves the deck for reals.
    /// </summary>
    public Button confirmSaveDeckButton;

    /// <summary>
    /// Deletes a deck.
    /// </summary>
    public Button deleteDeckButton;

    /// <summary>
    /// Cancels the deletion of the deck.
    /// </summary>
    public Button cancelDeleteDeckButton;

    /// <summary>
    /// Confirms the deletion of the deck.
    /// </summary>
    public Button confirmDeleteDeckButton;

    /// <summary>
    /// Card that shows card information.
    /// </summary>
    public GameObject cardDisplay;

    private GameObject cardObjectOnDisplay;

    private Image cardDisplayImage;

    /// <summary>
    /// The Deck Selection flyout menu.
    /// </summary>
    public MainMenuWindow deckSelectionWindow;

    /// <summary>
    /// The GameObject the holds the buttons for deck selection.
    /// </summary>
    public GameObject deckButtonViewer;

    /// <summary>
    /// The Buttonprefab for decks.
    /// </summary>
    public GameObject deckButtonPrefab;

    /// <summary>
    /// Delete warning text mesh.
    /// </summary>
    public TextMeshProUGUI deleteWarningTextMesh;

    /// <summary>
    /// Delete overlay.
    /// </summary>
    public GameObject overlayConfirmDelete;

    /// <summary>
    /// Save overlay.
    /// </summary>
    public GameObject SaveOverlay;

    /// <summary>
    /// Warning.
    /// </summary>
    public GameObject warningDisplay;

    /// <summary>
    /// Warning message for user clicking somewhere they shouldn't.
    /// </summary>
    public TextMeshProUGUI warningMessage;

    public TMP_InputField newName;

    #endregion

    #region Public Variables

    /// <summary>
    /// Cards available for purchasing.
    /// </summary>
    public ShopManager shopManager;

    /// <summary>
    /// Cards the user has selected to "run" in their deck.
    /// </summary>
    public DeckManager deckManager;

    public List<string> deckNames;

    public List<Button> deckButtons;

    private string tmpDeckName;

    private Dictionary<CardName, int> tmpDeckQuantity;

    #endregion

    #region DeckBuilder Implementation

    /// <summary>
    /// Rewires the shared action buttons to the clicked card; old listeners are removed first so
    /// one click never acts on a card shown earlier.
    /// </summary>
    public void HandleCardClicked(GameObject cardObject)
    {
        cardObjectOnDisplay = cardObject;
        CardName cardName = cardObjectOnDisplay.GetComponent<Card>().nameEnum;
        cardDisplayImage.sprite = CardFactory.LoadSprite(EnumHelper.GetCardFilename(cardName));
        cardDisplay.SetActive(true);


        //Behavior to remove old events to handle the buttons. 
        purchaseCardButton.onClick.RemoveAllListeners();
        purchaseMaxButton.onClick.RemoveAllListeners();
        addCardButton.onClick.RemoveAllListeners();
        removeCardButton.onClick.RemoveAllListeners();
        addMaxButton.onClick.RemoveAllListeners();
        removeMaxButton.onClick.RemoveAllListeners();

        // The shop's own row, since the shop item of a deck-list card is hidden and counts 0.
        var item = shopManager.GetCardObject(cardName).GetComponentInChildren<ShopItem>(true); 

        //Handlers to simply use inside of the delegates to the OnClick Events within the Button's Event Triggers. 
        purchaseCardButton.onClick.AddListener(() => { HandlePurchase(item); });
        purchaseMaxButton.onClick.AddListener(() => { HandleMaxPurchase(item); });
        addCardButton.onClick.AddListener(() => { ValidateAddToDeck(cardName); });
        removeCardButton.onClick.AddListener(() => { ValidateRemovalFromDeck(cardName); });
        addMaxButton.onClick.AddListener(() => { ValidateMaxAddToDeck(cardName); });
        removeMaxButton.onClick.AddListener(() => { ValidateMaxRemovalFromDeck(cardName); });

        // Disable buttons based on legality.
        UpdatePurchasableState(cardObject.GetComponentInChildren<ShopItem>(true));
        UpdateMaxPurchasableState(cardObject.GetComponentInChildren<ShopItem>(true));
        UpdateAddableState(cardName);
        UpdateRemovableState(cardName);
    }

    private void HandlePurchase(ShopItem item)
    {
        shopManager.PurchaseItem(item);
        UpdatePurchasableState(item);
        UpdateMaxPurchasableState(item);
        UpdateAddableState(item.cardName);
        UpdateRemovableState(item.cardName);
    }

    /// <summary>
    /// Buys up to four copies in total, e.g. 1 owned gives 3 purchases; each one re-checks and
    /// refreshes the buttons.
    /// </summary>
    private void HandleMaxPurchase(ShopItem item)
    {
        int purchaseQuantity = shopManager.GetPurchaseQuantityForCard(item.cardName);

        for(int i = 0; i < DeckManager.namedCardLimitInDeck - purchaseQuantity; i++)
        {
            HandlePurchase(item);
        }
    }

    private void HandleError(string errorMessage)
    {
        DisplayErrorMessage(errorMessage);
    }

    /// <summary>
    /// Adding is allowed only while the deck holds fewer copies than owned and fewer than four.
    /// </summary>
    private void UpdateAddableState(CardName cardName)
    {
        int totalPurchasedAmount = shopManager.GetPurchaseQuantityForCard(cardName);
        int totalInDeck = deckManager.GetQuantityOfCardInDeck(cardName);
        if (totalPurchasedAmount <= 0 || totalInDeck >= totalPurchasedAmount || totalInDeck >= DeckManager.namedCardLimitInDeck)
        {
            addCardButton.GetComponent<Button>().interactable = false;
            addMaxButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            addCardButton.GetComponent<Button>().interactable = true;
            addMaxButton.GetComponent<Button>().interactable = true;
        }
    }

    private void UpdateRemovableState(CardName cardName)
    {
        if(deckManager.GetQuantityOfCardInDeck(cardName) <= 0)
        {
            removeCardButton.GetComponent<Button>().interactable = false;
            removeMaxButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            removeCardButton.GetComponent<Button>().interactable = true;
            removeMaxButton.GetComponent<Button>().interactable = true;
        }
    }

    private void UpdatePurchasableState(ShopItem item)
    {
        var purchaseQuantity = shopManager.GetPurchaseQuantityForCard(item.cardName);

        // Four copies is the cap on ownership; the listener is dropped as well as the button
        // disabled.
        if (purchaseQuantity >= DeckManager.namedCardLimitInDeck)
        {
            purchaseCardButton.onClick.RemoveAllListeners();
            purchaseCardButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            purchaseCardButton.GetComponent<Button>().interactable = true;
        }
        
        purchaseCardButton.GetComponentInChildren<TextMeshProUGUI>().text = "Buy for " + item.cost; 
    }

    private void UpdateMaxPurchasableState(ShopItem item)
    {
        var purchaseQuantity = shopManager.GetPurchaseQuantityForCard(item.cardName);

        // Buy Max needs the balance to cover all missing copies, e.g. cost 10 with 1 owned needs
        // 30.
        if (purchaseQuantity >= DeckManager.namedCardLimitInDeck || item.cost * (DeckManager.namedCardLimitInDeck - purchaseQuantity) > ProfileManager.instance.GetCurrentPlayer().currentBalance)
        {
            purchaseMaxButton.onClick.RemoveAllListeners();
            purchaseMaxButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            purchaseMaxButton.GetComponent<Button>().interactable = true;
        }
        // The label is set even when disabled, so at four owned it reads "Buy Max for 0".
        purchaseMaxButton.GetComponentInChildren<TextMeshProUGUI>().text = "Buy Max for " + (item.cost * (DeckManager.namedCardLimitInDeck - purchaseQuantity));
    }

    /// <summary>
    /// Fills the deck up to the owned count, one card at a time.
    /// </summary>
    private void ValidateMaxAddToDeck(CardName cardName)
    {
        var totalPurchasedAmount = shopManager.GetPurchaseQuantityForCard(cardName);
        var currentQtyInDeck = deckManager.GetQuantityOfCardInDeck(cardName);
        
        if (currentQtyInDeck >= totalPurchasedAmount)
        {
            Debug.LogError("Cannot add more cards to the deck than you own.");
            return;
        }

        while (currentQtyInDeck < totalPurchasedAmount)
        {
            deckManager.AddCardToDeck(cardName, 1);
            currentQtyInDeck += 1;
        }

        UpdateAddableState(cardName);
        UpdateRemovableState(cardName);
    }

    private void ValidateMaxRemovalFromDeck(CardName cardName)
    {
        var qtyInDeck = deckManager.GetQuantityOfCardInDeck(cardName);

        if (qtyInDeck <= 0)
        {
            Debug.LogError("Cannot remove cards where none exist.");
            return;
        }

        while (qtyInDeck > 0)
        {
            deckManager.RemoveCardFromDeck(cardName, 1);
            qtyInDeck -= 1;
        }

        UpdateAddableState(cardName);
        UpdateRemovableState(cardName);
    }

    private void ValidateAddToDeck(CardName cardName)
    {
        var totalPurchasedAmount = shopManager.GetPurchaseQuantityForCard(cardName);
        if(deckManager.GetQuantityOfCardInDeck(cardName) >= totalPurchasedAmount)
        {
            Debug.LogError("Cannot add more cards to the deck than you own.");
            return;
        }

        deckManager.AddCardToDeck(cardName, 1);
        UpdateAddableState(cardName);
        UpdateRemovableState(cardName);
    }

    private void ValidateRemovalFromDeck(CardName cardName)
    {
        var qtyInDeck = deckManager.GetQuantityOfCardInDeck(cardName);
        if (qtyInDeck <= 0)
        {
            Debug.LogError("Cannot remove cards where none exist.");
            return;
        }

        deckManager.RemoveCardFromDeck(cardName, 1);
        UpdateAddableState(cardName);
        UpdateRemovableState(cardName);
    }
        
    /// <summary>
    /// Wires the static buttons once; the per-card buttons are wired in HandleCardClicked.
    /// </summary>
    private void Start()
    {
        exitButton.onClick.AddListener(() => { Exit(); });
        
        cardDisplayImage = cardDisplay.GetComponent<Image>();
        cardDisplay.SetActive(false);

        newDeckButton.onClick.AddListener(() => { deckManager.NewDeck(); });
        loadDeckButton.onClick.AddListener(() => {
            deckSelectionWindow.SetHeaderTitle("Select a Deck to Load");
            CreateDeckButtons(this.LoadDeck);
        });
        saveDeckButton.onClick.AddListener(() => { ValidateBuildRequirements(); });
        confirmSaveDeckButton.onClick.AddListener(() => { OnSubmit(); });
        deleteDeckButton.onClick.AddListener(() =>
        {
            deckSelectionWindow.SetHeaderTitle("Select a Deck to Delete");
            CreateDeckButtons(this.ConfirmDelete); });

        cancelDeleteDeckButton.onClick.AddListener(() => { CancelDelete(); });


        // Subscribed twice, so each click fires the handler twice; Exit removes both subscriptions
        // to match.
        ItemManager.onCardClicked += HandleCardClicked;
        ItemManager.onCardClicked += HandleCardClicked;
               
        ItemManager.onErrorOccurred += HandleError;
    }

    #region UI Implementation
    // Methods that are called when some UI is clicked.

    private void LoadDeck(string deckName) {
        deckManager.LoadDeck(deckName);
        deckSelectionWindow.gameObject.SetActive(false);
        // Re-shows the displayed card so its add and remove buttons reflect the loaded deck's
        // counts.
        if(cardObjectOnDisplay != null)
        {
            HandleCardClicked(cardObjectOnDisplay);
        }
    }

    private void Exit()
    {
        ItemManager.onCardClicked -= HandleCardClicked;
        ItemManager.onCardClicked -= HandleCardClicked;
        ItemManager.onErrorOccurred -= HandleError;
        SceneManager.LoadSceneAsync(EnumHelper.GetSceneNameFromEnum(SceneType.MainMenu), LoadSceneMode.Single);
    }

    public void Save()
    {
        deckManager.SetDeckName(newName.text);
        ProfileWriter.UpdatePlayerDeck(deckManager.deckQuantityMap, deckManager.currentDeckLoadedName);
        SaveOverlay.SetActive(false);
    }

    /// <summary>
    /// Puts back the deck snapshot taken by ConfirmDelete; requires that snapshot, since a null
    /// tmpDeckQuantity throws.
    /// </summary>
    private void RestoreDeck()
    {
        deckManager.ClearDeck();
        deckManager.SetDeckName(tmpDeckName);
        foreach(CardName cardName in tmpDeckQuantity.Keys)
        {
            deckManager.AddCardToDeck(cardName, tmpDeckQuantity[cardName]);
        }
        tmpDeckName = null;
        tmpDeckQuantity = null;
    }

    /// <summary>
    /// Deleting the deck that was on screen before the prompt starts a new deck; otherwise the
    /// earlier deck is restored.
    /// </summary>
    public void Delete(string deckName)
    {
        ProfileWriter.DeletePlayerDeck(deckName);

        // If the deck that is being deleted is the one currently in UI, launch a new deck methinks.
        if(deckName == tmpDeckName)
        {
            deckManager.NewDeck();
        } else
        {
            RestoreDeck();
        }
        overlayConfirmDelete.SetActive(false);
    }

    private void CancelDelete()
    {
        RestoreDeck();
        overlayConfirmDelete.SetActive(false);
    }

    /// <summary>
    /// Snapshots the current deck, then loads the chosen one so the user can see what they are
    /// about to delete.
    /// </summary>
    public void ConfirmDelete(string name)
    {
        tmpDeckName = deckManager.currentDeckLoadedName;
        tmpDeckQuantity = new Dictionary<CardName, int>();
        foreach (CardName cardName in deckManager.deckQuantityMap.Keys)
        {
            tmpDeckQuantity.Add(cardName, deckManager.deckQuantityMap[cardName]);
        }
        this.LoadDeck(name);

        deleteWarningTextMesh.text = "Are you sure you want to <color=#FF0000>delete</color> the deck \"" + name + "\"?";
        confirmDeleteDeckButton.onClick.RemoveAllListeners();
        confirmDeleteDeckButton.onClick.AddListener(() => { Delete(name); });
        this.deckSelectionWindow.gameObject.SetActive(false);
        overlayConfirmDelete.SetActive(true);
    }

    /// <summary>
    /// The starter deck name is reserved and cannot be saved over.
    /// </summary>
    public void OnSubmit()
    {
        if (newName.text == "StarterDeck")
        {
            DisplayErrorMessage("Needs a different name.");
            return;
        }
        deckManager.currentDeckLoadedName = newName.text;
        newName.DeactivateInputField();
        Save();
        SaveOverlay.SetActive(false);
    }
    #endregion

    #region Validation

    /// <summary>
    /// Validates the requirements for saving.
    /// </summary>
    private void ValidateBuildRequirements()
    {
        // Checks run in order and only the first failure is shown; the deck needs an ISP
        // Connection, a Desktop Computer and 50 cards before naming.
        if (deckManager.GetQuantityOfCardInDeck(CardName.ISPConnection) == 0)
        {
            DisplayErrorMessage("You must have at least one Asset - Service Provider card in the deck, such as the ISP Connection card.");
        }

        // System cards.
        else if (deckManager.GetQuantityOfCardInDeck(CardName.DesktopComputer) == 0)
        {
            DisplayErrorMessage("You must have at least one Asset - System card in the deck, such as the Desktop Computer card.");
        }

        // Cards total
        else if (deckManager.GetCardCountInDeck() < 50)
        {
            DisplayErrorMessage("You must have at least 50 cards in a deck.");
        }

        else
        {
            NameDeck();
        }
    }

    #endregion

    /// <summary>
    /// Provides a name for the deck so it can be saved.
    /// </summary>
    public void NameDeck()
    {
        SaveOverlay.SetActive(true);
        newName.ActivateInputField();
    }

    /// <summary>
    /// Destroys the previous deck buttons before building new ones so the list never shows
    /// duplicates.
    /// </summary>
    public void CreateDeckButtons(Action<string> onClickAction)
    {
        if(deckButtons != null)
        {
            for (int i = deckButtons.Count - 1; i >= 0; i--)
            {
                Destroy(deckButtons[i].gameObject);
            }
            deckButtons.Clear();
        }
        if (deckNames != null)
        {
            deckNames.Clear();
        }

        deckButtons = new List<Button>();
        deckNames = new List<string>();
        deckNames.AddRange(ProfileManager.instance.GetCurrentPlayer().xml.GetDeckNames());

        deckSelectionWindow.gameObject.SetActive(true);
        foreach (string deckName in deckNames)
        {
            GameObject deckButton = Instantiate(deckButtonPrefab);
            deckButton.transform.SetParent(deckButtonViewer.transform);
            deckButton.transform.localScale = Vector3.one; //Required since we actually place and instantiate our prefab within the scene.
            deckButton.name = deckButton.GetComponentInChildren<TextMeshProUGUI>().text = deckName;
            deckButton.GetComponentInChildren<TextMeshProUGUI>().alignment = TextAlignmentOptions.Center;

            // Copies the loop variable into a local for each lambda to capture.
            string closureDeckName = deckName; // Ensure the captured variable
            Button buttonComponent = deckButton.GetComponent<Button>();
            buttonComponent.onClick.AddListener(() => { onClickAction(closureDeckName); }); //The closure is very important. Will reference the wrong thing without it.
            deckButtons.Add(buttonComponent);
        }
    }

    /// <summary>
    /// Displays any error message.
    /// </summary>
    /// <param name="msg">Contents of message.</param>
    private void DisplayErrorMessage(string msg)
    {
        warningDisplay.SetActive(true);
        warningMessage.text = msg;
        // The animator needs a trigger named "Warning" to play the message.
        warningDisplay.GetComponent<Animator>().SetTrigger("Warning");
    }

    #endregion
}
