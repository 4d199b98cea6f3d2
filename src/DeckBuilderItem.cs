using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base row showing a card name and count; SetQuantity here stores the value without touching the
/// text.
/// </summary>
public class DeckBuilderItem : MonoBehaviour
{
    /// <summary>
    /// Item display name.
    /// </summary>
	public TextMeshProUGUI itemNameText;

    /// <summary>
    /// Item quantity.
    /// </summary>
	public TextMeshProUGUI quantityText;

    /// <summary>
    /// Background behind the item name.
    /// </summary>
	public Image itemNameBackground;

    /// <summary>
    /// Background behind the item quantity.
    /// </summary>
	public Image itemCountBackground;

    public CardName cardName;

    public Color itemColor;

    public int quantity;

	/// <summary>
	/// The colour is only stored here; subclasses apply it to the backgrounds.
	/// </summary>
	public void Initialize(CardName cardName, int quantity, Color color)
	{
		this.itemColor = color;
		this.SetName(cardName);
		this.SetQuantity(quantity);
	}

	protected void SetName(CardName name)
	{
		this.cardName = name;
		this.itemNameText.text = EnumHelper.GetCardDisplayName(name);
	}

	public void SetQuantity(int quantity)
	{
		this.quantity = quantity;
	}
}
