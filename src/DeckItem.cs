/*
 * Shows one card of the deck as a list row tinted with the card's color. SetQuantity hides the
 * base method so it also refreshes the count text; calls through a DeckBuilderItem reference skip
 * that refresh.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DeckItem : DeckBuilderItem
{
	public void Initialize(CardName cardName, int numInDeck)
	{
		Initialize(cardName, numInDeck, CardFactory.GetColorAssociationForCard(cardName));
		this.SetName(cardName);
		this.SetQuantity(numInDeck);
		SetItemColor(this.itemColor);
	}

	private void SetItemColor(Color color)
	{
		this.itemNameBackground.color = color;
		this.itemCountBackground.color = color;
	}

	public new void SetQuantity(int value)
	{
		base.SetQuantity(value);
		this.UpdateQuantityDisplay();
	}

	protected void UpdateQuantityDisplay()
	{
		this.quantityText.text = this.quantity.ToString();
	}
}
