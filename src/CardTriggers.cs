/*
 * Keeps a scene-wide registry of cards whose effects wait for a later moment in the game, and
 * fires them through EventManager when that moment comes. Draggable registers a card here when it
 * is dropped into play, passing its own listener delegate. ActivateTrigger then tests each
 * registered card against every newly played card. ActivateDelayed checks named cards at fixed
 * points of a turn; GameControl calls it with beginningOfTurn from BeginTurn and with afterDrawing
 * from EndTurn. Each firing starts EventManager.TriggerEvent as a coroutine on this component,
 * then unsubscribes the listener taken from the card's Draggable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class CardTriggers : MonoBehaviour
{
    /// <summary>
    /// Cards whose triggered effect waits on another card being played; keyed by card, so a card is
    /// held at most once.
    /// </summary>
    public Dictionary<Card, UnityAction> triggerDictionary;
    public Dictionary<Card, UnityAction> delayedDictionary;
    public Dictionary<Card, UnityAction> optionalDictionary;

    public static CardTriggers cardTriggers;

    /// <summary>
    /// Resolved lazily: the first read searches the scene, and Init runs only on that first
    /// successful find, so the dictionaries exist only once code has gone through this property
    /// rather than the raw field.
    /// </summary>
    public static CardTriggers instance
    {
        get
        {
            if (!cardTriggers)
            {
                //object generic contains both Type infromation 
                //and underlying raw object pointer
                cardTriggers = FindObjectOfType(typeof(CardTriggers)) as CardTriggers;

                if (!cardTriggers)
                {
                    Debug.LogError("There needs to be one active CardTriggers script on a GameObject in your scene.");
                }
                else
                {
                    cardTriggers.Init();
                }
            }

            return cardTriggers;
        }
    }

    /// <summary>
    /// Creates only the missing dictionaries and keeps existing ones, so a repeat call does not
    /// drop registrations.
    /// </summary>
    void Init()
    {
        if (triggerDictionary == null)
        {
            triggerDictionary = new Dictionary<Card, UnityAction>();
        }
        if (delayedDictionary == null)
        {
            delayedDictionary = new Dictionary<Card, UnityAction>();
        }
        if (optionalDictionary == null)
        {
            optionalDictionary = new Dictionary<Card, UnityAction>();
        }
    }

    /// <summary>
    /// A card already registered keeps its first stored listener, but StartListening is still
    /// called with the new one on every call.
    /// </summary>
    public void SetTriggerListener(Card card, UnityAction listener)
    {
        if (!triggerDictionary.ContainsKey(card))
        {
            triggerDictionary.Add(card, listener);
        }

        EventManager.StartListening(card, listener);
    }

    public void SetDelayedListener(Card card, UnityAction listener)
    {
        if (!delayedDictionary.ContainsKey(card))
        {
            delayedDictionary.Add(card, listener);
        }

        EventManager.StartListening(card, listener);
    }

    /// <summary>
    /// Unlike the two setters above, this never subscribes to EventManager, so BeginTurn's
    /// PingFlood handling fires whatever the card already has subscribed.
    /// </summary>
    public void SetOptionalListener(Card card, UnityAction listener)
    {
        if (!optionalDictionary.ContainsKey(card))
        {
            optionalDictionary.Add(card, listener);
        }
    }

    /// <summary>
    /// catalyst is the card just played, and Rules.CheckTriggered decides for each registered card
    /// whether it reacts. The unsubscribe uses the Draggable's triggerListener, the same delegate
    /// Draggable passed to SetTriggerListener, so removal matches the earlier subscription.
    /// </summary>
    public void ActivateTrigger(Card catalyst)
    {
        foreach (Card registeredCard in triggerDictionary.Keys)
        {
            if (Rules.CheckTriggered(registeredCard, catalyst)) //bool
            {
                StartCoroutine(EventManager.TriggerEvent(registeredCard));
                EventManager.StopListening(registeredCard, registeredCard.gameObject.GetComponent<Draggable>().triggerListener);
            }
        }
    }

    /// <summary>
    /// Each case fires only one or two named cards, and most of them also depend on whether the
    /// card's owner is the current player.
    /// </summary>
    public void ActivateDelayed(DelayLocation location)
    {
        foreach (Card registeredCard in delayedDictionary.Keys)
        {
            switch (location)
            {
                case DelayLocation.afterDrawing:
                    // SpoofedScan fires only when the player whose turn it is is the owner's
                    // opponent.
                    if (registeredCard.nameEnum == CardName.SpoofedScan && registeredCard.owner != GameControl.Instance.currentPlayer)
                    {
                        UIManager.Instance.tabletopUI.UpdateCenterConsoleMessage("Select a card in your opponents hand to view.");
                        StartCoroutine(EventManager.TriggerEvent(registeredCard));
                        EventManager.StopListening(registeredCard, registeredCard.gameObject.GetComponent<Draggable>().delayedListener);
                    }
                    break;

                case DelayLocation.beforeDrawing:
                    // The two checks below run independently, so one pass can fire a
                    // SecurityManager and a PingofDeath that belong to opposite owners.
                    if (registeredCard.nameEnum == CardName.SecurityManager && registeredCard.owner == GameControl.Instance.currentPlayer)
                    {
                        StartCoroutine(EventManager.TriggerEvent(registeredCard));
                        UIManager.Instance.tabletopUI.UpdateCenterConsoleMessage("Select a card from your hand to exchange.");
                        EventManager.StopListening(registeredCard, registeredCard.gameObject.GetComponent<Draggable>().delayedListener);
                    }
                    if (registeredCard.nameEnum == CardName.PingofDeath && GameControl.Instance.currentPlayer != registeredCard.owner)
                    {
                        StartCoroutine(EventManager.TriggerEvent(registeredCard));
                        EventManager.StopListening(registeredCard, registeredCard.gameObject.GetComponent<Draggable>().delayedListener);
                    }

                    break;
                case DelayLocation.beginningOfRound:
                    // Fires regardless of which player owns the card.
                    if (registeredCard.nameEnum == CardName.InformationSecurityAnalyst)
                    {
                        StartCoroutine(EventManager.TriggerEvent(registeredCard));
                        EventManager.StopListening(registeredCard, registeredCard.gameObject.GetComponent<Draggable>().delayedListener);
                    }
                    break;

                case DelayLocation.beginningOfTurn:
                    if (registeredCard.nameEnum == CardName.PingFlood && registeredCard.owner == GameControl.Instance.currentPlayer)
                    {
                        StartCoroutine(EventManager.TriggerEvent(registeredCard));
                        // Unsubscribes optionalListener, the delegate Draggable hands to
                        // SetOptionalListener, rather than delayedListener.
                        EventManager.StopListening(registeredCard, registeredCard.gameObject.GetComponent<Draggable>().optionalListener);
                    }
                    break;
            }

        }
    }
}
