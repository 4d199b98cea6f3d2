/*
 * Defines card records and a Unity UI card component that tracks a card's score, lifetime,
 * disabled state and the cards attached to it. CardData and the Initialize arguments carry a
 * card's base stats, while TargetRestriction and DefensiveCounter only hold lists of names, types
 * and subtypes. Initialize must run before attachment or score methods, because it creates the
 * attachedCards list. AttachCard subscribes the host to each attached card's onValueChanged and
 * onDetached events so the host's score text refreshes, and DetachCard removes those
 * subscriptions. The shown score is the card's own value plus the own values of its directly
 * attached cards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using System;

/// <summary>
/// Value type holding a card's base stats; the constructor stores isDelayedEffect,
/// isTriggeredOnTargetCard and isOptionalEffect in delayedEffect, triggeredEffect and
/// optionalEffect, and all three default to false.
/// </summary>
public struct CardData
{
	public CardData (int baseScoreValue, int baseLifeTime, CardType cardType, CardSubtype cardSubtype, bool requiresChoice,
					 ZoneType playableZoneType, bool isDelayedEffect = false, bool isTriggeredOnTargetCard = false, bool isOptionalEffect = false)
	{
		this.baseScoreValue = baseScoreValue;
		this.baseLifeTime = baseLifeTime;
		this.cardType = cardType;
		subtype = cardSubtype;
		this.requiresChoice = requiresChoice;
		this.playableZoneType = playableZoneType;
		delayedEffect = isDelayedEffect;
		triggeredEffect = isTriggeredOnTargetCard;
		optionalEffect = isOptionalEffect;
	}
	public int baseScoreValue;
	public int baseLifeTime;
	public CardType cardType;
	public CardSubtype subtype;
	public ZoneType playableZoneType;
	public bool requiresChoice;
	public bool triggeredEffect;
	public bool delayedEffect;
	public bool optionalEffect;
}

public class TargetRestriction
{
	/// <summary>
	/// The three optional lists stay null unless the caller passes them.
	/// </summary>
	public TargetRestriction (bool targetsSelf, ZoneType targetZoneType, List<CardName> linkedCardNames = null, List<CardType> approvedCardTypes = null, List<CardSubtype> approvedSubtypes = null)
	{
		isSelfTargeting = targetsSelf;
		zone = targetZoneType;
		names = linkedCardNames;
		types = approvedCardTypes;
		subtypes = approvedSubtypes;
	}

	public bool isSelfTargeting;
	public ZoneType zone;
	public List<CardName> names;
	public List<CardType> types;
	public List<CardSubtype> subtypes;
}

public class DefensiveCounter
{
	public DefensiveCounter (List<CardName> linkedCardNames, List<CardSubtype> approvedCardSubtypes)
	{
		names = linkedCardNames;
		subtypes = approvedCardSubtypes;
	}
	public List<CardName> names;
	public List<CardSubtype> subtypes;
}

public class Card : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{

	/// <summary>
	/// The card's own score is baseScoreValue plus scoreModifierValue; only the modifier changes
	/// after Initialize.
	/// </summary>
	public int baseScoreValue;
	public int scoreModifierValue;
	/// <summary>
	/// A value of -1 marks a card with no expiry: Initialize maps a lifetime of 0 to -1, and
	/// ModifyRoundsRemaining never lets it drop below -1.
	/// </summary>
	public int roundsRemaining;
	/// <summary>
	/// Any value above zero counts as disabled, which makes GetScoreValue return 0.
	/// </summary>
	public int disabledTimer = 0;
	public bool requiresChoice = false;
	public bool disabled = false;

	//Value for special interactible cards like delayed and triggered
	public bool delayedEffect = false;
	public bool triggeredEffect = false;
	public bool optionalEffect = false;
	public bool activatedOptionalEffect = false;

	public CardName nameEnum;
	public CardType cardType;
	public CardSubtype cardSubtype;
	public ZoneType currentZone;
	public ZoneType playableZoneType;

	public Image image;
	public Image highlight;
	public Image cardHidingImage;
	public Card attachedTo = null;
	/// <summary>
	/// Null until Initialize runs; AttachCard and DetachCard keep this list and each attached
	/// card's attachedTo in step.
	/// </summary>
	public List<Card> attachedCards;
	public TextMeshProUGUI scoreText;
	public Player owner;

	public Action<GameObject> onCardClicked;
	public Action<Card> onRemovedFromPlay;
	public Action<Card> onDetached;
	public Action<Card, Card> onAttachmentsChanged;
	/// <summary>
	/// Invoked with the change in the modifier, not the new total.
	/// </summary>
	public Action<int> onValueChanged;

	public List<Card> GetAttachedCards ()
	{
		return attachedCards;
	}

	/// <summary>
	/// Returns the first attached card with that name, or null if there is none.
	/// </summary>
	public Card GetAttachedCardByName (CardName cardName)
	{
		foreach (Card card in GetAttachedCards ())
		{
			if (card.nameEnum == cardName)
			{
				return card;
			}
		}
		return null;
	}

	public int CountAttachedCardsOfType (CardType type)
	{
		//If ANY type, then it counts all cards
		if (type == CardType.Any)
			return GetAttachedCards ().Count;

		int count = 0;
		foreach (Card card in GetAttachedCards ())
		{
			if (type == CardType.Any || card.cardType == type)
				count++;
		}
		return count;
	}

	public int CountAttachedCardsOfType (CardType type, CardSubtype subtype)
	{
		// CardSubtype.NULL means any subtype, so the count falls back to matching on type alone.
		if (subtype == CardSubtype.NULL)
			return CountAttachedCardsOfType (type);
		int count = 0;
		foreach (Card card in GetAttachedCards ())
		{
			if (card.cardType == type && card.cardSubtype == subtype)
				count++;
		}
		return count;
	}

	public bool IsDisabled ()
	{
		return disabledTimer > 0;
	}

	public void ModifyRoundsRemaining (int value)
	{
		// Example: with 1 round left, passing -1 gives 0 and the owner discards the card; with -1,
		// passing -1 stays at -1 because of the clamp.
		roundsRemaining = Mathf.Max (-1, roundsRemaining + value);
		if (roundsRemaining == 0)
		{
			owner.Discard (gameObject, true);
		}
	}

	/// <summary>
	/// Passing true leaves disabledTimer at 1, so IsDisabled holds and the score reads 0; passing
	/// false resets it to 0. The method returns the new flag.
	/// </summary>
	public bool PermanentDisable (bool value)
	{
		disabled = value;
		disabledTimer = 1;
		if (value)
		{
			image.color = Color.gray;
			SetScoreDisplay ();
		}
		else
		{
			disabledTimer = 0;
			image.color = Color.white;
			SetScoreDisplay ();
		}
		return disabled;
	}

	/// <summary>
	/// Sets the timer rather than adding to it, and passes the same value down recursively to
	/// attached cards that are neither Attack nor Defense cards.
	/// </summary>
	public void ModifyDisabledTimer (int value)
	{
		Debug.Log ("modify disabled timer");
		disabledTimer = value;
		foreach (Card card in attachedCards)
		{
			if (card.cardType != CardType.Attack && card.cardType != CardType.Defense)
				card.ModifyDisabledTimer (value);
		}
		if (disabledTimer > 0)
		{
			image.color = Color.gray;
			SetScoreDisplay ();
		}
		else
		{
			image.color = Color.white;
			SetScoreDisplay ();
		}
	}

	/// <summary>
	/// Leaves attached cards out; GetValueOfAttachedCards supplies their part.
	/// </summary>
	public int GetScoreValue ()
	{
		if (IsDisabled ())
		{
			return 0;
		}
		return baseScoreValue + scoreModifierValue;
	}

	public void ModifyScoreValue (int value, bool isZeroValueVisible = false)
	{
		scoreModifierValue += value;
		SetScoreDisplay (isZeroValueVisible);
		if (onValueChanged != null)
        {
			onValueChanged (value);
        }
	}

	public void SetScoreValue (int value, bool isZeroValueVisible = false)
	{
		// The modifier is adjusted by the gap from the current value. Example: base 3 and modifier
		// 1 give 4, so setting 6 adds 2. While the card is disabled the current value is 0, so the
		// whole target value is added.
		int modValue = value - GetScoreValue ();
		ModifyScoreValue (modValue, isZeroValueVisible);
	}

	public void SetScoreDisplay (bool isZeroValueVisible = false)
	{
		if (scoreText == null)
		{
			return;
		}
		// Cyan is used when there is no GameControl instance. Otherwise, cards played to the Asset
		// or Defense zone take their owner's colour and all other cards take the opponent's
		// colour.
		Color playerColor = Color.cyan;
		if (GameControl.Instance != null)
		{
			if (owner == GameControl.Instance.playerOwner)
			{
				if (playableZoneType == ZoneType.Asset || playableZoneType == ZoneType.Defense)
					playerColor = GameControl.Instance.playerOwner.playerColor;
				else
					playerColor = GameControl.Instance.enemyOwner.playerColor;
			}
			else
			{
				if (playableZoneType == ZoneType.Asset || playableZoneType == ZoneType.Defense)
					playerColor = GameControl.Instance.enemyOwner.playerColor;
				else
					playerColor = GameControl.Instance.playerOwner.playerColor;
			}
		}
		scoreText.color = playerColor;
		// Hiding depends only on the card's own value, so a card whose own value is 0 stays hidden
		// even when its attachments add points.
		if (!isZeroValueVisible && GetScoreValue () == 0)
			scoreText.alpha = 0;
		else
			scoreText.alpha = 1;
		
		// Enemy cards that are not attached have their text turned 180 degrees.
		if (owner != null && owner == GameControl.Instance.enemyOwner 
			&& attachedTo == null)
		{
			scoreText.rectTransform.localRotation = Quaternion.Euler (0, 0, 180);
		}
		scoreText.text = GetValueWithModifiersHidden ();
	}

	private string GetValueWithModifiersHidden ()
	{
		return (GetScoreValue () + GetValueOfAttachedCards()).ToString ();
	}

	/// <summary>
	/// Example: own value 3 with attachments worth 2 gives "3+2", worth -1 gives "3-1", and worth 0
	/// gives "3".
	/// </summary>
	private string GetValueWithModifiersDisplayed ()
	{
		string appender = "";
		int attachedCardsValue = GetValueOfAttachedCards ();
		if (attachedCardsValue > 0)
		{
			appender = "+" + attachedCardsValue.ToString ();
		}
		else if (attachedCardsValue < 0)
		{
			appender = attachedCardsValue.ToString ();
		}
		return GetScoreValue ().ToString () + appender;
	}

	public int GetValueOfAttachedCards ()
	{
		int value = 0;
		// Only direct attachments are summed, each through GetScoreValue, so a disabled attachment
		// adds 0 and its own attachments are not counted.
		foreach (Card attcard in attachedCards)
		{
			value += attcard.GetScoreValue ();
		}
		return value;
	}

	public void Initialize (int baseScoreValue, int baseLifeTime,
							CardName cardNameEnum, CardType cardType, CardSubtype subtype, bool requiresChoice,
							ZoneType currentZone, ZoneType playableZoneType, bool delayed, bool triggered, bool optional)
	{
		roundsRemaining = baseLifeTime == 0 ? -1 : baseLifeTime;
		nameEnum = cardNameEnum;
		this.cardType = cardType;
		cardSubtype = subtype;
		this.baseScoreValue = baseScoreValue;
		this.requiresChoice = requiresChoice;
		this.currentZone = currentZone;
		this.playableZoneType = playableZoneType;
		delayedEffect = delayed;
		triggeredEffect = triggered;
		optionalEffect = optional;
		scoreModifierValue = 0;
		// A fresh list is created here, so calling Initialize again drops any existing
		// attachments.
		attachedCards = new List<Card> ();
		SetScoreDisplay ();
	}

	/// <summary>
	/// The card is added to the list before the display refresh, so the new score includes it.
	/// Every card except Encryption is moved onto the host, parented to it and then deactivated.
	/// </summary>
	public void AttachCard (GameObject cardToAttach)
	{
		Card card = cardToAttach.GetComponent<Card> ();
		card.attachedTo = this;
		attachedCards.Add (card);
		//if card has encryption effect, do not move position, because that mechanic handles it differently
		if (card.nameEnum != CardName.Encryption)
		{
			//Move the card to the same position and make it a child object
			//so it moves with parent.
			cardToAttach.transform.position = transform.position;
			cardToAttach.transform.SetParent (transform);
		}
		// Index 0 puts the card first among its siblings, so Unity UI draws it behind them.
		cardToAttach.transform.SetSiblingIndex (0);
		cardToAttach.name = cardToAttach.name + " (Attached)";

		//The attached card takes over this card's disabled state
		card.disabledTimer = disabledTimer;

		//Assign an action to the attached card's score changing to automatically update this score appropriately
		card.onValueChanged += OnAttachedValueChanged;
		// Each attachment adds one subscription per event, and DetachCard removes them.
		card.onDetached += OnAttachedDetached;
		if (onAttachmentsChanged != null)
        {
			onAttachmentsChanged (this, card);
        }
		SetScoreDisplay ();
		// Encryption cards stay active and visible.
		if (card.nameEnum != CardName.Encryption)
		{
			cardToAttach.gameObject.SetActive (false);
		}
	}
	public void DetachCard (GameObject cardToDetach)
	{
		Card card = cardToDetach.GetComponent<Card> ();
		// Passing true keeps the card's world position when it moves to the host's parent.
		cardToDetach.transform.SetParent (transform.parent, true);
		cardToDetach.name = EnumHelper.GetCardDisplayName (card.nameEnum);
		cardToDetach.gameObject.SetActive (true);
		card.attachedTo = null;
		attachedCards.Remove (card);
		if (card.onDetached != null)
        {
			// This runs before the unsubscription below, so the host's OnAttachedDetached still
			// refreshes its own score text after the card has left the list.
			card.onDetached (this);
        }
		card.onValueChanged -= OnAttachedValueChanged;
		card.onDetached -= OnAttachedDetached;
		if (onAttachmentsChanged != null)
        {
			onAttachmentsChanged (this, card);
        }
	}

	/// <summary>
	/// Ignores the delta and redraws the whole score from current values.
	/// </summary>
	void OnAttachedValueChanged (int value)
	{
		SetScoreDisplay ();
	}

	void OnAttachedDetached (Card c)
	{
		SetScoreDisplay ();
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		// Only left clicks are forwarded, and the listener receives the card's GameObject.
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			if (onCardClicked != null)
			{
				onCardClicked (gameObject);
			}
		}
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
	}
	public void OnPointerExit (PointerEventData eventData)
	{
	}

	public int Compare (CardType typeA, CardType typeB)
	{
		return 0;
	}
}
