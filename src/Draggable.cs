/*
 * Lets a player drag a card from hand with the left mouse button and, on release, either play it
 * into an asset, defense or attack zone or return it to where it came from. DropZone components
 * write destinationTransform as the pointer enters and leaves them, and OnEndDrag reads it after
 * Rules.CheckPlayability passes. A confirmed play moves the card through its owner, registers its
 * triggered, delayed or optional listener with CardTriggers and logs the action. It then either
 * asks a human owner to pick a target or applies the effect at once. The AI stays paused from the
 * start of a drag until release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set by DropZone on pointer enter and reset to originTransform on exit; read only when the
    /// drag ends.
    /// </summary>
    public Transform destinationTransform;
    public Transform originTransform;

    private Canvas gameplayCanvas;

    /// <summary>
    /// Built once in Start so the same delegate instances can be given to
    /// EventManager.StartListening and later to StopListening.
    /// </summary>
    public UnityAction triggerListener;
    public UnityAction delayedListener;
    public UnityAction optionalListener;


    void Start()
    {
        gameplayCanvas = UIManager.Instance.gameplayUICanvas;
        triggerListener = new UnityAction(TriggerListener);
        delayedListener = new UnityAction(DelayedListener);
        optionalListener = new UnityAction(OptionalListener);
    }

    #region IBeginDragHandler implementation
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        GameControl.Instance.enemyOwner.GetComponent<PlayerSimulator>().pauseAI = true;
        // Lets raycasts pass through the dragged card so the DropZone under the pointer receives
        // enter and exit events; OnEndDrag restores this on every path past its button check.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        // Reparenting to the canvas takes the card out of its hand layout so it can follow the
        // pointer freely.
        transform.SetParent(gameplayCanvas.transform);
    }
    #endregion

    #region IDragHandler implementation
    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        Vector2 localPoint;
        // Converts the screen mouse position into the canvas's local space through the canvas
        // camera, so the card stays under the cursor whatever the canvas scaling.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(gameplayCanvas.transform as RectTransform, Input.mousePosition, gameplayCanvas.worldCamera, out localPoint);
        transform.localPosition = localPoint;
    }
    #endregion

    #region IEndDragHandler implementation
    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        // Resumed before any check, so a rejected drop also unpauses the AI.
        GameControl.Instance.enemyOwner.GetComponent<PlayerSimulator>().pauseAI = false;
        string fullLogMessage = "";
        if (!Rules.CheckPlayability(this.gameObject))
        {
            string failMessage = Rules.GetPlayabilityFailureMessage(this.gameObject);
            UIManager.Instance.tabletopUI.UpdateCenterConsoleMessage(failMessage);
            CancelDrop();
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            return;
        }

        DropZone destinationZone = destinationTransform.GetComponent<DropZone>();
        // A hand or any other zone, including the origin that DropZone restores on exit, cancels
        // the drop even after the playability check has passed.
        if (destinationZone.zoneType != ZoneType.Asset &&
            destinationZone.zoneType != ZoneType.Defense &&
            destinationZone.zoneType != ZoneType.Attack)
        {
            CancelDrop();
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            return;
        }
        else
        {
            ConfirmDrop(this.gameObject);
        }

        gameObject.GetComponent<Card>().owner.lastPlayedCard = gameObject;
        // Runs before this card registers its own listener below, so a card played for the first
        // time cannot react to itself here.
        CardTriggers.instance.ActivateTrigger(gameObject.GetComponent<Card>());

        Card card = GetComponent<Card>();
        fullLogMessage = GameControl.Instance.GetPlayerColorizedString(card.owner) + " put " + card.name + " into play";
        GameControl.Instance.currentPlayer.HasPlayedCardType(card.cardType);
        bool selectionNeeded = false;

        if ((card.triggeredEffect || card.delayedEffect))
        {
            // A card flagged as both triggered and delayed is registered only as triggered.
            if (card.triggeredEffect)
            {
                CardTriggers.instance.SetTriggerListener(card, triggerListener);
            }
            else if (card.delayedEffect)
            {
                CardTriggers.instance.SetDelayedListener(card, delayedListener);
            }
        }
        // Calls StopListening with both delegates after the registration above, then files the
        // card under optional without a new subscription.
        if (card.optionalEffect)
        {
            Debug.Log("optional listner set");
            EventManager.StopListening(card, delayedListener);
            EventManager.StopListening(card, triggerListener);
            CardTriggers.instance.SetOptionalListener(card, optionalListener);
        }

        // Simulated owners never get a selection prompt; their effect goes straight to
        // DoEffectOnSelectedTarget.
        if (card.requiresChoice && ! card.owner.isSimulated)
        {
            if (!GameControl.Instance.cardEffects.IsSelectionPrevented(card))
            {
                selectionNeeded = true;
            }
           }

        if (selectionNeeded)
        {
            fullLogMessage += ", and they must now make a selection.";
        }
        else
        {
            fullLogMessage += ".";
        }

        UIManager.Instance.LogGameAction(fullLogMessage);

        if (selectionNeeded)
        {
            GameControl.Instance.cardEffects.SelectCard(this.gameObject, "Select a target for " + card.name + ".");
        }
        else
        {
            GameControl.Instance.cardEffects.DoEffectOnSelectedTarget(this.gameObject);
        }


        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    #endregion

    /// <summary>
    /// OnEndDrag calls this with no message, so the console text it set just before is not
    /// replaced.
    /// </summary>
    void CancelDrop(string debugMessage="")
    {
        if (debugMessage.Length > 0)
        {
            GameControl.Instance.UI.tabletopUI.UpdateCenterConsoleMessage(debugMessage);
        }
        ReturnToHand();
    }

    public void ConfirmDrop(GameObject cardObject, bool isAnimated = false, string debugMessage = "") {
        Card card = cardObject.GetComponent<Card>();
        card.owner.UpdateCardLocation(cardObject, card.playableZoneType, isAnimated);

        GameControl.Instance.UI.InfoChannel(card);
        if (card.cardType != CardType.Event)
        {
            // Events are not counted; GameControl.ChangeTurn resets this counter to 0 each turn.
            GameData.cardCounter++;
            GameControl.Instance.UI.UpdateCardsPlayed(GameData.cardCounter);
        }

        SoundController.instance.PlaySFX(AudioType.CardPlayed);

        GlowEffect.Instance.UpdatePlayableCardHighlights(card.requiresChoice);

    }

    void ReturnToHand()
    {
        transform.SetParent(originTransform);
    }

    // Called when card played to reset its size (aesthetic only)
    public void ResizeLayoutElementForZone(ZoneType zoneType)
    {
        if (zoneType == ZoneType.Unassigned)
        {
            // Do nothing (return early) if zoneType argument is None
            return;
        }

        // Both sizes keep a 5:7 width-to-height ratio, since 150/210 and 90/126 each reduce to
        // 5/7.
        Vector2 defaultHandSize = new Vector2(150, 210);
        Vector2 defaultNonHandSize = new Vector2(90, 126);

        if (zoneType == ZoneType.Hand)
        {
            gameObject.GetComponent<LayoutElement>().preferredWidth = defaultHandSize.x;
            gameObject.GetComponent<LayoutElement>().preferredHeight = defaultHandSize.y;
        }
        else
        {
            gameObject.GetComponent<LayoutElement>().preferredWidth = defaultNonHandSize.x;
            gameObject.GetComponent<LayoutElement>().preferredHeight = defaultNonHandSize.y;
        }
    }


    public void TriggerListener()
    {
        GameControl.Instance.cardEffects.DoTriggeredEffect(this.gameObject);
    }

    public void DelayedListener()
    {
        GameControl.Instance.cardEffects.DoDelayedEffect(this.gameObject);
    }

    /// <summary>
    /// Runs the same DoDelayedEffect as DelayedListener; only the log line differs.
    /// </summary>
    public void OptionalListener()
    {
        Debug.Log("optionalListener called");
        GameControl.Instance.cardEffects.DoDelayedEffect(this.gameObject);
    }
}
