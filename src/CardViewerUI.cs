using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows one card large, holds the button that confirms a card choice, and runs the window for
/// choosing cards from a deck. It sits on an object that stays active; viewerWindow and
/// searchedDeckWindow are the two windows it shows and hides.
/// </summary>
public class CardViewerUI : MonoBehaviour
{
    public GameObject viewerWindow;
    public Image cardImage;
    public TextMeshProUGUI cardNameText;
    public Button chooseCardButton;
    public Button optionalEffectButton;

    public GameObject searchedDeckWindow;
    public GameObject searchedDeckObjectContainer;
    public Button chooseFromDeckButton;

    private Card optionalEffectCard;

    void Awake()
    {
        optionalEffectButton.onClick.AddListener(UseOptionalEffect);
        CloseView();
        searchedDeckWindow.SetActive(false);
    }

    /// <summary>
    /// A hidden card shows its back and no name.
    /// </summary>
    public void ViewCard(Card card, bool hidden)
    {
        viewerWindow.SetActive(true);
        optionalEffectButton.gameObject.SetActive(false);
        cardImage.sprite = hidden ? card.cardHidingImage.sprite : card.image.sprite;
        cardNameText.text = hidden ? "" : card.name;
    }

    /// <summary>
    /// Also hides the confirm button, so it shows only while a choice is waiting for it.
    /// </summary>
    public void CloseView()
    {
        SetCardSelectionButtonActive(false);
        optionalEffectButton.gameObject.SetActive(false);
        viewerWindow.SetActive(false);
    }

    public void SetCardSelectionButtonActive(bool isActive)
    {
        chooseCardButton.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Moves the cards face up into the search window. CardEffects.WaitforChoiceFromDeck puts them
    /// back in the deck and closes the window.
    /// </summary>
    public void SelectFromDeck(Card played, List<Card> cards)
    {
        searchedDeckWindow.SetActive(true);
        foreach (Card card in cards)
        {
            // Deck cards are inactive and hidden until drawn.
            card.transform.SetParent(searchedDeckObjectContainer.transform, false);
            card.gameObject.SetActive(true);
            card.cardHidingImage.enabled = false;
        }
    }

    /// <summary>
    /// Offers the viewed card's optional effect. As GlowEffect highlights them, only the player's
    /// own cards qualify, on their turn, until the effect has been used.
    /// </summary>
    public void ActivateOptionalAffect(Card card)
    {
        if (card.activatedOptionalEffect || card.owner != GameControl.Instance.playerOwner || GameControl.Instance.currentPlayer != card.owner)
        {
            return;
        }
        optionalEffectCard = card;
        optionalEffectButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs the listener CardTriggers keeps for the card's optional effect.
    /// </summary>
    private void UseOptionalEffect()
    {
        optionalEffectCard.activatedOptionalEffect = true;
        CloseView();
        CardTriggers.instance.optionalDictionary[optionalEffectCard]();
    }
}
