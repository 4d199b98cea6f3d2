using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

// GLOW EFFECT CONTROLLER ////////////////////////////////
// This class is used to control the highlights of all cards ////////////
// and which cards are allowed to be played/activated. //////////////////

public class GlowEffect : MonoBehaviour
{
    private List<GameObject> GlowList = new List<GameObject>();
    private GameControl control;
    public static GlowEffect Instance;

    // Awake is called when the script instance is being loaded
    void Awake()
    {
	    // Expects GameControl on the same GameObject; without it control is null and the update
	    // methods throw.
	    control = GetComponent<GameControl>();
        // Last Awake wins if several instances exist.
        Instance = this;
    }

    // UPDATE HAND CARDS GLOW /////////////////////////////////////////////////////
    // This function should be called any time the state of the game changes
    // so as to update the highlight status of cards, for example there are numerous
    // game actions during which there is no playable available.
    // This function updates the state of the player's cards using the Rules class
    // and can be extended to allow targeting, etc if desired.
    public void UpdatePlayableCardHighlights(bool isChoiceRequired = false)
    {
        // This function verifies which cards can currently be played and alters the visual
        // state of the cards to emphasize those cards.
        if (!control.hasGameStarted)
            return;
        // Set once any hand card is found playable; it only ever goes from false to true within
        // one call.
        bool foundPlayable = false;
        // Clears highlights from the previous refresh so cards that stopped being playable lose
        // their glow.
        EraseGlowList();
        // check each card in the hand; condition is that there must be a card to be played and
        // the player must have enough bandwidth to play the card
        foreach (GameObject handCard in control.playerOwner.hand)
        {
            // check playable
            bool playable = Rules.CheckPlayability(handCard);
            // Any time it is not your turn, no cards from your hand may be played on your own turn,
            // you may still play an Event
            bool yourTurn = !isChoiceRequired && (control.currentPlayer == control.playerOwner ||
                                                  handCard.GetComponent<Card>().cardType == CardType.Event);
            // Assume all cards except effect cards are made smaller than their original size
            if (handCard.GetComponent<Card>().highlight != null)
                handCard.GetComponent<Card>().highlight.transform.localScale = new Vector2(1.2f, 1.2f);
            // if playable and not already displayed glow from another refresh then display a glow
            if (playable && yourTurn)
            {
                // SetHighlight skips cards without a highlight, but the next line then throws on
                // such a card.
                SetHighlight(handCard, true);
                handCard.GetComponent<Card>().highlight.color = Color.white;
                foundPlayable = true;
            }
            else
            {
                // The false branch of SetHighlight uses highlight without a null check, so every
                // hand card needs one.
                SetHighlight(handCard, false);
            }
        }

        // animate endTurn to flash to remind player to pass turn.
        if (!foundPlayable && !isChoiceRequired || control.playerOwner.hand.Count == 0)
        {
            // With && binding tighter than ||, it flashes when nothing is playable outside a
            // choice, or when the hand is empty.
            control.UI.endTurnButton.GetComponent<Animator>().SetBool("Flash", true);
        }
        else
        {
            // shut off flash animation
            control.UI.endTurnButton.GetComponent<Animator>().SetBool("Flash", false);
        }

        // update GameBoard cards before returning
        // this function verifies which ACTIVATED cards are activatable
        List<GameObject> playerCards = new List<GameObject>();
        // Assets, attacks and defenses together make up every card on the owner's board.
        playerCards.AddRange(control.playerOwner.assets);
        playerCards.AddRange(control.playerOwner.attacks);
        playerCards.AddRange(control.playerOwner.defenses);

        // NOTE: Player cannot activate an optional effect unless it is their turn
        if (control.currentPlayer == control.playerOwner)
        {
            foreach (GameObject boardCard in playerCards)
            {
                // Board cards glow yellow at scale 1.3 only while an optional effect exists and
                // has not been used yet.
                if (!boardCard.GetComponent<Card>().activatedOptionalEffect &&
                    boardCard.GetComponent<Card>().optionalEffect)
                {
                    SetHighlight(boardCard, true);
                    boardCard.GetComponent<Card>().highlight.transform.localScale = new Vector2(1.3f, 1.3f);
                    boardCard.GetComponent<Card>().highlight.color = Color.yellow;
                }
            }
        }
    }

    // UPDATE TARGET HIGHLIGHTS //////////////////////////////////////////
    // This function verifies which cards are playable in-game given the
    // sequence card played by the player.
    public void UpdateCardEffectTargetHighlights(GameObject cardPlayed)
    {
        // Target highlights replace any hand highlights still showing.
        EraseGlowList();
        // There are three main types of cards that adhere to the same rules for playability
        // 1) CardType.Attack, which must be targeted against the other player's defenses
        // 2) CardType.Denial, which must be targeted against the other player's assets
        // NOTE: If disabled asset exists, only the disabled assets can be targeted
        // 3) CardType.Attack && CardType.Defense, which can only be targeted against the owner's attack cards
        // 4) CardName.OSUpdatePatch, which can be targeted against the other player's attack cards
        List<GameObject> playableList = Rules.GetValidTargetsForCard(cardPlayed);
        // A second list is fetched so the loop below can remove from playableList while iterating
        // over this one without breaking the enumeration.
        List<GameObject> checkForDisabledCardsList = Rules.GetValidTargetsForCard(cardPlayed);
        Card c = cardPlayed.GetComponent<Card>();

        // special case for ransomeware
        if (c.cardSubtype == CardSubtype.Denial || c.nameEnum == CardName.Ransomware)
        {
            foreach (GameObject go in checkForDisabledCardsList)
            {
                if (go.GetComponent<Card>().disabled)
                {
                    playableList.Remove(go);
                }
            }
        }

        foreach (var card in playableList)
        {
            // set highlights active
            SetHighlight(card, true);
            // Scale 1.5 marks targets apart from playable hand cards at 1.2 and optional effects
            // at 1.3.
            card.GetComponent<Card>().highlight.transform.localScale = new Vector2(1.5f, 1.5f);
            card.GetComponent<Card>().highlight.GetComponent<Animator>().SetBool("Flashing", true);
        }
    }

    // UPDATE ACTIVATED CARDS ///////////////////////////////////////////
    // This function verifies which ACTIVATED cards are activatable
    public void UpdateActivatedCardEffects(GameObject cardObject)
    {
    }

    // SET HIGHLIGHT ON CARD OBJECT ///////////////////////////////////
    // This function handles the setup of the highlight and its image
    // by the card object type
    private void SetHighlight(GameObject cardObject, bool isHighlightActive)
    {
        // Get component once for efficiency
        Card c = cardObject.GetComponent<Card>();
        // DISPLAY THE HIGHLIGHT AND ADD TO LIST
        if (isHighlightActive)
        {
            // Only cards with a highlight are tracked, so EraseGlowList never meets a card lacking
            // one from this path.
            if (c.highlight != null)
            {
                c.highlight.gameObject.SetActive(true);
                // check for disabled asset cards - highlights of disabled cards
                // should be restored to gray instead of white
                c.image.color = Color.white;
                GlowList.Add(cardObject);
            }
        }

        // TURN OFF THE HIGHLIGHT AND REMOVE FROM LIST
        else
        {
            // Turning a highlight off does not remove the card from GlowList; the list is emptied
            // only by EraseGlowList.
            c.highlight.gameObject.SetActive(false);
            c.image.color = Color.gray;
        }
    }

    private void EraseGlowList()
    {
        foreach (GameObject cardObject in GlowList)
        {
            // Cards can be destroyed between refreshes, and a destroyed Unity object compares
            // equal to null.
            if (cardObject == null) continue;
            if (cardObject.GetComponent<Card>().highlight != null)
                cardObject.GetComponent<Card>().highlight.gameObject.SetActive(false);
            // Only disabled cards go back to gray here; others keep whatever image color
            // SetHighlight gave them.
            if (cardObject.GetComponent<Card>().disabled)
                cardObject.GetComponent<Card>().image.color
                    = Color.gray; // restore disabled color to gray
        }

        GlowList.Clear();
    }
}
