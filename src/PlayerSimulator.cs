using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent (typeof(Player))]
public class PlayerSimulator : MonoBehaviour
{
    private Player thisPlayer;
    public AIType behaviorType;
    public bool pauseAI; //for debugging the AI's actions step-by-step.
    private string InfoText;

    protected GameObject DrawCard() {
        GameObject drawnCard = thisPlayer.DrawCard();
        // Cards drawn for the AI are made non-draggable so the human cannot move them.
        thisPlayer.SetCardDraggable(drawnCard, false);
        return drawnCard;
    }

    void Start()
    {
        thisPlayer = GetComponent<Player> ();
    }

    public void BeginEnemyTurn ()
    {
        // The end-turn button is disabled so the human cannot end the turn while the coroutine is
        // still playing cards.
        UIManager.Instance.endTurnButton.interactable = false;
        StartCoroutine (AITurn ());
    }

    private List<GameObject> GetPlayableCards ()
    {
        List<GameObject> playable = new List<GameObject> ();

        foreach (GameObject cardObj in thisPlayer.hand) {
            if (Rules.CheckPlayability (cardObj) && IsCardWorthPlaying(cardObj)) {
                playable.Add (cardObj);
            }
        }
        return playable;
    }
    private bool AttemptToPlayCard(GameObject cardObject)
    {
        bool success = true;

        cardObject.GetComponent<Draggable>().ConfirmDrop(cardObject); //AI drops card in the right zone.

        return success;
    }

    private GameObject GetLowestValuedCardInList(List<GameObject> cardList) {
        GameObject lowestValuedCard = null;
        // An empty list returns null. On ties the earliest card is kept, since only a strictly
        // lower score replaces it.
        if (cardList.Count == 0) return null;

        int lowest = cardList[0].GetComponent<Card>().GetScoreValue();
        lowestValuedCard = cardList[0];

        for (int i = 1; i < cardList.Count; i++) {
            int value = cardList[i].GetComponent<Card>().GetScoreValue();
            if (value < lowest) {
                lowest = value;
                lowestValuedCard = cardList[i];
            }
        }
        return lowestValuedCard;
    }

    private GameObject GetHighestValuedCardInList(List<GameObject> cardList)
        {
        GameObject highestValuedCard = null;

        // An empty list returns null. On ties the earliest card is kept, since only a strictly
        // higher score replaces it.
        if (cardList.Count == 0) return null;

        int highest = cardList[0].GetComponent<Card>().GetScoreValue();
        highestValuedCard = cardList[0];

        for (int i = 1; i < cardList.Count; i++)
        {
            int value = cardList[i].GetComponent<Card>().GetScoreValue();
            if (value > highest) {
                highest = value;
                highestValuedCard = cardList[i];
            }
        }
        return highestValuedCard;
    }

    private int CalculateUtilityValueOfCard(Card card) {
        int utilityValue = 0;
        int cardDuration = 0;
        int assumedDuration = 5; //Is a way to approximate the utility value of cards with unlimited duration.
        // A roundsRemaining of -1 marks unlimited duration, and it is counted as 5 rounds. A card
        // scoring -4 with unlimited duration is worth 4 * 5 = 20.
        cardDuration = card.roundsRemaining == -1 ? assumedDuration : card.roundsRemaining;
        
        // Abs makes harmful cards with negative scores rank by their size, so a -6 card is worth
        // as much as a +6 card with the same duration.
        utilityValue += (Mathf.Abs (card.GetScoreValue ()) * cardDuration);

        return  utilityValue;
    }

    private int CalculateUtilityValueOfDiscardingCard(Card card)
    {
        int utilityValue = 0;
        int cardDuration = 0;
        int assumedDuration = 5; //Is a way to approximate the utility value of cards with unlimited duration.
        cardDuration = card.roundsRemaining == -1 ? assumedDuration : card.roundsRemaining;

        utilityValue += (Mathf.Abs(card.GetScoreValue()) * cardDuration);

        return utilityValue;
    }

    private GameObject SelectCardToPlay (List<GameObject> playableCards)
    {
        GameObject cardToPlay = null;
        int highestValue = -1;
        int onZoneWeight = 100; //The AI will always attempt to play a card of the right zone. Set this to 0 to allow random selection.

        if (playableCards.Count == 0) return null;
        ZoneType targetZone;
        switch (behaviorType) {
            case AIType.Attacker:
                targetZone = ZoneType.Attack;
                break;
            case AIType.AssetBuilder:
                targetZone = ZoneType.Asset;
                break;
            case AIType.Defender:
                targetZone = ZoneType.Defense;
                break;
            default:
                targetZone = ZoneType.Unassigned;
                break;
        }

        for (int i = 0; i < playableCards.Count; i++)
        {
            Card thisCard = playableCards[i].GetComponent<Card>();
            // A card matching the behavior's zone gets a flat 100 on top of its utility, so it
            // wins unless an off-zone card's utility is over 100 higher. For example, an on-zone
            // card scoring 2 with 3 rounds left rates 100 + 6 = 106, while an off-zone card
            // scoring 10 with unlimited duration rates 50.
            int thisValue = targetZone == thisCard.playableZoneType ? onZoneWeight : 0;
            thisValue += CalculateUtilityValueOfCard(thisCard);

            // The first card is always taken, so something is picked even when every rating is
            // low. On a tie the earlier card in hand is kept, because only a strictly greater
            // rating replaces it.
            if (i == 0 || thisValue > highestValue) {
                highestValue = thisValue;
                cardToPlay = playableCards[i];
            }
        }

        return cardToPlay;
    }

    public GameObject SelectCardToDiscard () {
        GameObject cardToDiscard = null;
        ZoneType targetZone;
        int lowestValue = -1;
        int offZoneWeight = 100; //The AI will always attempt to discard a card of the wrong zone. Set this to 0 to allow random selection.

        if (thisPlayer.hand.Count == 0) return null;

        switch (behaviorType)
        {
            case AIType.Attacker:
                targetZone = ZoneType.Attack;
                break;
            case AIType.AssetBuilder:
                targetZone = ZoneType.Asset;
                break;
            case AIType.Defender:
                targetZone = ZoneType.Defense;
                break;
            default:
                targetZone = ZoneType.Unassigned;
                break;
        }

        for (int i = 0; i < thisPlayer.hand.Count; i++)
        {
            Card thisCard = thisPlayer.hand[i].GetComponent<Card>();
            int thisValue = targetZone != thisCard.playableZoneType ? offZoneWeight : 0;
            thisValue += CalculateUtilityValueOfDiscardingCard(thisCard);

            if (i == 0 || thisValue > lowestValue)
            {
                lowestValue = thisValue;
                cardToDiscard = thisPlayer.hand[i];
            }
        }
        
        return cardToDiscard;
    }

    private GameObject SelectTargetCard (GameObject cardPlayedObject, List<GameObject> validTargets)
    {
        GameObject selectedTargetObject = null;
        CardName name = cardPlayedObject.GetComponent<Card>().nameEnum;

        switch (name) {
            case CardName.BudgetCuts:
            case CardName.DataDestruction:
            case CardName.DenialOfService:
            case CardName.ExtremeOverheating:
            case CardName.HardwareFailure:
            case CardName.Honeypot:
            case CardName.PrivacyViolation:
            case CardName.Ransomware:
            case CardName.UnscheduledMaintenance:
                selectedTargetObject = GetHighestValuedCardInList(validTargets);
                break;
            case CardName.BudgetIncreased:
            case CardName.CyberPatriot:
            case CardName.DedicatedServer:
            case CardName.DigitalMediaArchive:
            case CardName.FailedCertification:
            case CardName.FinancialData:
            case CardName.PhishingTraining:
            case CardName.ScientificResearch:
            case CardName.SecurityTraining:
                selectedTargetObject = GetLowestValuedCardInList(validTargets);
                break;
            case CardName.FirewallNotUpdated:
            case CardName.ForgotToPatchOS:
                // Random.Range with ints excludes the upper bound, so the index stays inside the
                // list. SelectValidTarget only calls this with a non-empty list.
                selectedTargetObject = validTargets[Random.Range(0, validTargets.Count)];
                break;
            case CardName.BackupFailure:
            case CardName.DataBackup:
            case CardName.DataExfiltration:
            case CardName.PoorEncryptionKey:
            case CardName.Encryption:
                selectedTargetObject = validTargets[Random.Range(0, validTargets.Count)];
                break;
            default:
                // Card names without a rule here return null, and the caller treats that the same
                // as having no target.
                Debug.LogWarning("No target selection behavior defined.");
                break;
        }
        return selectedTargetObject;
    }

    public IEnumerator AITurn ()
    {
        List<GameObject> playableCards;

        do
        {
            yield return new WaitForSeconds (GameData.AIactionResolutionDelay); //Wait for dramatic effect.

            // The hand is checked again on every pass because effects and triggers from the
            // previous card can change what is in hand or what is playable.
            playableCards = GetPlayableCards (); //Must recheck in case a card in hand was discarded before activating the trigger.
            GameObject cardPlayedObject = SelectCardToPlay (playableCards);

            // Nothing playable or worth playing ends the play phase. The loop condition also stops
            // it once a re-check finds an empty list.
            if (cardPlayedObject == null) break;
            Card thisCardPlayed = cardPlayedObject.GetComponent<Card>();

            // While paused, no card is played on this pass. After unpausing, the loop picks a card
            // again from a fresh check of the hand.
            if (pauseAI)
            { //For debugging, this will wait until a button is clicked (toggles to unpause). Should pause after each step.
                yield return new WaitUntil(() => pauseAI == false);
            }
            else if (AttemptToPlayCard(cardPlayedObject))
            {

                yield return new WaitForSeconds(GameData.AIactionResolutionDelay);

                // lastPlayedCard is set on the card's owner only after the card has been dropped
                // and the delay has passed.
                thisCardPlayed.owner.lastPlayedCard = cardPlayedObject;
                if (pauseAI) { //Again... for debugging.
                    yield return new WaitUntil(() => pauseAI == false);
                }

                //After this card is played, if a target needs to be selected...
                if (thisCardPlayed.requiresChoice)
                {

                    yield return new WaitForSeconds(GameData.AIactionResolutionDelay);
                    if (pauseAI)
                    {
                        //wait until a button is clicked (toggles to unpause). Should pause after each step.
                        yield return new WaitUntil(() => pauseAI == false);
                        yield return new WaitForSeconds(GameData.AIactionResolutionDelay);//Wait for dramatic effect.
                    }
                    // This is null both when there are no valid targets and when the card has no
                    // targeting rule in SelectTargetCard, so either case discards the card.
                    GameObject selectedTargetObject = SelectValidTarget(cardPlayedObject);
                    if (selectedTargetObject == null) //No valid targets. Discard and try again.
                    {
                        Debug.LogWarning ("No valid targets. Auto-discarding invalid card from play.");
                        thisPlayer.Discard(cardPlayedObject, true);
                        // In a do-while, continue jumps to the loop condition, so the turn goes on
                        // only if the last check found playable cards.
                        continue;
                    }

                    // The delays and pauses above let other effects move the card. If it is back
                    // in the discard pile, deck or hand, it is discarded again and its effect is
                    // not applied.
                    if (cardPlayedObject.GetComponent<Card>().currentZone == ZoneType.Discard || cardPlayedObject.GetComponent<Card>().currentZone == ZoneType.Deck || cardPlayedObject.GetComponent<Card>().currentZone == ZoneType.Hand)
                    { //If the card was removed from play while waiting...
                        Debug.Log("Card \"" + cardPlayedObject.name + " was removed from play.");
                        thisPlayer.Discard(cardPlayedObject, true);
                        continue; //Try again.
                    }


                    //else...
                    GameControl.Instance.cardEffects.DoEffectOnSelectedTarget(cardPlayedObject, selectedTargetObject);

                    // The trigger is activated only after the effect has resolved on the target.
                    CardTriggers.instance.ActivateTrigger(thisCardPlayed);

                } else //card play resolved. No need to select a target.
                {
                    GameControl.Instance.cardEffects.DoEffectOnSelectedTarget(cardPlayedObject, null);
                    CardTriggers.instance.ActivateTrigger(thisCardPlayed);
                   
                }
                //if you made it this far, then you've successfully played a card.
                yield return null;
            }
        } while (playableCards.Count > 0);
       
        yield return new WaitForSeconds(GameData.AIactionResolutionDelay);
        if (pauseAI)
        { //For debugging, this will wait until a button is clicked (toggles to unpause). Should pause after each step.
            yield return new WaitUntil(() => pauseAI == false);
        }

        // Delayed effects tied to beforeDrawing resolve before EndTurn starts, whether or not any
        // card was played.
        CardTriggers.instance.ActivateDelayed(DelayLocation.beforeDrawing);

        //The turn's done. End it.
        StartCoroutine(GameControl.Instance.EndTurn());
    }

    /// <summary>
    /// Returns null when no valid target exists, so the calling effect has to handle having no
    /// target.
    /// </summary>
    public GameObject AISelection(GameObject cardPlayed) { //called from card effect
        GameObject validTarget = SelectValidTarget(cardPlayed);
        if (validTarget != null)
        {
            Debug.Log("ai is selecting and chose " + validTarget.name);
            return validTarget;
        }
        Debug.Log("no targets available");
        return null;

    }

    private GameObject SelectValidTarget (GameObject cardObjectPlayed)
    {
        // An empty list returns null here so the caller can throw the card away, and
        // SelectTargetCard never sees an empty list.
        List<GameObject> validTargets = Rules.GetValidTargetsForCard (cardObjectPlayed);

        if (validTargets.Count == 0)
        {
            Debug.LogWarning ("No valid targets! Need to start over.");
            return null;
        }
        //else...
        return SelectTargetCard (cardObjectPlayed, validTargets);
    }

    private bool IsCardWorthPlaying (GameObject card) {
        List<GameObject> humanAssets = GameControl.Instance.playerOwner.assets;
        CardName cardname = card.GetComponent<Card>().nameEnum;

        // The board checked here is always the human player's (playerOwner), whichever player this
        // component belongs to.
        switch (cardname) { //Necessary for the simple AI. Asks if there's a significant system asset while no power outage is pending.
            case CardName.DenialOfService:
            case CardName.HardwareFailure:
                // A pending power outage on the human player makes these cards worthless for this
                // turn.
                if (GameControl.Instance.playerOwner.hasPendingPowerOutage) { //There's no use in double-killing an asset.
                    return false;
                }
                for (int i = 0; i < humanAssets.Count; i++) { //Only works if there's some significant system asset (or 2)
                    if (humanAssets[i].GetComponent<Card>().cardSubtype == CardSubtype.System || humanAssets[i].GetComponent<Card>().cardSubtype == CardSubtype.WirelessSystem) {
                        // Only a System or WirelessSystem asset with a nonzero score makes these
                        // cards worth playing. Zero-score assets are ignored.
                        if (humanAssets[i].GetComponent<Card>().GetScoreValue () != 0) {
                            return true;

                        }
                    }
                }
                return false;
            case CardName.PowerOutage:
                if (GameControl.Instance.playerOwner.hasPendingPowerOutage) { //There's no use in double-killing an asset.
                    return false;
                }
                return true;
            default:
                return true;
        }
    }
}
