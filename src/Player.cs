/*
 * Holds one participant's cards as lists of GameObjects for deck, hand, three play zones and
 * discard, and keeps those lists matched to each card's scene parent, zone tag, dragging state and
 * face visibility. Most moves go through UpdateCardLocation, which either calls MoveToLocation at
 * once or starts the AnimateMovement coroutine, which slides the card and then calls
 * MoveToLocation. MoveToLocation moves a card from one list to another, reparents it, fires the
 * put-into-play and removed-from-play callbacks, and discards any cards attached to it. Drawing
 * takes index 0 of the deck, and DrawCards waits on the shared GameControl animatingMovement flag
 * before it starts. Initialize creates the lists, so it must run before Reset or any list
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

//Player, conatins deck, hand, zones,
public class Player : MonoBehaviour
{
    // Card Stacks
    public List<GameObject> deck;
    public List<GameObject> hand;
    public List<GameObject> attacks;
    public List<GameObject> defenses;
    public List<GameObject> assets;
    public List<GameObject> discard;

    // Zones / Visual Stacks (actual zone/land)
    public DropZone handZone;
    /// <summary>
    /// The DropZone objects are the scene parents that cards move to and animate towards. The lists
    /// above track which cards belong to each zone.
    /// </summary>
    public DropZone attackZone;
    public DropZone defenseZone;
    public DropZone assetZone;

    public GameObject deckObject;
    public GameObject discardObject;
    public GameObject lastPlayedCard;

    // Game Options
    public int initialHandSize;
    public int endTurnHandSizeLimit;
    public int endTurnDrawCount = 2;
    public bool hasPendingPowerOutage;
    public bool loseNextTurn;
    public bool drawingCard;
    /// <summary>
    /// HasPlayedCardType sets these four flags, and nothing in this class clears them.
    /// </summary>
    public bool hasPlayedAttk;
    public bool hasPlayedAsset;
    public bool hasPlayedDef;
    public bool hasPlayedEvent;

    /// <summary>
    /// onCardPutIntoPlay is fired from MoveToLocation whenever a card lands in the asset, attack or
    /// defense zone. onCardRemovedFromPlay fires for every other destination, including moves that
    /// never touched play, such as deck to hand.
    /// </summary>
    public Action<Card> onCardPutIntoPlay;
    public Action<Card> onCardRemovedFromPlay;
    /// <summary>
    /// onPlayerCannotDraw fires each time a draw is tried on an empty deck. onPlayerDraws fires
    /// just before a card is taken from the deck.
    /// </summary>
    public Action<Player> onPlayerCannotDraw;
    public Action<Player> onPlayerDraws;
    /// <summary>
    /// Initialize sets this when a PlayerSimulator component sits on the same object. It keeps this
    /// player's drawn cards face-down in hand and skips the gray tint on draw.
    /// </summary>
    public bool isSimulated = false;

    // Player Info
    public PlayerData playerData; // Reference to PlayerData from Character Select Scene

    public string playerName = "";
    public string playerDeckName = "";
    public Color playerColor = Color.gray;

    #region Initialization

    private void Awake()
    {

    }

    /// <summary>
    /// Destroys every card object this player holds, empties all six lists and restores the default
    /// hand sizes. It needs the lists that Initialize creates. Of the callbacks it clears only
    /// onPlayerCannotDraw, so the other four keep their subscribers.
    /// </summary>
    public void Reset()
    {
        DestroyList( deck );
        DestroyList( hand );
        DestroyList( attacks );
        DestroyList( defenses );
        DestroyList( assets );
        DestroyList( discard );

        onPlayerCannotDraw = null;

        // Setup Player State
        initialHandSize = 7;
        endTurnHandSizeLimit = 5;
    }
    /// <summary>
    /// Object.Destroy only takes effect at the end of the frame, so Clear is what removes the
    /// references at once. The list is empty afterwards even though the objects may still exist for
    /// the rest of the frame.
    /// </summary>
    public void DestroyList(List<GameObject> list)
    {
        for ( int i = 0; i < list.Count; i++ )
        {
            Destroy( list[i] );
        }

        list.Clear();
    }

    private void Start()
    {

    }

    /// <summary>
    /// Copies the name and color from the character selection data and gives each card list a fresh
    /// empty instance. Any earlier references are dropped without destroying their objects.
    /// </summary>
    public void Initialize(PlayerData playerData)
    {
        this.playerData = playerData;
        this.playerName = playerData.name;
        this.playerColor = playerData.color;

        deck = new List<GameObject>();

        hand = new List<GameObject>();
        attacks = new List<GameObject>();
        defenses = new List<GameObject>();
        assets = new List<GameObject>();
        discard = new List<GameObject>();

        // Setup Player State
        initialHandSize = 7;
        endTurnHandSizeLimit = 5;

        if (GetComponent<PlayerSimulator>() != null)
        {
            isSimulated = true;
        }
    }
    #endregion

    #region Player Action Methods
    /// <summary>
    /// Coroutine that draws numCards one at a time, pausing GameData.cardDrawAnimationSpeed seconds
    /// between draws. It first yields each frame until no card move is animating, then returns
    /// quietly for zero or negative counts. An empty deck fires onPlayerCannotDraw once and draws
    /// nothing. If the deck runs out partway, each remaining DrawCard call fires the callback
    /// again.
    /// </summary>
    public IEnumerator DrawCards(int numCards)
    {
        while (GameControl.Instance.animatingMovement)
        {
            yield return null;
        }

        if ( numCards <= 0 )
        {
            yield break;
        }

            Debug.Log("Draw cards " + deck.Count);
            if ( deck.Count > 0 )
            {
                // ok to draw
            }
            else
            {
            Debug.Log("Deck count is  zero!!");
            if (onPlayerCannotDraw != null)
                {
                    Debug.Log("onPlayerCannotDraw function called");
                    onPlayerCannotDraw.Invoke( this );
                }

                yield break;
            }

        // Chooses singular or plural for the log: 1 gives "drawing 1 card." and 3 gives "drawing 3
        // cards.".
        string num = "card";
        
        if ( numCards != 1 )
        {
            num = "cards";
        }

        string drawAction = GameControl.Instance.GetPlayerColorizedString( this ) + " is drawing " + numCards + " " + num + ".";
        UIManager.Instance.LogGameAction( drawAction );

        this.drawingCard = true;
        for (int i = 0; i < numCards; i++)
        {
            DrawCard();
            yield return new WaitForSeconds(GameData.cardDrawAnimationSpeed);
        }


        // Playable highlights are refreshed only when no choice prompt is pending.
        if (GameControl.Instance.WaitingForChoice == false)
        {
            GlowEffect.Instance.UpdatePlayableCardHighlights(false);
        }
        // Each AnimateMovement that DrawCard starts also clears this flag when its card arrives.
        this.drawingCard = false;

        yield return null;
    }

    /// <summary>
    /// Adds a newly created card to the bottom of the deck in its stored state. It is parented
    /// under the deck object without keeping its world position, its text is hidden and its face is
    /// covered. It is anchored at the centre, sized from its LayoutElement preferred size and left
    /// inactive until drawn. MoveToLocation returns cards sent back to the deck to this same state.
    /// </summary>
    public void LoadNewCardIntoDeck( GameObject newCard )
    {
        newCard.transform.SetParent( deckObject.transform, false );

            newCard.GetComponentInChildren<TextMeshProUGUI>().enabled = false;
            Card card = newCard.GetComponent<Card>();
            card.owner = this;
            card.currentZone = ZoneType.Deck;

            card.cardHidingImage.gameObject.SetActive(true);
            RectTransform cardRectTransform = card.GetComponent<RectTransform>();
            LayoutElement cardLayout = card.GetComponent<LayoutElement>();

            cardRectTransform.anchorMin = new Vector2( 0.5f, 0.5f );
            cardRectTransform.anchorMax = new Vector2( 0.5f, 0.5f );
            cardRectTransform.sizeDelta = new Vector2( cardLayout.preferredWidth, cardLayout.preferredHeight );

            newCard.SetActive( false );

            deck.Add( newCard );
    }

    /// <summary>
    /// Sums GetScoreValue over every card in the zone list. An empty zone gives 0, and so does an
    /// unknown zone, after a warning.
    /// </summary>
    public int GetValueOfCardsInZone( ZoneType zoneType )
    {
        List<GameObject> list = GetListForZoneType( zoneType );
        if (list == null)
        {
            Debug.LogWarning("Player::GetValueOfCardsInZone() -- unhandled list type");
            return 0;
        }

        int valueCount = 0;
        foreach (GameObject cardObj in list)
        {
            Card card = cardObj.GetComponent<Card>();
            valueCount += card.GetScoreValue();
        }
        return valueCount;
    }

    /// <summary>
    /// Ticks the timers of the cards in the three play zones once, in attack, asset and defense
    /// order, and logs the state of each card that is still affected.
    /// </summary>
    public void UpdateCardTimers()
    {
        UpdateTimers( attacks );
        UpdateTimers( assets );
        UpdateTimers( defenses );
    }

    private void UpdateTimers( List<GameObject> cardList )
    {
        // Walks the list from the end so that index i stays valid if a timer change takes the card
        // out of this list during the loop.
        for ( int i = cardList.Count - 1; i >= 0; i-- )
        {
            string actionLog = "";
            Card card = cardList[i].GetComponent<Card>();
            // A card whose disabled field is set loses no time from either timer this round.
            if ( card.disabled == false )
            {
                card.ModifyDisabledTimer( -1 );
                card.ModifyRoundsRemaining( -1 );
            }

            // The plural is chosen by exact value: 1 gives " round", while 0 or 2 give " rounds".
            string disabledTimerString = card.disabledTimer == 1 ? " round" : " rounds";
            string roundsRemainingString = card.roundsRemaining == 1 ? " round" : " rounds";

            string disabledTimerLog = null;
            string roundsRemainingLog = null;

            if ( card.IsDisabled() )
            {
                disabledTimerLog = "will be enabled in " + card.disabledTimer + disabledTimerString;

                if ( card.disabledTimer > 1 )
                {
                    card.disabledTimer--;
                }
            }

            if ( card.roundsRemaining > 0 )
            {
                roundsRemainingLog = "will be in play for " + card.roundsRemaining + roundsRemainingString;
            }

            // The log line is built only if at least one part applies. With disabledTimer 2 and
            // roundsRemaining 1 it reads "<player>'s <card> will be enabled in 2 rounds and will
            // be in play for 1 round", using the timer value from before the decrement above.
            if ( disabledTimerLog != null || roundsRemainingLog != null )
            {
                actionLog = GameControl.Instance.GetPlayerColorizedString( this, "'s " ) + card.name + " ";
            }
            else
            {
                actionLog = null;
            }

            if ( disabledTimerLog != null && roundsRemainingLog != null )
            {
                actionLog += disabledTimerLog + " and " + roundsRemainingLog;
            }
            else if ( disabledTimerLog != null )
            {
                actionLog += disabledTimerLog;
            }
            else if ( roundsRemainingLog != null )
            {
                actionLog += roundsRemainingLog;
            }

            if ( actionLog != null )
            {
                UIManager.Instance.LogGameAction( actionLog );
            }
        }
    }

    /// <summary>
    /// Returns the first card in the given zone list whose nameEnum matches, or null when none
    /// does. Despite the name, any zone can be searched, including the hand and the deck.
    /// </summary>
    public GameObject GetCardObjectInPlay(CardName name, ZoneType zone)
    {
        List<GameObject> zoneList = GetListForZoneType( zone );

        foreach (GameObject cardObj in zoneList)
        {
            if (cardObj.GetComponent<Card>().nameEnum == name)
            {
                return cardObj;
            }
        }

        return null;
    }

    /// <summary>
    /// Maps a zone to the scene object that parents its cards. MoveToLocation uses this and
    /// GetListForZoneType for the same target, so the two mappings must stay in step.
    /// </summary>
    public GameObject GetObjectForZoneType(ZoneType type)
    {
        switch (type)
        {
            case ZoneType.Asset:
                return assetZone.gameObject;
            case ZoneType.Defense:
                return defenseZone.gameObject;
            case ZoneType.Attack:
                return attackZone.gameObject;
            case ZoneType.Deck:
                return deckObject;
            case ZoneType.Discard:
                return discardObject;
            case ZoneType.Hand:
                return handZone.gameObject;
            default:
                Debug.LogWarning( 
                    "Player::GetObjectForZoneType() - attempting to find zone object with unknown zone type: " + type );
                return null;
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so a caller that adds or removes through it
    /// changes this player's state directly.
    /// </summary>
    public List<GameObject> GetListForZoneType(ZoneType type)
    {
        switch (type)
        {
            case ZoneType.Asset:
                return this.assets;
            case ZoneType.Defense:
                return this.defenses;
            case ZoneType.Attack:
                return this.attacks;
            case ZoneType.Deck:
                return this.deck;
            case ZoneType.Discard:
                return this.discard;
            case ZoneType.Hand:
                return this.hand;
            default:
                Debug.LogError( 
                    "Player::GetListForZoneType() - attempting to find zone list with unknown type: " + type );
                return null;
        }
    }

    /// <summary>
    /// Collects the cards in the zone that match any of the given names, in zone order. The break
    /// stops a card from being added twice when a name is passed more than once.
    /// </summary>
    public List<GameObject> GetCardsOfNameInZone(ZoneType zone, params CardName[] names)
    {
        List<GameObject> resultList = new List<GameObject>();
        List<GameObject> cardList = GetListForZoneType( zone );

        foreach (GameObject cardObj in cardList)
        {
            Card card = cardObj.GetComponent<Card>();

            foreach (CardName name in names)
            {
                if (card.nameEnum == name)
                {
                    resultList.Add( cardObj );
                    break;
                }
            }
        }

        return resultList;
    }
    public List<GameObject> GetCardsOfTypeInZone(ZoneType zone, params CardType[] types)
    {
        List<GameObject> resultList = new List<GameObject>();
        List<GameObject> cardList = GetListForZoneType( zone );

        foreach (GameObject cardObj in cardList)
        {
            Card card = cardObj.GetComponent<Card>();

            foreach (CardType type in types)
            {
                if (card.cardType == type)
                {
                    resultList.Add( cardObj );
                    break;
                }
            }
        }

        return resultList;
    }

    /// <summary>
    /// A card must have the given type and one of the listed subtypes. Passing no subtypes returns
    /// an empty list.
    /// </summary>
    public List<GameObject> GetCardsOfTypeAndSubtypeInZone(ZoneType zone, CardType type, params CardSubtype[] subtypes)
    {
        List<GameObject> resultList = new List<GameObject>();
        List<GameObject> cardList = GetListForZoneType( zone );

        foreach (GameObject cardObj in cardList)
        {
            Card card = cardObj.GetComponent<Card>();

            foreach (CardSubtype subtype in subtypes)
            {
                if (card.cardType == type && card.cardSubtype == subtype)
                {
                    resultList.Add( cardObj );
                    break;
                }
            }
        }

        return resultList;
    }

    /// <summary>
    /// Reads where the named card is played from its CardFactory data and returns that play-zone
    /// list. Only asset, defense and attack map to a list; anything else logs a warning and gives
    /// null.
    /// </summary>
    public List<GameObject> GetPlayableZoneDataForCard(CardName name)
    {
        CardData data = CardFactory.GetCardData( name );

        switch (data.playableZoneType)
        {
            case ZoneType.Asset:
                return assets;
            case ZoneType.Defense:
                return defenses;
            case ZoneType.Attack:
                return attacks;
            default:
                Debug.LogWarning("Player::GetZoneListForCard() - attempting to find card with unknown playable zone type.");
                return null;
        }
    }

    /// <summary>
    /// Gathers matches from the asset, defense and attack lists in that order. It matches on
    /// subtype alone and does not check the card type.
    /// </summary>
    public List<GameObject> GetCardsOfSubType(CardSubtype subtype)
    {
        List<GameObject> list = new List<GameObject>();

        foreach (GameObject cardObj in GetListForZoneType( ZoneType.Asset ))
        {
            if (cardObj.GetComponent<Card>().cardSubtype == subtype)
            {
                list.Add( cardObj );
            }
        }

        foreach (GameObject cardObj in GetListForZoneType( ZoneType.Defense ))
        {
            if (cardObj.GetComponent<Card>().cardSubtype == subtype)
            {
                list.Add( cardObj );
            }
        }

        foreach (GameObject cardObj in GetListForZoneType( ZoneType.Attack ))
        {
            if (cardObj.GetComponent<Card>().cardSubtype == subtype)
            {
                list.Add( cardObj );
            }
        }

        return list;
    }

    public void SetHandDraggable(bool isDraggable)
    {
        foreach (GameObject card in this.hand)
        {
            SetCardDraggable( card, isDraggable );
        }
    }

    /// <summary>
    /// Image.raycastTarget decides whether pointer events reach the card, so false makes hand cards
    /// ignore clicks and hovers while they stay visible.
    /// </summary>
    public void SetHandRaycastable(bool isRaycastable)
    {
        foreach (GameObject card in this.hand)
        {
            SetCardRaycastable( card, isRaycastable );
        }
    }

    public void SetCardDraggable(GameObject cardObject, bool isDraggable)
    {
        Draggable draggableCard = cardObject.GetComponent<Draggable>();
        draggableCard.enabled = isDraggable;
    }

    public void SetCardRaycastable(GameObject cardObject, bool isRaycastable)
    {
        Image cardImage = cardObject.GetComponent<Image>();
        cardImage.raycastTarget = isRaycastable;
    }

    /// <summary>
    /// Searches only the one zone where this card is played. A card of that name in another play
    /// zone, the hand or the deck does not count.
    /// </summary>
    public bool HasCardInPlay(CardName cardName)
    {
        List<GameObject> list = GetPlayableZoneDataForCard( cardName );

        bool found = false;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComponent<Card>().nameEnum == cardName)
            {
                found = true;
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// With no names given, HasAnyNamedCardInPlay returns false and HasAllNamedCardsInPlay returns
    /// true.
    /// </summary>
    public bool HasAnyNamedCardInPlay(params CardName[] cardNames)
    {
        foreach (CardName name in cardNames)
        {
            if (HasCardInPlay(name))
            {
                return true;
            }
        }

        return false;
    }

    public bool HasAllNamedCardsInPlay(params CardName[] cardNames)
    {
        foreach (CardName name in cardNames)
        {
            if (!HasCardInPlay(name))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Records which kind of card was played by setting the matching flag. Types other than the
    /// four listed only log a message.
    /// </summary>
    public void HasPlayedCardType(CardType cardType)
    {
        // allow to play 1 attack, 1 asset, 1 defense
        switch (cardType)
        {
            case CardType.Attack:
                hasPlayedAttk = true;
                break;
            case CardType.Asset:
                hasPlayedAsset = true;
                break;
            case CardType.Defense:
                hasPlayedDef = true;
                break;
            case CardType.Event:
                hasPlayedEvent = true;
                break;
            default:
                Debug.Log("couldn't determine type");
                break;
        }
    }
    /// <summary>
    /// Returns -1 for an unknown zone so that callers can tell it apart from a zone with no
    /// matching cards.
    /// </summary>
    public int GetCountOfCardNameInZone(CardName cardName, ZoneType zone)
    {
        List<GameObject> list = GetListForZoneType( zone );
        if (list == null)
        {
            Debug.LogError("Unknown list for zone type: " + zone);
            return -1;
        }

        int count = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComponent<Card>().nameEnum == cardName)
            {
                count++;
            }
        }

        return count;
    }
    public int GetCountOfCardTypeInZone(ZoneType zone, CardType type)
    {
        List<GameObject> list = GetListForZoneType( zone );
        if (list == null)
        {
            
            Debug.LogError("Unknown list for zone type: " + zone);
            return -1;
        }

        // CardType.Any counts every card in the zone without checking types.
        if (type == CardType.Any)
        {
            return list.Count;
        }

        int count = 0;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComponent<Card>().cardType == type)
            {
                count++;
            }
        }

        return count;
    }

    public int GetCountOfCardTypeInZone(ZoneType zone, CardType type, CardSubtype subtype)
    {
        List<GameObject> list = GetListForZoneType( zone );
        if (list == null)
        {
            Debug.LogError("Unknown list for zone type: " + zone);
            return -1;
        }

        // CardSubtype.NULL means no subtype filter, so the type-only overload is used, and it also
        // honours CardType.Any.
        if (subtype == CardSubtype.NULL)
        {
            return GetCountOfCardTypeInZone(zone, type);
        }

        int count = 0;

        for (int i = 0; i < list.Count; i++)
        {
            Card card = list[i].GetComponent<Card>();
            if (card.cardType == type && card.cardSubtype == subtype)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Moves the first deck card with this name, searching from index 0, straight into the hand
    /// with no animation. If no copy is in the deck it returns false and changes nothing.
    /// </summary>
    public bool SearchDeckForCardAndPutIntoHand(CardName cardName)
    {
        bool found = false;
        for (int i = 0; i < deck.Count; i++)
        {
            if (deck[i].GetComponent<Card>().nameEnum == cardName)
            {
                found = true;
                // Deck cards are kept inactive, so the card is shown before it moves.
                deck[i].SetActive( true );
                UpdateCardLocation( deck[i], ZoneType.Hand, false );
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Draws the top card, which is index 0 of the deck list, and starts its animated move to the
    /// hand. The card stays at deck[0] until that move completes and MoveToLocation removes it from
    /// the list. When the deck is empty it fires onPlayerCannotDraw and returns null.
    /// </summary>
    public GameObject DrawCard()
    {
        if ( deck.Count > 0 )
        {
            // ok to draw
        }
        else
        {
            Debug.Log("deck is empty");
            if (onPlayerCannotDraw != null)
            {
                Debug.Log ("function is not null");
                onPlayerCannotDraw.Invoke( this );
            }

            return null;
        }

        if (this.onPlayerDraws != null)
        {
            this.onPlayerDraws.Invoke( this );
        }

        drawingCard = true;
        GameObject cardObject = deck[0];
        cardObject.SetActive( true );
        UpdateCardLocation( cardObject, ZoneType.Hand, true );
        SoundController.instance.PlaySFX(AudioType.CardDraw);

        // Gray out new card for a brief time
        if (isSimulated == false)
        {
            cardObject.GetComponent<Card>().image.color = Color.gray;
        }        

        return cardObject;
    }

    /// <summary>
    /// Dragging is turned off for every move except a move into the hand of a player other than
    /// enemyOwner. Moves into a hand do not turn dragging on here; AnimateMovement does that at the
    /// end of an animated move.
    /// </summary>
    public void UpdateCardLocation(GameObject cardObject, ZoneType targetZone, bool isMovementAnimated, DeckPosition position = DeckPosition.bottom)
    {
        if ( targetZone != ZoneType.Hand || GameControl.Instance.enemyOwner == this)
        {
            SetCardDraggable( cardObject, false );
        }

        Card card = cardObject.GetComponent<Card>();

        // A card travels face-down only on a deck-to-hand move while the opponent has no Keylogger
        // in play. Both branches apply the same rule, and each checks the other player's play
        // zones.
        if (isMovementAnimated)
        {
            bool isCardHidden = false;
            if (GameControl.Instance.playerOwner == this)
            {
                if (GameControl.Instance.enemyOwner.HasCardInPlay(CardName.Keylogger))
                {
                    isCardHidden = false;
                }
                else
                {
                    if (card.currentZone == ZoneType.Deck && targetZone == ZoneType.Hand)
                    {
                        isCardHidden = true;
                    }
                    else
                    {
                        isCardHidden = false;
                    }                    
                }
            }
            else // Opponent drawing card; keep hidden        
            {
                if (GameControl.Instance.playerOwner.HasCardInPlay(CardName.Keylogger))
                {
                    isCardHidden = false;
                }
                else
                {
                    if (card.currentZone == ZoneType.Deck && targetZone == ZoneType.Hand)
                    {
                        isCardHidden = true;
                    }
                    else
                    {
                        isCardHidden = false;
                    }                    
                }
            }

            StartCoroutine(AnimateMovement(cardObject, targetZone, isCardHidden, position));
        }
        else
        {
            // Without animation, the move is complete before this method returns.
            MoveToLocation( cardObject, targetZone, position );
        }
    }

    /// <summary>
    /// Sets the card's face cover, then lerps the card from its current world position to the zone
    /// object's position. Each frame it advances by Time.deltaTime times
    /// GameData.cardMovementSpeed, so a speed of 4 gives a move of about a quarter second.
    /// GameControl.animatingMovement stays true during the move, and DrawCards waits on that flag.
    /// </summary>
    private IEnumerator AnimateMovement(GameObject card, ZoneType targetZone, bool isCardHidden, DeckPosition position)
    {
        card.SetActive( true );
        if ( isCardHidden )
        {
            card.GetComponent<Card>().cardHidingImage.gameObject.SetActive( true );
        }
        else
        {
            card.GetComponent<Card>().cardHidingImage.gameObject.SetActive( false );
        }

        Vector3 initialPosition = card.transform.position;
        Vector3 targetPosition = GetObjectForZoneType( targetZone ).transform.position;

        // With a speed of zero or less, the card is placed at once and the coroutine ends here, so
        // the dragging and drawingCard updates at the end do not run.
        if (GameData.cardMovementSpeed <= 0)
        {
            MoveToLocation( card, targetZone, position );
            yield break;
        }

        float timeCount = 0;

        card.GetComponent<Draggable>().enabled = false;
        while (timeCount < 1)
        {
            GameControl.Instance.animatingMovement = true;
            timeCount += Time.deltaTime * GameData.cardMovementSpeed;
            card.transform.position = Vector3.Lerp( initialPosition, targetPosition, timeCount );

            // MoveToLocation runs in the frame where the lerp reaches the target, before the last
            // yield, so the card is reparented under the target zone as soon as it arrives.
            if (timeCount >= 1)
            {
                MoveToLocation( card, targetZone, position );
                GameControl.Instance.animatingMovement = false;
            }
            yield return null;
        }

        // Dragging comes back only when the card has arrived in the hand of a player other than
        // enemyOwner; every other destination leaves it off.
        card.GetComponent<Draggable>().enabled = targetZone == ZoneType.Hand && GameControl.Instance.enemyOwner != this;

        GlowEffect.Instance.UpdatePlayableCardHighlights(false);
        this.drawingCard = false;
        yield return null;
    }

    /// <summary>
    /// Shuffles the deck in place with Fisher-Yates: position i swaps with a random index from i to
    /// the end, because Random.Range with ints excludes its maximum. For a three-card deck, index 0
    /// picks from 0 to 2, index 1 picks from 1 to 2, and index 2 can only swap with itself.
    /// </summary>
    public void ShuffleDeck()
    {
        for (int i = 0; i < this.deck.Count; i++)
        {            
            GameObject tmp = this.deck[i];
            int rand = UnityEngine.Random.Range(i, this.deck.Count);
            this.deck[i] = this.deck[rand];
            this.deck[rand] = tmp;
        }

        string action = GameControl.Instance.GetPlayerColorizedString( this ) + " shuffled their deck.";
        UIManager.Instance.LogGameAction( action );
    }

    /// <summary>
    /// Moves the top card to the bottom numCardsToCycle times, so [A, B, C] cycled once becomes [B,
    /// C, A].
    /// </summary>
    public void CycleDeck(int numCardsToCycle)
    {
        for (int i = 0; i < numCardsToCycle; i++)
        {
            deck.Add( deck[0] );
            deck.RemoveAt( 0 );
        }
    }

    /// <summary>
    /// Detaches the card from any card it is attached to, sends it to the discard pile and logs the
    /// action. With animation, the log entry and highlight refresh happen before the card reaches
    /// the pile.
    /// </summary>
    public void Discard(GameObject cardObject, bool isMovementAnimated = true)
    {
        Card card = cardObject.GetComponent<Card>();

        // if it's attached to another card, taking necessary actions and removing the attachment
        if ( card.attachedTo != null )
        {
            card.attachedTo.DetachCard( card.gameObject );
        }

        UpdateCardLocation( cardObject, ZoneType.Discard, isMovementAnimated );
        SoundController.instance.PlaySFX(AudioType.CardDiscarded);

        UIManager.Instance.LogGameAction( GameControl.Instance.GetPlayerColorizedString( this ) + " put " + cardObject.GetComponent<Card>().name + " into their discard pile." );
        GlowEffect.Instance.UpdatePlayableCardHighlights(false);
    }

    /// <summary>
    /// Moves the card back into the deck with animation. It goes to the bottom unless position asks
    /// for the top.
    /// </summary>
    public void ReturnToDeck(GameObject cardObject, DeckPosition position)
    {
        UpdateCardLocation( cardObject, ZoneType.Deck, true, position );
        
    }

    /// <summary>
    /// Moves the card at once with no animation. Unlike UpdateCardLocation, this path leaves the
    /// Draggable state unchanged.
    /// </summary>
    public void ReturnToHand(GameObject cardObject)
    {
        MoveToLocation( cardObject, ZoneType.Hand );
    }

    /// <summary>
    /// Completes a move: takes the card out of the list for its current zone, adds it to the target
    /// list and reparents it under the target zone object. It then updates the card's zone tag,
    /// score display, callbacks and face visibility. The source list is looked up from currentZone
    /// before that field changes below, so these steps must keep their order.
    /// </summary>
    private void MoveToLocation(GameObject cardObject, ZoneType targetZone, DeckPosition position = DeckPosition.bottom)
    {
        Card card = cardObject.GetComponent<Card>();

        List<GameObject> originalList = GetListForZoneType( card.currentZone );
        List<GameObject> listToAddTo = GetListForZoneType( targetZone );
        GameObject parentObj = GetObjectForZoneType( targetZone );

        // Move from original zone
        // Remove from current list
        originalList.Remove( cardObject );

        // add it to new list
        if (targetZone != ZoneType.Deck) // ignore this if it's the deck, because we want to put it on the top or bottom depending on effect (bottom is default though)
        {
            listToAddTo.Add( cardObject );
        }
        else //if deck then figure out where to put it back on deck (top or bottom)
        {
            if (position == DeckPosition.bottom) //add to bottom by default
            {
                listToAddTo.Add( cardObject );
            }
            else // else add to top by shifting all the other cards down by 1 index
            {
                // Top insert example: [A, B] plus C becomes [A, B, null], the shift gives [A, A,
                // B], and writing index 0 gives [C, A, B], so C is drawn next.
                listToAddTo.Add( null ); // this adds 1 empty null card at the bottom
                for (int i = listToAddTo.Count - 1; i > 0; i--)
                {
                    listToAddTo[i] = listToAddTo[i - 1]; // starting from the bottom, add each card from the card before that (descending shift)
                }
                listToAddTo[0] = cardObject; // add the card to the start of the deck. We now have 1 new card on the top deck.
            }
        }

        UIManager.Instance.UpdateDeckCount( this );

        // Change the gameobject parent
        card.transform.SetParent( parentObj.transform, true );
        // SetParent above keeps the world position, so the card stays where it was when the move
        // ended.
        card.GetComponent<Draggable>().ResizeLayoutElementForZone( targetZone );

        card.GetComponent<Draggable>().destinationTransform = parentObj.transform;
        card.GetComponent<Draggable>().originTransform = parentObj.transform;

        //update the card's current zone
        card.currentZone = targetZone;

        // Score text is shown only in the three play zones. Every other destination fires both
        // removed-from-play callbacks, even when the card was never in play, as with a
        // deck-to-hand draw.
        card.SetScoreDisplay( false );
        // Update Score / highlight display (attack/ defense/ asset)
        if (targetZone == ZoneType.Asset || targetZone == ZoneType.Attack || targetZone == ZoneType.Defense)
        {
            // Enable score data
            card.scoreText.enabled = true;

            if (onCardPutIntoPlay != null)
            {
                onCardPutIntoPlay.Invoke( card );
            }
        }
        else
        {
            // Disable score data
            if (card.scoreText != null)
            {
                card.scoreText.enabled = false;
            }

            if (card.onRemovedFromPlay != null)
            {
                card.onRemovedFromPlay.Invoke( card );
            }

            if (onCardRemovedFromPlay != null)
            {
                onCardRemovedFromPlay.Invoke( card );
            }
        }

        // Cards are uncovered on every move except a move into a simulated player's hand. There
        // they are covered unless the other player has a Keylogger in play.
        Player otherPlayer = GameControl.Instance.playerOwner != this ? GameControl.Instance.playerOwner : GameControl.Instance.enemyOwner;
        if (targetZone != ZoneType.Hand || isSimulated == false)
        {
            card.cardHidingImage.gameObject.SetActive( false );
        }

        if (targetZone == ZoneType.Hand && isSimulated == true && !otherPlayer.HasCardInPlay( CardName.Keylogger )) // Force Enemy Cards hidden on draw
        {
            card.cardHidingImage.gameObject.SetActive( true );
        }




        // reset it for graveyard

        if (targetZone == ZoneType.Discard)
        {
            // A discarded card loses its score text, highlight object and dragging, and is tinted
            // dark gray at 50/255 per colour channel with full alpha.
            DestroyCardComponents( cardObject );

            card.enabled = true;
            card.image.color = new Color( 50f/255, 50f/255, 50f/255, 255/255 );
        }

        if (targetZone == ZoneType.Deck) // Reset tranform and anchor points
        {
            // Puts the card back into the same hidden, centred, inactive state that
            // LoadNewCardIntoDeck sets up.
            card.cardHidingImage.gameObject.SetActive( true );
            card.GetComponent<Draggable>().destinationTransform = null;
            card.GetComponent<Draggable>().originTransform = null;


            card.GetComponent<RectTransform>().anchorMin = new Vector2( 0.5f, 0.5f );
            card.GetComponent<RectTransform>().anchorMax = new Vector2( 0.5f, 0.5f );
            card.GetComponent<Draggable>().ResizeLayoutElementForZone( ZoneType.Deck );
            card.GetComponent<RectTransform>().localPosition = Vector3.zero;

            card.gameObject.SetActive( false );
        }

        // Runs on every move, so cards attached to this one are detached and discarded whichever
        // zone it goes to.
        RemoveAttachedCards( card );
    }
    
    /// <summary>
    /// Walks the attached list from the end so that index i stays valid if DetachCard shrinks it.
    /// Each attached card is stripped like a discarded card and then sent through Discard with
    /// animation. The final Clear empties the list in any case.
    /// </summary>
    public void RemoveAttachedCards(Card card )
    {
        for ( int i = card.GetAttachedCards().Count-1; i >= 0; i-- )
        {
            Card attachedCard = card.GetAttachedCards()[i];
            card.DetachCard( attachedCard.gameObject );

            // DETTACH ALL Attched Cards
            DestroyCardComponents( attachedCard.gameObject );

            attachedCard.enabled = true;
            attachedCard.image.color = new Color( 50f/255, 50f/255, 50f/255, 255/255 );

            Discard( attachedCard.gameObject );
           
        }

        card.attachedCards.Clear();
    }

    /// <summary>
    /// Object.Destroy removes the score text and highlight objects at the end of the frame. The
    /// null checks let through a card that was already stripped or never had them.
    /// </summary>
    private void DestroyCardComponents(GameObject cardObject)
    {
        Card card = cardObject.GetComponent<Card>();

        if (card.scoreText != null)
        {
            Destroy( cardObject.GetComponent<Card>().scoreText.gameObject );
        }

        if (card.highlight != null)
        {
            Destroy( cardObject.GetComponent<Card>().highlight.gameObject );
        }

        if (cardObject.GetComponent<Draggable>() != null)
        {            
            cardObject.GetComponent<Draggable>().enabled = false;
        }
    }

    /// <summary>
    /// For each name, moves the first matching deck card into targetZone without animation, and
    /// skips names missing from the deck. The move takes the card out of the deck at once, so a
    /// repeated name moves another copy.
    /// </summary>
    public void PlaceFromDeck(ZoneType targetZone, params CardName[] cards)
    {
        foreach (CardName name in cards)
        {
            for (int i = 0; i < deck.Count; i++)
            {
                if (deck[i].GetComponent<Card>().nameEnum == name)
                {
                    GameObject cardObject = deck[i];
                    cardObject.SetActive( true );
                    UpdateCardLocation( cardObject, targetZone, false );
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Puts the named cards into the hand first, then draws enough random cards to reach
    /// initialHandSize. With initialHandSize 7 and two names, one of them not in the deck, one card
    /// is placed and 7 - 2 + 1 = 6 are drawn.
    /// </summary>
    public void DrawInitialHand(params CardName[] cardNames)
    {
        int numNamesNotFound = 0;
        for (int i = 0; i < cardNames.Length; i++)
        {
            if (SearchDeckForCardAndPutIntoHand( cardNames[i] ) == false)
            {
                numNamesNotFound++;
            }
        }

        StartCoroutine(DrawCards(initialHandSize - cardNames.Length + numNamesNotFound));
    }

    /// <summary>
    /// Covers or uncovers the face of every hand card without moving it.
    /// </summary>
    public void SetHandVisibility(bool isVisible)
    {
        foreach(GameObject card in hand)
        {
            card.GetComponent<Card>().cardHidingImage.gameObject.SetActive( !isVisible );
        }
    }
    #endregion
}
