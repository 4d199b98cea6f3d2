/*
 * Shows one card in the shop with its name, its cost and an owned-over-maximum count, coloured
 * with the colour CardFactory gives the card. On a purchase it raises the owned count and writes
 * the new value to the player profile.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

public class ShopItem : DeckBuilderItem
{
    public TextMeshProUGUI itemCostText;
    public Image itemCostBackground;

    public int cost;
    public int quantityMax;

    public void Initialize(CardName cardName, int numOwned, int itemCost)
    {
        base.Initialize(cardName, numOwned, CardFactory.GetColorAssociationForCard(cardName));

        SetName(cardName);
        SetCost(itemCost);
        // Applies the base-class itemColor to the name, cost and count backgrounds.
        SetItemColor(itemColor);
        base.SetQuantity(numOwned);
        // Always set to DeckManager.namedCardLimitInDeck here. A later
        // SetMaxQuantity call can change it.
        quantityMax = DeckManager.namedCardLimitInDeck;

        UpdateQuantityDisplay();
    }

    private void SetItemColor(Color color)
    {
        itemNameBackground.color = color;
        itemCostBackground.color = color;
        itemCountBackground.color = color;
    }

    private void SetCost(int cost)
    {
        this.cost = cost;
        itemCostText.text = cost.ToString();
    }

    private void HideCost()
    {
        // Set transparent alpha, since setting object active disabled highlighting
        itemCostText.color = Color.clear;
        itemCostBackground.color = Color.clear;
    }

    public void HandlePurchase()
    {
        // The new total, not the increment, is written to the profile.
        quantity ++;
        ProfileWriter.UpdatePlayerShopData(cardName, quantity);
        UpdateQuantityDisplay();
    }

    /// <summary>
    /// This method hides the base method, so a call made through a DeckBuilderItem reference skips
    /// the display refresh.
    /// </summary>
    public new void SetQuantity(int value)
    {
        base.SetQuantity(value);
        UpdateQuantityDisplay();
    }

    public void SetMaxQuantity(int maxQuantity)
    {
        quantityMax = maxQuantity;
        UpdateQuantityDisplay();
    }

    protected void UpdateQuantityDisplay()
    {
        quantityText.text = quantity + " / " + quantityMax;
        // At or past the cap the cost is hidden, so a count of 4 / 4 shows no price.
        if(quantity >= quantityMax)
        {
            HideCost();
        }
    }
}
