/*
 * Resolves what played, triggered and delayed cards do in a two-player card game, with one switch
 * per entry point keyed on the card's name enum. Cards that need a target go through SelectCard,
 * which locks the local hand and starts the WaitForChoice coroutine. That coroutine polls the
 * mouse each frame, checks clicks against the card's restriction, and once ConfirmSelection sets
 * the shared buttonPressed flag it passes the last clicked card to DoEffectOnSelectedTarget. Deck
 * searches run through WaitforChoiceFromDeck, whose button listener calls DoEffectOnSelectedTarget
 * itself. Lasting effects are kept by lambdas added to card and player events, which later
 * recompute scores or discard linked cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Must sit on the same GameObject as GameControl, because Start finds it with GetComponent and
/// every player and zone lookup goes through that reference.
/// </summary>
public class CardEffects : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; until Start has run, any method that reads players through it would
    /// dereference null.
    /// </summary>
    private GameControl control;
    private UIManager UI;
    /// <summary>
    /// Set to true by ConfirmSelection and by the deck-choice button listeners. Each wait coroutine
    /// loops until it sees true, then sets it back to false so the next wait starts unpressed.
    /// </summary>
    public bool buttonPressed;

    void Start()
    {
        // UI is read from control on the next line, so control has to be found first.
        control = GetComponent<GameControl>();
        UI = control.UI;
        // Clicking the viewer's choose button sets buttonPressed through ConfirmSelection, which
        // ends the WaitForChoice or WaitForDiscardChoice loop on its next frame.
        UI.cardViewerUI.chooseCardButton.onClick.AddListener(() => ConfirmSelection());
    }

    /// <summary>
    /// Starts a targeted selection. Dragging of the local player's hand is turned off here and
    /// turned back on at the end of WaitForChoice, after the effect has resolved, so cards can't be
    /// played while a target is pending.
    /// </summary>
    public void SelectCard(GameObject cardPlayed, string message)
    {
        control.playerOwner.SetHandDraggable(false);
        UIManager.Instance.LogGameAction(message);                
        StartCoroutine(WaitForChoice(cardPlayed));
    }

    /*
        card played - the card player's card.
        message - message relevant to the card being played
    */
    private void SelectCardFromHand(GameObject cardPlayed, string message)
    {
        // determine opponent
        Player opponent;
        // The opponent is whichever of the two GameControl players does not own the played card.
        opponent = cardPlayed.GetComponent<Card>().owner == control.playerOwner ? control.enemyOwner : control.playerOwner;
        // SelectCard only blocks dragging, so enabling raycasts on the opponent's hand afterwards
        // is what lets its cards be picked during the wait loop.
        SelectCard(cardPlayed, message);
        // after the selection is started re-enable opponents hand
        opponent.SetHandRaycastable(true);
    }

    /// <summary>
    /// Discards cards with the given names from the zone GetPlayableZoneDataForCard returns for
    /// each name. With removeAll false the method returns after the first discard, so later names
    /// are not checked at all; AntiMalwareNotUpdated uses this to remove a single copy.
    /// CyberPatriot passes three names with removeAll true, removing every match of each name.
    /// </summary>
    private void DestroyTargets(Player targetPlayer, bool removeAll = true, params CardName[] targetCards)
    {
        foreach (CardName name in targetCards)
        {
            List<GameObject> targetZone = targetPlayer.GetPlayableZoneDataForCard(name);

            // A null zone ends the whole method with a warning, so any names after the unknown one
            // are skipped as well.
            if (targetZone == null)
            {
                Debug.LogWarning("CardEffects::DestroyTargets() - attempting to destroy targets in unknown zone.");
                return;
            }

            // Walking from the last index down keeps the remaining indexes valid if Discard
            // removes the card from this same list.
            for (int i = targetZone.Count - 1; i >= 0; i--)
            {
                if (targetZone[i].GetComponent<Card>().nameEnum == name)
                {
                    targetPlayer.Discard(targetZone[i], true);
                    if (!removeAll)
                        return;
                }
            }
        }
    }

    /// <summary>
    /// Copies the player's asset, attack and defense lists into one new list, so discards that
    /// change those lists do not disturb this loop. A card must match both type and subtype.
    /// Because the loop runs backward over assets, then attacks, then defenses, defenses are
    /// checked first, which decides which card goes when removeAll is false.
    /// </summary>
    private void DestroyTargetsOfType(Player targetPlayer, CardType type, CardSubtype subtype, bool removeAll = true)
    {
        List<GameObject> allZones = new List<GameObject>();
        allZones.AddRange(targetPlayer.assets);
        allZones.AddRange(targetPlayer.attacks);
        allZones.AddRange(targetPlayer.defenses);

        for (int i = allZones.Count - 1; i >= 0; i--)
        {
            Card card = allZones[i].GetComponent<Card>();
            if (card.cardType == type && card.cardSubtype == subtype)
            {
                targetPlayer.Discard(card.gameObject, true);
                if (!removeAll)
                    return;
            }
        }
    }

    /// <summary>
    /// Tests a clicked card against the TargetRestriction from CardFactory for the played card. No
    /// restriction accepts any card. Otherwise checks run in order and the first failure returns
    /// false: ownership must match isSelfTargeting (the owners compared with == give a bool that
    /// must equal that flag), then names, zone, types and subtypes. Example: a restriction with
    /// isSelfTargeting false, zone Any and null lists accepts any card owned by the opponent and
    /// rejects the player's own cards.
    /// </summary>
    private bool IsSelectedCardValid(Card selectedCard, Card cardPlayed, bool alternate = false)
    {
        CardName selectedCardName = selectedCard.nameEnum;
        CardName requesterName = cardPlayed.nameEnum;
                        
        
        TargetRestriction restriction = CardFactory.GetCardSelectionRestriction(requesterName, false);

        // check to see if there is an exception
        if (alternate)
        {
            // With alternate set the alternate restriction replaces the first lookup entirely; the
            // two are never combined.
            restriction = CardFactory.GetCardSelectionRestriction(requesterName, alternate);
        }

        // if there is no selction, then just return true
        if (restriction == null) return true;

        // check to see if the selection radius is valid.
        if (cardPlayed.owner == selectedCard.owner != restriction.isSelfTargeting)
            return false;

        // A null list means that property is not restricted.
        if (restriction.names != null && !restriction.names.Contains(selectedCardName))
            return false;

        // The zone is always compared, unlike names, types and subtypes, which are skipped when
        // null; Any accepts every zone.
        if (restriction.zone != ZoneType.Any && restriction.zone != selectedCard.currentZone)
            return false;

        if (restriction.types != null && !restriction.types.Contains(selectedCard.cardType))
            return false;
        
        if (restriction.subtypes != null && !restriction.subtypes.Contains(selectedCard.cardSubtype))
            return false;
        
        return true;
    }

    // card is both the card played and the targeted card in this function. 
    public bool IsSelectionPrevented(Card card)
    {
        // Returns true for AdvancedThreatMonitoring and SecurityManager, for ForgotToPatchOS while
        // the opponent has OSUpdate in play, and for FailedCertification when the opponent holds
        // no non-attack Personnel card. Every other card name leaves it false.
        CardName cardPlayedName = card.nameEnum;        
        Player opponent = (card.owner == control.playerOwner ? control.enemyOwner : control.playerOwner);
        bool isPrevented = false;
        
        switch (cardPlayedName)
        {
            case CardName.AdvancedThreatMonitoring:
                isPrevented = true;
                break;
            case CardName.ForgotToPatchOS:
                // if opponent has OSUpdate, no selection available
                if (opponent.HasCardInPlay(CardName.OSUpdate))
                {
                    isPrevented = true;
                }                
                break;
            case CardName.FailedCertification:
                // only non-attack Personnel cards count
                List<GameObject> opponentPersonnelCards;
                // Attack cards with the Personnel subtype are dropped before counting. Example:
                // one Personnel attack and one Personnel defense leave a count of 1, so
                // FailedCertification is not prevented.
                opponentPersonnelCards = opponent.GetCardsOfSubType(CardSubtype.Personnel);

                for (int i = opponentPersonnelCards.Count - 1; i >= 0; i--)
                {
                    if (opponentPersonnelCards[i].GetComponent<Card>().cardType == CardType.Attack)
                    {
                        opponentPersonnelCards.RemoveAt(i);
                    }
                }

                if (opponentPersonnelCards.Count == 0)
                {
                    isPrevented = true;
                }
                break;
            case CardName.SecurityManager:
                isPrevented = true;
                break;
        }

        return isPrevented;
    }

    // returns a bool of true when effect is negated
    public bool HandleRedundantSystemInPlay(Card cardPlayed, Card cardSelected)
    {
        // When the opponent has RedundantSystem in the Defense zone, it is discarded in place of
        // the selected card; otherwise the selected card is discarded. The played card is
        // discarded in both cases. Returns true only when RedundantSystem took the hit.
        // BackupFailure, BudgetCuts and HardwareFailure call this unconditionally, so for them it
        // also performs the plain discard.
        GameObject RedundantSystemZoneObject = null;

        //check the defense zone of each card first
        Player opponent;
        opponent = cardPlayed.owner == control.playerOwner ? control.enemyOwner : control.playerOwner;

        RedundantSystemZoneObject = opponent.GetCardObjectInPlay(CardName.RedundantSystem, ZoneType.Defense);
        if (RedundantSystemZoneObject != null)
        {
            opponent.Discard(RedundantSystemZoneObject, true);
        }
        else
        {
            opponent.Discard(cardSelected.gameObject, true);
        }
        cardPlayed.owner.Discard(cardPlayed.gameObject, true);
        return RedundantSystemZoneObject != null;
    }

    /// <summary>
    /// Looks up players through GameControl.Instance instead of control. Returns true after forcing
    /// the card's score when the opponent has InformationSharing in play, and false without change
    /// otherwise.
    /// </summary>
    public bool HandleInformationSharingInPlay(Card cardPlayed)
    {
        Player opponent;
        opponent = cardPlayed.owner == GameControl.Instance.playerOwner ? GameControl.Instance.enemyOwner : GameControl.Instance.playerOwner;
        if (opponent.HasCardInPlay(CardName.InformationSharing))
        {
            // set to 0 then change to -1
            cardPlayed.ModifyScoreValue(-cardPlayed.GetScoreValue(), false);
            // Example: a score of -3 first gets +3 from the previous call and then -1 here.
            cardPlayed.ModifyScoreValue(-1, false);
            return true;
        }
        return false;
    }

    //returns the HoneypotInPlay
    public bool HandleHoneypotInPlay(Card cardPlayed, Card cardSelected)
    {
        // check for honeypot. Honeypot is attached to attacked card
        Card attachedCard = cardSelected.GetAttachedCardByName(CardName.Honeypot);

        // discard both honeypot from selected card and attack in play. 
        if (attachedCard != null)
        {
            // The attached Honeypot is set active before it is discarded, the same step
            // ExtremeOverheating takes for cards it detaches.
            attachedCard.gameObject.SetActive(true);
            cardSelected.owner.Discard(attachedCard.gameObject, true);
            cardPlayed.owner.Discard(cardPlayed.gameObject, true);

        }

        // True means both the Honeypot and the played attack were discarded; DataDestruction and
        // DataExfiltration then skip the rest of their effect.
        return attachedCard != null;
    }

    /// <summary>
    /// Applies the played card's effect, with selectedCardObject as its target when one was chosen.
    /// Cases such as BudgetIncreased, CyberThreatAnalysis or Ransomware use selectedCard directly
    /// and so expect a target. Cards without an on-play effect only break. Names missing from the
    /// switch reach the default case and log an error. Some cards reach this method twice, first
    /// without a target and again with one from a selection coroutine.
    /// </summary>
    public void DoEffectOnSelectedTarget(GameObject cardPlayedObject, GameObject selectedCardObject = null)
    {
        Player cardPlayer = cardPlayedObject.GetComponent<Card>().owner;
        Player opponent = cardPlayer == control.playerOwner ? control.enemyOwner : control.playerOwner;
        Card cardPlayed = cardPlayedObject.GetComponent<Card>();
        Card selectedCard = null;
        List<GameObject> temp;

        if (selectedCardObject != null)
            selectedCard = selectedCardObject.GetComponent<Card>();
        
        // ForgotToPatchOS is skipped here because it first arrives without a target and its own
        // branch logs the selection once one is made.
        if (cardPlayed.nameEnum != CardName.ForgotToPatchOS && selectedCard != null)
        {
            string selection = selectedCard.name + " was selected.";
            UIManager.Instance.LogGameAction(selection);
        }

        switch (cardPlayed.nameEnum)
        {
            // The bool result is not used; the handler changes the score itself.
            case CardName.AdvancedPersistentThreat:
                HandleInformationSharingInPlay(cardPlayed);
                break;
            // Runs when the ATM selection started in DoTriggeredEffect is confirmed. An attack
            // picked from the hand discards both it and ATM; any other card is only shown, hidden
            // again, and ATM starts listening for its next trigger.
            case CardName.AdvancedThreatMonitoring:
                if (selectedCard != null)
                {
                    if (selectedCard.cardType == CardType.Attack)
                    {
                        opponent.Discard(selectedCardObject, true);
                        cardPlayer.Discard(cardPlayedObject, true);
                    }
                    else
                    {
                        UI.cardViewerUI.ViewCard(selectedCard, false);
                        selectedCard.cardHidingImage.enabled = true;
                        EventManager.StartListening(cardPlayed, cardPlayedObject.GetComponent<Draggable>().triggerListener);
                    }
                }            
                break;
            case CardName.AntiMalwareNotUpdated:
                // removeAll false: only one AntiMalware__Virus is discarded even if the opponent
                // has several.
                DestroyTargets(opponent, false, CardName.AntiMalware__Virus);
                cardPlayer.Discard(cardPlayedObject, true);
                break;
            case CardName.AntiMalware__Virus:
                DestroyTargetsOfType(opponent, CardType.Attack, CardSubtype.Malware);
                break;
            case CardName.AttendSecurityConference:
                // StartCoroutine runs the draw up to its first yield and returns, so the discard
                // below does not wait for all three cards to be drawn.
                StartCoroutine(cardPlayer.DrawCards(3));                
                cardPlayer.Discard(cardPlayed.gameObject, true);                
                break;            
            case CardName.BackupFailure:
                // Also discards the selected card when no RedundantSystem is in play.
                HandleRedundantSystemInPlay(cardPlayed, selectedCard);
                break;
            case CardName.BudgetCuts:
                HandleRedundantSystemInPlay(cardPlayed, selectedCard);
                break;
            case CardName.BudgetIncreased:
                // Like the other asset attachments, this moves the played card onto the target's
                // attachment list.
                selectedCard.AttachCard(cardPlayedObject);       
                break;
            case CardName.CISO:
                // Adds +1 to each of the player's non-attack Personnel cards in play. Attacks are
                // removed from temp while looping backward so indexes stay valid, which leaves
                // temp holding exactly the cards that got the bonus.
                temp = cardPlayer.GetCardsOfSubType(CardSubtype.Personnel);
                for (int i = temp.Count - 1; i >= 0; i--)
                {
                    if (temp[i].GetComponent<Card>().cardType == CardType.Attack)
                    {
                        temp.Remove(temp[i]);
                    }
                    else
                    {
                        temp[i].GetComponent<Card>().ModifyScoreValue(1, false);
                    }
                }

                // When zone changes add or remove score modifier as needed
                cardPlayer.onCardPutIntoPlay += CISOEffect;

                // when CISO goes off the field remove all score modifications
                cardPlayed.onRemovedFromPlay = (Card card) =>
                {
                    // Removing the same method group unsubscribes it, since delegates compare
                    // equal by target and method. The loop then takes back +1 from each non-attack
                    // card in the captured temp list. Because onRemovedFromPlay is assigned with =
                    // here, any handler already on the card is replaced.
                    cardPlayer.onCardPutIntoPlay -= CISOEffect;

                    for (int i = temp.Count - 1; i >= 0; i--)
                    {
                        if (temp[i].GetComponent<Card>().cardType == CardType.Attack)
                        {
                            temp.Remove(temp[i]);
                        }
                        else
                        {
                            temp[i].GetComponent<Card>().ModifyScoreValue(-1, false);
                        }
                    }
                };
                break;
            case CardName.CyberPatriot:
                // removeAll true removes every copy of all three attacks.
                DestroyTargets(opponent, true, CardName.Phishing, CardName.PasswordCracked, CardName.ForgotToPatchOS);
                cardPlayer.Discard(cardPlayedObject, true);
                break;
            case CardName.CyberThreatAnalysis:
                // Discards the chosen opponent card, then the played card.
                opponent.Discard(selectedCardObject, true);
                cardPlayer.Discard(cardPlayedObject, true);
                break;
            case CardName.DataBackup:
                // Attaches to the chosen target.
                selectedCard.AttachCard(cardPlayedObject);
                break;
            case CardName.DataDestruction:
                // Honeypot is checked first, and because of short-circuiting RedundantSystem is
                // only checked when no Honeypot is attached; either one ends the effect. The
                // RedundantSystem handler runs only when one is in play, as it otherwise discards
                // the target itself.
                if (HandleHoneypotInPlay(cardPlayed, selectedCard) || (opponent.HasCardInPlay(CardName.RedundantSystem) && HandleRedundantSystemInPlay(cardPlayed, selectedCard)))
                {
                    break;
                }
                else
                {                   
                    // Counts down and refetches the attachment list each step, since DetachCard
                    // shrinks it. Only the three data asset names are detached and discarded; the
                    // selected card itself stays in play.
                    for (int i = selectedCard.GetAttachedCards().Count - 1; i >= 0; i--)
                    {
                        Card attachedCard = selectedCard.GetAttachedCards()[i];
                        if (attachedCard.nameEnum == CardName.DigitalMediaArchive || attachedCard.nameEnum == CardName.FinancialData || attachedCard.nameEnum == CardName.ScientificResearch)
                        {
                            selectedCard.DetachCard(attachedCard.gameObject);
                            opponent.Discard(attachedCard.gameObject, true);                            
                        }
                    }
                    cardPlayer.Discard(cardPlayedObject, true);
                    break;
                }
            case CardName.DataDisposalPolicy:
                // Only DumpsterDive cards already in the Attack zone are zeroed here; a
                // DumpsterDive played later checks for this policy itself in its own case.
                foreach (GameObject zoneCard in opponent.GetListForZoneType(ZoneType.Attack))
                {
                    Card card = zoneCard.GetComponent<Card>();
                    if (card.nameEnum == CardName.DumpsterDive)
                    {
                        // This only removes dumpster dive points if it was in play before data disposal policy.
                        card.ModifyScoreValue(-card.GetScoreValue(), true);
                    }
                }
                break;
            case CardName.DataExfiltration:
                if (!HandleHoneypotInPlay(cardPlayed, selectedCard))
                {
                    // Score is -4 per Data asset attached to the target. Example: two attached
                    // Data assets give -8, and none gives 0.
                    cardPlayed.SetScoreValue(-4 * selectedCard.CountAttachedCardsOfType(CardType.Asset, CardSubtype.Data), false);

                    // If the target leaves play, DataExfiltration goes to its owner's discard too.
                    selectedCard.onRemovedFromPlay += (Card card) =>
                    {
                        cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                    };
                    // Assigned with =, so this replaces any earlier attachment handler on the
                    // target; the score is recomputed after every attach or detach.
                    selectedCard.onAttachmentsChanged = (Card target, Card attachment) =>
                    {
                        cardPlayed.SetScoreValue(-4 * selectedCard.CountAttachedCardsOfType(CardType.Asset, CardSubtype.Data), false);
                    };
                }
                break;
            case CardName.DedicatedServer:
                // Discards the chosen card through the card player, so the target is one of the
                // player's own cards.
                cardPlayer.Discard(selectedCardObject, true);                
                break;
            case CardName.DefenseInDepth:
                // Counts Defense-type cards in the player's defense zone and leaves the loop once
                // the modifier reaches 3. Example: five Defense cards stop at 3; one Defense card
                // among two others gives 1.
                foreach (GameObject defenseCard in cardPlayer.defenses)
                {
                    if (defenseCard.GetComponent<Card>().cardType == CardType.Defense)
                    {
                        cardPlayed.scoreModifierValue++;
                        if (cardPlayed.scoreModifierValue >= 3)
                        {
                            break;
                        }
                    }
                }
                break;
            case CardName.DenialOfService:
                // Adds one round to the target's disabled timer.
                selectedCard.ModifyDisabledTimer(1);

                // send card to discard after it is no longer on the attack zone
                // Have to add these here instead of the general discard on card played to make sure it gets called after the card is moved to the attack zone            
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                };

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    // set disabled timer to 0
                    selectedCard.ModifyDisabledTimer(-card.roundsRemaining);
                };
                break;
            case CardName.DigitalMediaArchive:
                // Attaches to the chosen target.
                selectedCard.AttachCard(cardPlayedObject);
                break;
            case CardName.DumpsterDive:
                // With DataDisposalPolicy in play the score is fixed at 0. Otherwise it is -2 per
                // Data asset in the opponent's discard, e.g. three such cards give -6.
                if (opponent.HasCardInPlay(CardName.DataDisposalPolicy))
                {
                    cardPlayed.SetScoreValue(0, true);
                }
                else
                {
                    cardPlayed.SetScoreValue(-2 * opponent.GetCountOfCardTypeInZone(ZoneType.Discard, CardType.Asset, CardSubtype.Data), false);
                }

                opponent.onCardPutIntoPlay += (Card card) =>
                {
                    if (card.nameEnum == CardName.DataDisposalPolicy)
                    {
                        card.SetScoreValue(0, true);
                    }
                };

                // Whenever any opponent card leaves play and no DataDisposalPolicy remains, the
                // score is recomputed from the discard count, so newly discarded Data assets lower
                // it further.
                opponent.onCardRemovedFromPlay += (Card card) =>
                {
                    if (!opponent.HasCardInPlay(CardName.DataDisposalPolicy))
                    {
                        cardPlayed.SetScoreValue(-2 * opponent.GetCountOfCardTypeInZone(ZoneType.Discard, CardType.Asset, CardSubtype.Data), false);
                    }
                };
                break;
            case CardName.Encryption:
                // Removes every WirelessSniffing attack, then attaches to the chosen target.
                DestroyTargets(opponent, true, CardName.WirelessSniffing);
                selectedCard.AttachCard(cardPlayedObject);
                break;
            case CardName.EnhancedThreatProtection:
                // The attachment needs a target, but the purges below run whether or not one was
                // chosen.
                if (selectedCard != null)
                    selectedCard.AttachCard(cardPlayedObject);
                DestroyTargetsOfType(opponent, CardType.Attack, CardSubtype.Phishing);
                DestroyTargetsOfType(opponent, CardType.Attack, CardSubtype.InformationGathering);
                break;
            case CardName.ExtremeOverheating:
                // RedundantSystem absorbs the effect and the remaining steps are skipped.
                if (opponent.HasCardInPlay(CardName.RedundantSystem))
                {
                    HandleRedundantSystemInPlay(cardPlayed, selectedCard);
                    break;
                }
                else
                {
                    bool dataBackupAttached = false;
                    List<Card> attachedCards = new List<Card>();
                    // Data assets are collected into a separate list first, so later detaching
                    // does not change the list being enumerated here.
                    foreach (Card card in selectedCard.GetAttachedCards())
                    {
                        if (card.nameEnum == CardName.DigitalMediaArchive || card.nameEnum == CardName.FinancialData
                            || card.nameEnum == CardName.ScientificResearch)
                        {
                            attachedCards.Add(card);
                        }
                        if (card.nameEnum == CardName.DataBackup)
                        {
                            dataBackupAttached = true;
                        }
                    }

                    // Only with DataBackup attached are the Data assets saved: each is detached,
                    // reparented beside the target, reactivated and moved to the target owner's
                    // hand before the target is discarded.
                    if (dataBackupAttached)
                    {
                        foreach (Card card in attachedCards)
                        {
                            selectedCard.DetachCard(card.gameObject);
                            // reparent the gameobjects, set them to active, and add them back to the hand
                            card.gameObject.transform.SetParent(selectedCard.gameObject.transform.parent, true);
                            card.gameObject.SetActive(true);
                            selectedCard.owner.UpdateCardLocation(card.gameObject, ZoneType.Hand, true);
                        }                        
                    }
                    opponent.Discard(selectedCardObject, true);
                    cardPlayer.Discard(cardPlayedObject, true);
                    break;
                }
            case CardName.FailedCertification:
                // Without a target and a human opponent nothing happens. Against a simulated
                // opponent its hand is revealed until FailedCertification leaves play, and
                // PlayerSimulator.AISelection picks the card; a null pick discards nothing.
                if (selectedCard == null)
                {
                    if (!opponent.isSimulated)
                    {
                        break;
                    }                    

                    // opponent hand needs to be visible during simulation
                    if (opponent.isSimulated)
                    {
                        opponent.SetHandVisibility(true);
                        cardPlayed.onRemovedFromPlay += (Card card) =>
                        {
                            if (opponent.isSimulated)
                            {
                                opponent.SetHandVisibility(false);
                            }
                        };
                    }

                    // check for discard
                    GameObject cardToDiscard = opponent.GetComponent<PlayerSimulator>().AISelection(cardPlayedObject);

                    if (cardToDiscard == null)
                    {
                        break;
                    }
                    else
                    {
                        opponent.Discard(cardToDiscard, true);
                        break;
                    }                    
                }
                else
                {
                    // A chosen target is discarded from the opponent.
                    opponent.Discard(selectedCardObject, true);
                    break;
                }
            case CardName.FinancialData:
                // Attaches to the chosen target.
                selectedCard.AttachCard(cardPlayedObject);
                break;
            case CardName.Firewall:
                // Removes every Spoofing__Hacking and FirewallNotUpdated attack from the opponent.
                DestroyTargets(opponent, true, CardName.Spoofing__Hacking, CardName.FirewallNotUpdated);
                break;
            case CardName.FirewallNotUpdated:
                // Discards the chosen opponent card.
                opponent.Discard(selectedCardObject, true);
                break;
            case CardName.ForgotToPatchOS:
                // OSUpdate blocks the effect: one OSUpdate and the played card are discarded.
                if (opponent.HasCardInPlay(CardName.OSUpdate))
                {
                    DestroyTargets(opponent, false, CardName.OSUpdate);
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                }
                else
                {
                    // First arrival from a human player: starts the hand selection, whose
                    // WaitForChoice later calls back with the chosen card and lands in the else
                    // branch. A simulated player must already supply the card, because the else
                    // branch reads selectedCard.
                    if (selectedCardObject == null && !cardPlayed.owner.isSimulated)
                    {
                        SelectCardFromHand(cardPlayed.gameObject, "Select a card from the opponent's hand to discard.");
                    }
                    else
                    {
                        string selection = selectedCard.name + " was selected.";
                        UIManager.Instance.LogGameAction(selection);                        
                        opponent.Discard(selectedCardObject, true);
                        cardPlayer.Discard(cardPlayedObject, true);
                    }
                }
                break;
            case CardName.Hacktivist:
                // Index 0 is the top of the deck; it is revealed, activated and discarded, so the
                // opponent's deck must not be empty.
                opponent.deck[0].GetComponent<Card>().cardHidingImage.enabled = false;
                opponent.deck[0].SetActive(true);
                opponent.Discard(opponent.deck[0], true);                
                break;
            case CardName.HardwareFailure:
                // Also discards the selected card when no RedundantSystem is in play.
                HandleRedundantSystemInPlay(cardPlayed, selectedCard);
                break;
            case CardName.Honeypot:
                // When the opponent has DataExfiltration in play, both cards are discarded instead
                // of attaching; the search looks only in the opponent's Attack zone.
                if (opponent.HasCardInPlay(CardName.DataExfiltration)) // Exception for data exfil
                {
                    // find data exfil
                    Card dataExfilCard = null;
                    foreach (GameObject card in opponent.GetListForZoneType(ZoneType.Attack))
                    {
                        if (card.GetComponent<Card>().nameEnum == CardName.DataExfiltration)
                        {
                            dataExfilCard = card.GetComponent<Card>();
                            break;
                        }
                    }
                    // discard both
                    opponent.Discard(dataExfilCard.gameObject, true);
                    cardPlayer.Discard(cardPlayedObject, true);
                }
                else
                {
                    selectedCard.AttachCard(cardPlayedObject);
                }                
                break;
            case CardName.Host_BasedFirewall:
                // Removes every Denial attack from the opponent.
                DestroyTargetsOfType(opponent, CardType.Attack, CardSubtype.Denial);
                break;
            case CardName.InformationSharing:
                // Sets each Hack attack the opponent has in play to -1 now, and every Hack attack
                // put into play later through the subscription below.
                foreach (GameObject card in opponent.GetListForZoneType(ZoneType.Attack))
                {
                    Card attackCard = card.GetComponent<Card>();
                    if (attackCard.cardType == CardType.Attack && attackCard.cardSubtype == CardSubtype.Hack)
                    {
                        attackCard.SetScoreValue(-1, false);
                    }
                }
                opponent.onCardPutIntoPlay += (Card card) =>
                {
                    if (card.cardType == CardType.Attack && card.cardSubtype == CardSubtype.Hack)
                    {
                        card.SetScoreValue(-1, false);
                    }
                };

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    // Scores are restored only if the owner has no other InformationSharing still
                    // in play, since another copy keeps the -1 in force.
                    if (!cardPlayed.owner.HasCardInPlay(CardName.InformationSharing))
                    {
                        foreach (GameObject zoneCard in opponent.GetListForZoneType(ZoneType.Attack))
                        {
                            Card targetCard = zoneCard.GetComponent<Card>();
                            if (targetCard.cardType == CardType.Attack && targetCard.cardSubtype == CardSubtype.Hack)
                            {
                                targetCard.SetScoreValue(targetCard.baseScoreValue, false);
                            }
                        }
                    }
                };
                break;
            case CardName.IntelligenceDrivenDefense:
                // reorder cards based on selection
                if (UI.cardViewerUI.searchedDeckObjectContainer.transform.childCount > 0)
                {
                    foreach (Transform transform in UI.cardViewerUI.searchedDeckObjectContainer.transform)
                    {
                        // Send unchosen attack card to bottom of deck
                        if (transform.GetComponent<Card>().cardType == CardType.Attack)
                        {
                            GameObject attack = transform.gameObject;
                            transform.GetComponent<Card>().owner.deck.Remove(attack);
                            transform.GetComponent<Card>().owner.deck.Add(attack);
                        }
                    }
                    opponent.GetComponent<PlayerSimulator>().pauseAI = false;
                    CardTriggers.instance.SetTriggerListener(cardPlayed, cardPlayed.GetComponent<Draggable>().triggerListener);
                }

                // removal
                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    // Drops this card from CardTriggers when it leaves play so it no longer reacts
                    // to triggers.
                    CardTriggers.instance.triggerDictionary.Remove(cardPlayed);
                };

                break;
            case CardName.ITSecurityConsultant:
                // The top card is held before drawing, so the checks below apply to the card just
                // drawn.
                GameObject topCard = cardPlayer.deck[0];
                StartCoroutine(cardPlayer.DrawCards(1));
                topCard.GetComponent<Card>().cardHidingImage.gameObject.SetActive(false);                
                // A drawn Defense card earns one more draw; any other card gives
                // ITSecurityConsultant +1 score.
                if (topCard.GetComponent<Card>().cardType == CardType.Defense)
                {
                    StartCoroutine(cardPlayer.DrawCards(1));
                    topCard.GetComponent<Card>().cardHidingImage.gameObject.SetActive(true);
                }
                else
                {
                    topCard.GetComponent<Card>().cardHidingImage.gameObject.SetActive(true);
                    cardPlayed.ModifyScoreValue(1, false);
                }
                break;
            case CardName.ITSecurityEngineer:
                // Counts attacks already in the opponent's discard, e.g. five attacks stop at a
                // modifier of 3.
                foreach (GameObject attackCard in opponent.discard)
                {
                    if (attackCard.GetComponent<Card>().cardType == CardType.Attack)
                    {
                        // Each attack adds one point, and the loop stops once the modifier
                        // reaches 3.
                        cardPlayed.ModifyScoreValue(1, false);
                        if (cardPlayed.scoreModifierValue == 3)
                        {
                            break;
                        }
                    }
                }
                // If more attacks go to discard afterwards, add points as well.
                opponent.onCardRemovedFromPlay += (Card card) =>
                {
                    // One point per attack here too, and nothing is added once the modifier
                    // reaches 3.
                    if (card.cardType == CardType.Attack && cardPlayed.scoreModifierValue < 3)
                    {
                        Debug.Log("added a point");
                        cardPlayed.ModifyScoreValue(1, false);
                    }
                };
                break;
            case CardName.Keylogger:
                
                // Only acts against a simulated opponent, whose hand stays visible until Keylogger
                // leaves play.
                if (!opponent.isSimulated)
                {
                    break;
                }
                // opponent hand needs to be visible during simulation
                opponent.SetHandVisibility(true);
                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    if (opponent.isSimulated)
                    {
                        opponent.SetHandVisibility(false);
                    }
                };
                
                break;
            case CardName.MaliciousApp:
                // Keeps MaliciousApp in play until its target leaves, then discards it.
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    cardPlayed.owner.Discard(cardPlayedObject, true);
                };
                break;
            case CardName.MobileDeviceManagement:

                // The targeted pass comes from the delayed-effect selection: the chosen card goes
                // to the top of its owner's deck, the deck is shuffled, and WaitingForChoice is
                // cleared. Without a target only the right-click optional effect and its cleanup
                // are registered.
                if (selectedCard != null)
                {
                    selectedCard.owner.ReturnToDeck(selectedCardObject, DeckPosition.top);
                    selectedCard.owner.ShuffleDeck();
                    GameControl.Instance.WaitingForChoice = false;
                }
                else
                {
                    Debug.Log("basic mobile DeviceManagement effect");
                    cardPlayed.onRemovedFromPlay += (Card card) =>
                    {
                        CardTriggers.instance.optionalDictionary.Remove(cardPlayed);
                        cardPlayed.onCardClicked -= ActivateOptionalEffect;
                    };
                    // add right click functionality for optional effect
                    cardPlayed.onCardClicked += ActivateOptionalEffect;                    
                }                
                break;
            case CardName.PasswordCracked:
                // Same rescoring as HandleInformationSharingInPlay, done inline: e.g. a score of
                // -2 gets +2 then -1.
                if (opponent.HasCardInPlay(CardName.InformationSharing))
                {
                    // set to 0 then change to -1
                    cardPlayed.ModifyScoreValue(-cardPlayed.GetScoreValue(), false);
                    cardPlayed.ModifyScoreValue(-1, false);
                }
                break;
            case CardName.PenetrationTester:
                // case on wether effect has happened yet or not.
                if (selectedCard != null)
                {
                    // draw the specific card.
                    cardPlayer.UpdateCardLocation(selectedCardObject, ZoneType.Hand, true);
                    selectedCard.gameObject.SetActive(true);
                    cardPlayer.ShuffleDeck();

                    // discard penetration tester
                    cardPlayer.Discard(cardPlayed.gameObject, true);                    
                    break;
                }
                else
                {
                    // Find Defense cards in deck
                    List<Card> defenseCards = new List<Card>();

                    // Collects cards in the player's deck whose DefensiveCounter matches, by name
                    // or subtype, any attack the opponent has in play. The Contains checks keep a
                    // card that matches on both, or matches several attacks, from being listed
                    // twice.
                    foreach (GameObject attackCard in opponent.attacks)
                    {
                        foreach (GameObject deckCard in cardPlayer.deck)
                        {
                            DefensiveCounter counter = new DefensiveCounter(null, null);
                            counter = CardFactory.GetDefensiveCounter(deckCard.GetComponent<Card>().nameEnum);
                            if (counter != null)
                            {
                                if (counter.names != null && counter.names.Contains(attackCard.GetComponent<Card>().nameEnum) && !defenseCards.Contains(deckCard.GetComponent<Card>()))
                                {
                                    defenseCards.Add(deckCard.GetComponent<Card>());
                                }
                                if (counter.subtypes != null && counter.subtypes.Contains(attackCard.GetComponent<Card>().cardSubtype) && !defenseCards.Contains(deckCard.GetComponent<Card>()))
                                {
                                    defenseCards.Add(deckCard.GetComponent<Card>());
                                }
                            }
                        }
                    }

                    //pass in what is to be selected from
                    if (defenseCards.Count > 0)
                    {
                        // Shows the candidates; WaitforChoiceFromDeck with 1 requires exactly one
                        // pick before the button works.
                        UIManager.Instance.cardViewerUI.SelectFromDeck(cardPlayed, defenseCards);

                        // wait for choice based on returned panel                
                        StartCoroutine(WaitforChoiceFromDeck(cardPlayedObject, 1));
                    }
                    else
                    {
                        UIManager.Instance.tabletopUI.UpdateCenterConsoleMessage("There were no Defense cards to choose from");
                    }                   
                }
                break;
            case CardName.PhishingTraining:
                opponent.Discard(selectedCardObject, true);
                cardPlayer.Discard(cardPlayedObject, true);
                break;
            case CardName.PingFlood:
                // The target stays disabled until one of the two cards leaves play.
                selectedCard.PermanentDisable(true);
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    // When the target leaves, PingFlood is discarded and its modifier reset.
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                    cardPlayed.scoreModifierValue = 0;
                };

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    // When PingFlood leaves, the target is re-enabled and the optional-effect
                    // registration and click handler are removed.
                    selectedCard.PermanentDisable(false);
                    CardTriggers.instance.optionalDictionary.Remove(cardPlayed);
                    cardPlayed.onCardClicked -= ActivateOptionalEffect;
                    cardPlayed.scoreModifierValue = 0;
                };

                // Add right click functionality for optional effect
                cardPlayed.onCardClicked += ActivateOptionalEffect;
                break;
            case CardName.PingofDeath:
                // Same pairing as PingFlood, without the optional effect or modifier reset.
                selectedCard.PermanentDisable(true);
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                };

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    selectedCard.PermanentDisable(false);
                };

                break;
            case CardName.PoorEncryptionKey:
                // Discards the chosen opponent card, then the played card.
                opponent.Discard(selectedCardObject, true);
                cardPlayer.Discard(cardPlayedObject, true);
                break;
            case CardName.PowerOutage:
                // BackupPowerGenerator cancels the outage and goes to the bottom of the opponent's
                // deck. Otherwise, if the opponent still has a turn this round, each of its assets
                // is disabled for one round and it loses its next turn; if not, the outage is
                // deferred with a pending flag and one extra round.
                if (opponent.HasCardInPlay(CardName.BackupPowerGenerator))
                {
                    opponent.ReturnToDeck(opponent.GetCardObjectInPlay(CardName.BackupPowerGenerator, ZoneType.Defense), DeckPosition.bottom);
                    cardPlayer.Discard(cardPlayedObject, true);
                }
                else if (control.HasPendingTurnThisRound(opponent))
                {
                    foreach (GameObject item in opponent.assets)
                    {
                        item.GetComponent<Card>().ModifyDisabledTimer(1);
                    }
                    opponent.loseNextTurn = true;
                }
                else
                {
                    opponent.hasPendingPowerOutage = true;
                    cardPlayed.ModifyRoundsRemaining(1);
                }
                break;
            case CardName.PrivacyViolation:
                // The target's score is fixed at -3 while PrivacyViolation holds; either card
                // leaving play restores the base value, and the target leaving also discards
                // PrivacyViolation.
                selectedCard.SetScoreValue(-3, false);
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    selectedCard.SetScoreValue(selectedCard.baseScoreValue, false);
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                };

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    selectedCard.SetScoreValue(selectedCard.baseScoreValue, false);
                };
                break;
            case CardName.Ransomware:
                // Three rounds are added to the timer and the disabled flag is set directly.
                selectedCard.ModifyDisabledTimer(3);
                selectedCard.disabled = true;
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                };

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    // Subtracts the Ransomware card's remaining rounds, e.g. 2 left takes 2 off
                    // the target timer.
                    selectedCard.ModifyDisabledTimer(-card.roundsRemaining);
                };
                break;
            case CardName.RecruitmentDrive:
                // Discards one of the player's own cards, then starts drawing three.
                cardPlayer.Discard(selectedCardObject, true);
                StartCoroutine(cardPlayer.DrawCards(3));
                break;
            case CardName.RogueEmployee:
                // The target rules, including the alternate restriction, come from WaitForChoice.
                opponent.Discard(selectedCardObject, true);
                break;
            case CardName.ScientificResearch:
                selectedCard.AttachCard(cardPlayedObject);
                // Hides the target's score display whenever ScientificResearch is detached from
                // it.
                cardPlayed.onDetached += (Card card) =>
                {
                    selectedCard.SetScoreDisplay(false);
                };
                break;
            case CardName.SecurityManager:
                // The targeted pass comes from DoDelayedEffect: the chosen own card goes to the
                // deck, one card is drawn, and the optional effect state and its listener are
                // reset. The removal and click handlers below are added on both passes.
                if (selectedCard != null)
                {
                    Debug.Log("finished SecurityManager Effect");
                    GameControl.Instance.WaitingForChoice = false;
                    cardPlayer.UpdateCardLocation(selectedCardObject, ZoneType.Deck, true);
                    cardPlayer.DrawCard();
                    cardPlayed.activatedOptionalEffect = false;
                    EventManager.StopListening(cardPlayed, cardPlayed.GetComponent<Draggable>().optionalListener);
                }

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    CardTriggers.instance.optionalDictionary.Remove(cardPlayed);
                    cardPlayed.onCardClicked -= ActivateOptionalEffect;
                };

                // Add right click functionality for optional effect
                cardPlayed.onCardClicked += ActivateOptionalEffect;                
                break;
            case CardName.SecuritySystemsAdmin:
                // Removes every Hack, DataBreach and Phishing attack from the opponent.
                DestroyTargetsOfType(opponent, CardType.Attack, CardSubtype.Hack);
                DestroyTargetsOfType(opponent, CardType.Attack, CardSubtype.DataBreach);
                DestroyTargetsOfType(opponent, CardType.Attack, CardSubtype.Phishing);
                break;
            case CardName.SecurityTraining:
                // Discards the chosen opponent card, then the played card.
                opponent.Discard(selectedCardObject, true);
                cardPlayer.Discard(cardPlayedObject, true);
                break;
            case CardName.Smishing:
                // Keeps Smishing in play until its target leaves, then discards it.
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                };
                break;
            case CardName.SpoofedScan:
                // Reached from the delayed selection: the chosen opponent card is shown,
                // WaitingForChoice is released, and the card listens for its delayed event again
                // so the peek can repeat.
                if (selectedCard != null)
                {
                    // Open the card viewer with the card in it seperately
                    UIManager.Instance.cardViewerUI.ViewCard(selectedCard, false);
                    // release the wait for choice and listen for the delayed effect
                    GameControl.Instance.WaitingForChoice = false;
                    EventManager.StartListening(cardPlayed, cardPlayedObject.GetComponent<Draggable>().delayedListener);
                }
                break;
            case CardName.Spoofing__Hacking:
                // The bool result is not used; the handler changes the score itself.
                HandleInformationSharingInPlay(cardPlayed);
                break;
            case CardName.ThreatAnalysis:
                // Score equals the number of Attack cards in the opponent's Attack zone, e.g. 2
                // attacks give 2, recomputed whenever the opponent puts a card into play or
                // removes one.
                cardPlayed.SetScoreValue(opponent.GetCountOfCardTypeInZone(ZoneType.Attack, CardType.Attack), false);
                opponent.onCardPutIntoPlay += (Card card) =>
                {
                    cardPlayed.SetScoreValue(opponent.GetCountOfCardTypeInZone(ZoneType.Attack, CardType.Attack), false);
                };
                opponent.onCardRemovedFromPlay += (Card card) =>
                {
                    cardPlayed.SetScoreValue(opponent.GetCountOfCardTypeInZone(ZoneType.Attack, CardType.Attack), false);
                };
                break;
            case CardName.Two_FactorAuthentication:
                // Matching Hack attacks are gathered first and discarded after the loop, so
                // discarding cannot change opponent.attacks while it is being enumerated. Only
                // scores of exactly -1 or -2 qualify.
                List<GameObject> discardThese = new List<GameObject>();
                foreach (GameObject attack in opponent.attacks)
                {
                    if (attack.GetComponent<Card>().cardSubtype == CardSubtype.Hack)
                    {
                        if(attack.GetComponent<Card>().GetScoreValue() == -1 || attack.GetComponent<Card>().GetScoreValue() == -2)
                        {
                            discardThese.Add(attack);
                        }
                    }
                }

                foreach (GameObject discardObj in discardThese)
                {
                    discardObj.GetComponent<Card>().owner.Discard(discardObj, true);
                }
                break;
            case CardName.UnscheduledMaintenance:
                // Adds one round to the target's disabled timer; the two handlers below mirror
                // DenialOfService.
                selectedCard.ModifyDisabledTimer(1);

                // remove selectedCard from the list on discard.
                // set discabled timmer back to 0.
                selectedCard.onRemovedFromPlay += (Card card) =>
                {
                    cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                };

                cardPlayed.onRemovedFromPlay += (Card card) =>
                {
                    selectedCard.ModifyDisabledTimer(-card.roundsRemaining);
                };
                break;
            case CardName.ZeroDayExploit:
                // The InformationSharing check runs whether or not a target was chosen; the
                // discard link needs one.
                HandleInformationSharingInPlay(cardPlayed);

                if (selectedCard != null)
                    selectedCard.onRemovedFromPlay += (Card card) =>
                    {
                        cardPlayed.owner.Discard(cardPlayed.gameObject, true);
                    };
                break;
                //no target effects
            case CardName.AdvancedPersistentDoS:
                // The named cards from here on have no on-play effect here and break so they do
                // not reach the default error log.
                break;
            case CardName.All_In_OneComputer:
                break;
            case CardName.BackupPowerGenerator:
                break;
            case CardName.CERT:                
                break;
            case CardName.DatabaseServer:                
                break;
            case CardName.DesktopComputer:
                break;
            case CardName.FootPrinting:
                break;
            case CardName.ILoveYouVirus:                
                break;
            case CardName.ISAOMembership:                
                break;
            case CardName.ISPConnection:                
                break;
            case CardName.LaptopComputer:
                break;
            case CardName.OSUpdate:
                break;
            case CardName.Phishing:                
                break;
            case CardName.PolymorphicMalware:                
                break;
            case CardName.RedundantSystem:                
                break;
            case CardName.ScholarshipForService:                
                break;
            case CardName.Smartphone:
                break;
            case CardName.SpearPhishing:
                break;
            case CardName.Spyware:                
                break;
            case CardName.StrategicPlanning:
                break;
            case CardName.Tablet:                
                break;
            case CardName.TrojanHorseMalware:
                break;
            case CardName.WirelessRouter:                
                break;
            case CardName.WirelessSniffing:
                break;
            default:
                // Reached only by card names not listed in any case above.
                UnityEngine.Debug.LogError("Unhandled card effect for: " + cardPlayed.name);
                break;
        }
        // Runs after every case, including those that only started a selection.
        GlowEffect.Instance.UpdatePlayableCardHighlights(false);
    }

    /// <summary>
    /// Resolves the triggered effect of the given card
    /// </summary>
    /// <param name="triggeredObject">The card that was triggered</param>
    public void DoTriggeredEffect(GameObject triggeredObject)
    {
        // Called when a card's trigger fires; cases here start selections or attach, and the
        // resolution for ATM and IntelligenceDrivenDefense comes back later through
        // DoEffectOnSelectedTarget.
        Player cardPlayer = triggeredObject.GetComponent<Card>().owner;
        Player opponent = cardPlayer == control.playerOwner ? control.enemyOwner : control.playerOwner;

        Debug.Log("Do triggered effect");
        Card triggeredCard = triggeredObject.GetComponent<Card>();

        switch (triggeredCard.nameEnum)
        {
            // SelectCard starts WaitForChoice; the confirmed card is handled by the ATM case of
            // DoEffectOnSelectedTarget.
            case CardName.AdvancedThreatMonitoring:
                Debug.Log(triggeredCard.nameEnum + " was triggered.");
                // Opponent selects card from player hand
                SelectCard(triggeredObject, "The attack played triggered your opponents Advanced Threat Monitoring card. They must now select one card from your hand. If it is an attack card both cards are discarded.");                                
                break;
            case CardName.FootPrinting:
                Debug.Log(triggeredCard.nameEnum + " was triggered.");
                // attach to the last played card and lower its score
                Card cardDisabled = cardPlayer.lastPlayedCard.GetComponent<Card>();
                triggeredCard.roundsRemaining = -1;
                cardDisabled.AttachCard(triggeredObject);
                cardDisabled.ModifyScoreValue(-1, false);
                cardDisabled.onRemovedFromPlay += (Card card) =>
                {
                    cardPlayer.Discard(triggeredObject, true);
                };

                triggeredCard.onRemovedFromPlay += (Card card) =>
                {
                    cardDisabled.ModifyDisabledTimer(1);
                };
                break;
            case CardName.IntelligenceDrivenDefense:
                Debug.Log(triggeredCard.nameEnum + " was triggered.");
                // add the cards to a list and pass it in
                List<Card> selectableCards = new List<Card>();
                // Needs at least two cards in the opponent's deck, since indexes 0 and 1 are read.
                selectableCards.Add(opponent.deck[0].GetComponent<Card>());
                selectableCards.Add(opponent.deck[1].GetComponent<Card>());
                // open the card viewer with the top two cards of the opponent's deck
                UIManager.Instance.cardViewerUI.SelectFromDeck(triggeredObject.GetComponent<Card>(), selectableCards);

                // If playing against AI, pause the simulator until the selection is done.
                if (opponent.isSimulated)
                {
                    // The AI stays paused until the IntelligenceDrivenDefense case of
                    // DoEffectOnSelectedTarget sets pauseAI back to false.
                    opponent.GetComponent<PlayerSimulator>().pauseAI = true;
                }

                // Wait for choice
                StartCoroutine(WaitforChoiceFromDeck(triggeredCard.gameObject, 0));

                break;
            default:
                break;
        }

    }

    /// <summary>
    /// The system that handles effects requiring a delay that span over player turns
    /// </summary>
    /// <param name="delayedObject">The card that is activating that needs to be checked for delay</param>
    /// <param name="affectedObject">The card that is affected by the ongoing effect</param>
    public void DoDelayedEffect(GameObject delayedObject, GameObject affectedObject = null)
    {
        // Handles effects whose event fires on a later turn; several cases set WaitingForChoice
        // before starting a selection, and the matching DoEffectOnSelectedTarget case clears it.
        Player cardPlayer = delayedObject.GetComponent<Card>().owner;
        Player opponent = cardPlayer == control.playerOwner ? control.enemyOwner : control.playerOwner;

        Card card = delayedObject.GetComponent<Card>();

        switch (card.nameEnum)
        {
            // Player gets the card back into their hand if this optional effect is set
            case CardName.PingFlood:
                // Only when the optional effect was chosen does PingFlood return to the owner's
                // hand with its flags and modifier reset.
                if (card.optionalEffect)
                {
                    cardPlayer.UpdateCardLocation(delayedObject, ZoneType.Hand, true);
                    delayedObject.GetComponent<Draggable>().enabled = true;
                    delayedObject.GetComponent<Card>().activatedOptionalEffect = false;
                    delayedObject.GetComponent<Card>().scoreModifierValue = 0;
                }
                break;
            case CardName.PingofDeath:
                // A human owner against the AI lets PlayerSimulator pick the discard; in every
                // other pairing a hand selection is started instead.
                if (!card.owner.isSimulated && opponent.isSimulated)
                {
                    opponent.Discard(opponent.GetComponent<PlayerSimulator>().SelectCardToDiscard(), true);
                }
                else
                {
                    SelectCardFromHand(card.gameObject, "Select a card from your hand to discard.");
                    break;
                }
                break;
            case CardName.SpoofedScan:
                // Cleared again in the SpoofedScan case of DoEffectOnSelectedTarget after the card
                // is viewed.
                GameControl.Instance.WaitingForChoice = true;
                SelectCard(delayedObject, "Your opponents network has been the target of a spoofed scan and you may now view one card in their hand.");
                break;
            case CardName.InformationSecurityAnalyst:
                Debug.Log(card.nameEnum + " was delayed correctly.");
                break;
            case CardName.SecurityManager:
                Debug.Log(card.nameEnum + " was delayed correctly.");
                GameControl.Instance.WaitingForChoice = true;
                SelectCard(delayedObject, "Your Security Manager has made some changes in your resources.");
                break;
            case CardName.MobileDeviceManagement:
                Debug.Log("the triggered effect has occured, begin waitforchoice");
                // Counts Asset-type cards in the Asset zone with a WirelessSystem, System or
                // Mobile subtype; with none, no selection starts and WaitingForChoice is left as
                // it was.
                if (cardPlayer.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.WirelessSystem, CardSubtype.System, CardSubtype.Mobile).Count > 0)
                {
                    GameControl.Instance.WaitingForChoice = true;
                    SelectCard(delayedObject, "Your Mobile Device Manager is reclaiming an asset");
                }
                break;
            default:
                break;
        }
    }

    public void ConfirmSelection()
    {
        // The waiting coroutine sees the flag on its next frame, after the viewer is already
        // closed.
        buttonPressed = true;
        UI.cardViewerUI.CloseView();
    }

    // returns the card under the mouse when the left button was pressed this frame
    private GameObject CheckMouseInputForCardSelection()
    {
        GameObject selected = null;
        // Uses the UI EventSystem, so only graphics that receive raycasts can be hit. Only the
        // first, front-most result counts, and it must be on the CardsUI layer; otherwise null is
        // returned. Callers read Card from the hit object itself.
        if (Input.GetMouseButtonDown(0))
        {
            PointerEventData pointerData = new PointerEventData(EventSystem.current);
            pointerData.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerData, results);
            if (results.Count > 0)
            {
                GameObject hit = results[0].gameObject;
                if (hit.layer == LayerMask.NameToLayer("CardsUI"))
                {
                    selected = hit;
                }
            }
        }
        return selected;
    }

    // the idea of this is that it shouldn't be called until the opponent has parsed through all
    // cards in their hand.
    public IEnumerator WaitForDiscardChoice()
    {
        Card cardSelected = null;
        // End turn stays disabled for the whole wait; it is not re-enabled at the end here.
        control.UI.endTurnButton.interactable = false;
        do
        {
            GameObject selected = CheckMouseInputForCardSelection();
            if (selected != null)
            {
                // Tracks the last clicked card even when invalid; only the button's state reflects
                // validity, so the confirm button is live only after clicking a card in the
                // current player's hand.
                cardSelected = selected.GetComponent<Card>();

                // card must be in hand for effect
                if (cardSelected.owner == control.currentPlayer && cardSelected.currentZone == ZoneType.Hand)
                {
                    UI.cardViewerUI.SetCardSelectionButtonActive(true);
                }
                else
                {
                    UI.cardViewerUI.SetCardSelectionButtonActive(false);
                }
            }
            yield return null;
        } while (!buttonPressed);

        buttonPressed = false;
        // After confirmation the card is discarded and its Card component disabled, input and AI
        // are restored, and hasDiscarded marks that the discard happened.
        cardSelected.owner.Discard(cardSelected.gameObject, true);
        cardSelected.enabled = false;
        control.playerOwner.SetHandRaycastable(true);
        control.enemyOwner.GetComponent<PlayerSimulator>().pauseAI = false;
        control.hasDiscarded = true;
    }

    public bool SelectionConfirmed()
    {
        // Returns true without reading any state.
        return true;
    }


    public IEnumerator WaitforChoiceFromDeck(GameObject cardPlayed, int numberToSelect)
    {
        List<Card> chosenCards = new List<Card>();        
        Card cardSelected = null;

        // Stays disabled until the pick count equals numberToSelect.
        UI.cardViewerUI.chooseFromDeckButton.interactable = false;

        // Set button behavior, dropping the listener an earlier search left.
        UI.cardViewerUI.chooseFromDeckButton.onClick.RemoveAllListeners();
        if (numberToSelect == 0)
        {
            // With 0 to select, the effect runs with no target; clicks then change nothing, since
            // 0 < 0 is false and no card is in the list.
            UI.cardViewerUI.chooseFromDeckButton.onClick.AddListener(() =>
            {
                buttonPressed = true;
                DoEffectOnSelectedTarget(cardPlayed);
            });
        }
        else
        {
            UI.cardViewerUI.chooseFromDeckButton.onClick.AddListener(() =>
            {
                buttonPressed = true;
                // The listener runs the effect during the click itself, before the loop exits, so
                // the effect still sees the shown cards in the search container.
                DoEffectOnSelectedTarget(cardPlayed, chosenCards[0].gameObject);
            });
        }

        do
        {
            // check for input
            GameObject selected = CheckMouseInputForCardSelection();

            if (selected != null)
            {
                Debug.Log(selected.name);
                cardSelected = selected.GetComponent<Card>();
                // If the selection is valid
                if (chosenCards.Count < numberToSelect)
                {
                    if (chosenCards.Contains(cardSelected))
                    {
                        chosenCards.Remove(cardSelected);
                        // unhighlight it
                        cardSelected.highlight.gameObject.SetActive(false);
                        Debug.Log("removed, already selected");
                    }
                    else
                    {
                        chosenCards.Add(cardSelected);
                        // highlight it
                        cardSelected.highlight.gameObject.SetActive(true);
                        Debug.Log("added");
                    }
                }
                else
                {
                    if (chosenCards.Contains(cardSelected))
                    {
                        chosenCards.Remove(cardSelected);
                        //unhighlight it
                        cardSelected.highlight.gameObject.SetActive(false);
                        Debug.Log("max and selected, removed");
                    }
                }
            }
            // Once the count first matches, the button is made interactable and this loop does not
            // set it back.
            if (chosenCards.Count == numberToSelect)
            {
                UI.cardViewerUI.chooseFromDeckButton.interactable = true;
            }

            yield return null;

        } while (!buttonPressed);

        buttonPressed = false;

        // Add card back to the end and set it's location correctly. The only cards in the Search deck object are the selectable cards
        for (int i = UI.cardViewerUI.searchedDeckObjectContainer.transform.childCount; i > 0; i--)
        {
            Card card = UI.cardViewerUI.searchedDeckObjectContainer.transform.GetChild(i - 1).GetComponent<Card>();
            // Turn on the card hiding image.
            card.cardHidingImage.enabled = true;
            // set the cards parent
            card.transform.SetParent(card.owner.deckObject.transform);
            // set RectTransform parameters
            RectTransform rectTransform = card.GetComponent<RectTransform>();
            // Resets each card to a centered 90 by 126 layout with zero position and unit scale
            // inside the deck object.
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.localPosition = Vector3.zero;
            rectTransform.sizeDelta = new Vector2(90, 126);
            rectTransform.localScale = Vector3.one;
            rectTransform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
        }

        // The window is hidden only after the effect ran and the cards were returned.
        UI.cardViewerUI.searchedDeckWindow.SetActive(false);
    }

    // general target selection method
    public IEnumerator WaitForChoice(GameObject cardPlayed)
    {
        bool inputCondition;
        Card cardSelected = null;

        // check if there is an alternative target method for this card
        bool alternate = false;
        // Highlights the cards the played card can target before polling starts.
        GlowEffect.Instance.UpdateCardEffectTargetHighlights(cardPlayed);

        // RogueEmployee switches to its alternate restriction when the card owner's opponent has
        // no non-attack Personnel card in play; the two branches differ only in which player is
        // checked.
        if (cardPlayed.GetComponent<Card>().nameEnum == CardName.RogueEmployee)
        {
            if (cardPlayed.GetComponent<Card>().owner == GameControl.Instance.playerOwner)
            {
                List<GameObject> personnelCards = GameControl.Instance.enemyOwner.GetCardsOfSubType(CardSubtype.Personnel);

                for (int i = personnelCards.Count - 1; i >= 0; i--)
                {
                    if (personnelCards[i].GetComponent<Card>().cardType == CardType.Attack)
                    {
                        personnelCards.RemoveAt(i);
                    }
                }

                if (personnelCards.Count == 0)
                {
                    alternate = true;
                }
            }
            else
            {
                List<GameObject> personnelCards = GameControl.Instance.playerOwner.GetCardsOfSubType(CardSubtype.Personnel);

                for (int i = personnelCards.Count - 1; i >= 0; i--)
                {
                    if (personnelCards[i].GetComponent<Card>().cardType == CardType.Attack)
                    {
                        personnelCards.RemoveAt(i);
                    }
                }

                if (personnelCards.Count == 0)
                {
                    alternate = true;
                }
            }
        }

        UI.endTurnButton.interactable = false;

        do
        {
            // there will likely only ever be one cardPlayed object at a time
            if (cardPlayed.name != "GameControl" && cardPlayed.name != gameObject.name)
            {
                // Re-applied each frame, so the AI stays paused for the whole selection unless the
                // card object is named GameControl or shares this GameObject's name.
                control.enemyOwner.GetComponent<PlayerSimulator>().pauseAI = true;
            }

            GameObject selected = CheckMouseInputForCardSelection();
            if (selected != null)
            {
                // Like the discard wait, the last clicked card is kept even if invalid, and only a
                // valid click makes the choose button usable.
                cardSelected = selected.GetComponent<Card>();

                // inputCondition based on in valid condition check
                inputCondition = IsSelectedCardValid(cardSelected, cardPlayed.GetComponent<Card>(), alternate);

                //enable card selection button
                UI.cardViewerUI.SetCardSelectionButtonActive(inputCondition);
            }
            yield return null;

        } while (!buttonPressed);

        buttonPressed = false;

        // The effect runs before the hand is unlocked. End turn is enabled only when it is the
        // local player's turn, and the AI is unpaused afterwards.
        DoEffectOnSelectedTarget(cardPlayed, cardSelected.gameObject);
        control.playerOwner.SetHandDraggable(true);
        control.playerOwner.SetHandRaycastable(true);
        if (control.currentPlayer == control.playerOwner)
            control.UI.endTurnButton.interactable = true;
        else
            control.UI.endTurnButton.interactable = false;
        control.enemyOwner.GetComponent<PlayerSimulator>().pauseAI = false;
    }

    private void CISOEffect(Card card)
    {
        // Subscribed by the CISO effect to the owner's onCardPutIntoPlay, so each non-attack
        // Personnel entering play gets +1.
        if (card.cardSubtype == CardSubtype.Personnel &&
            card.cardType != CardType.Attack)
        {
            card.ModifyScoreValue(1, false);
        }
    }

    // Activated via right click
    private void ActivateOptionalEffect(GameObject cardObject)
    {
        Debug.Log("activat effect button");
        // call the card viewer UI method
        Card clickedCard = cardObject.GetComponent<Card>();
        // Added to onCardClicked by PingFlood, MobileDeviceManagement and SecurityManager; the
        // card viewer opens the card's optional effect.
        UIManager.Instance.cardViewerUI.ActivateOptionalAffect(clickedCard);
    }

    List<GameObject> TriggeredEffectsList = new List<GameObject>();
    List<GameObject> DelayedEffectsList = new List<GameObject>();
}
