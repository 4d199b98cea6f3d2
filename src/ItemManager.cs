/*
 * Serves as the shared base for the deck and shop managers. It builds clickable card objects
 * through CardFactory, forwards card clicks and error messages to static events, and sorts lists
 * of card objects by a chosen SortType. Because the events are static, every subscriber hears
 * clicks and errors from all manager instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour
{
    public static Action<GameObject> onCardClicked;
    public static Action<string> onErrorOccurred;

    public void HandleError(string errorMessage)
    {
        onErrorOccurred?.Invoke(errorMessage);
    }

    /// <summary>
    /// Logs to the Unity console and then raises onErrorOccurred, which does nothing when no one is
    /// listening.
    /// </summary>
    protected void DisplayErrorMessage(string errorMessage)
    {
        Debug.Log(errorMessage);
        HandleError(errorMessage);
    }

    public void HandleCardClicked(GameObject cardObject)
    {
        onCardClicked?.Invoke(cardObject);
    }

    /// <summary>
    /// Gives the card a Button whose tint target is a new Image. The tint is clear at rest, 75%
    /// white on hover and full white when pressed, and keyboard navigation is turned off.
    /// </summary>
    private void AddButtonHighlightComponents(GameObject cardObject)
    {
        // Add button Highlight elements
        Button btn = cardObject.AddComponent<Button>();
        Image highlightImage = cardObject.AddComponent<Image>();
        btn.targetGraphic = highlightImage;
        highlightImage.gameObject.SetActive(false);
        btn.transition = Selectable.Transition.ColorTint;
        var nav = btn.navigation;
        nav.mode = Navigation.Mode.None;
        btn.navigation = nav;

        var colors = btn.colors;
        colors.normalColor = Color.clear;
        colors.highlightedColor = new Color(1f, 1f, 1f, 0.75f);
        colors.pressedColor = Color.white;
        colors.disabledColor = Color.clear;
        btn.colors = colors;

        highlightImage.gameObject.SetActive(true);
    }

    public GameObject CreateCard(CardName cardName)
    {
        GameObject card = CardFactory.Instance.CreateCard(cardName);
        Card cardScript = card.GetComponent<Card>();
        // Each card's click is relayed through HandleCardClicked to the static onCardClicked
        // event.
        cardScript.onCardClicked += HandleCardClicked;
        AddButtonHighlightComponents(card);

        if (cardScript.scoreText != null)
        {
            // Score text is hidden on cards made for the deck and shop screens.
            cardScript.scoreText.gameObject.SetActive(false);
        }
        return card;
    }

    protected List<GameObject> GetSortedList(SortType sortType, bool isReversed, List<GameObject> list, Dictionary<CardName, int> quantityMap)
    {
        List<GameObject> sortedList = null;
        IOrderedEnumerable<GameObject> sortMethod = null;
        switch (sortType)
        {
            case SortType.CardName:
                // The card name here is the component's name, which Unity takes from its
                // GameObject.
                sortMethod = list.OrderBy(card => card.GetComponent<Card>().name);
                break;
            case SortType.CardType:
                // OrderBy is stable and ThenBy breaks ties by name, so cards with equal keys still
                // get a fixed order.
                sortMethod = list
                    .OrderBy(card => card.GetComponent<Card>().cardType)
                    .ThenBy(card => card.GetComponent<Card>().name);
                break;
            case SortType.CardValue:
                sortMethod = list
                    .OrderBy(card => card.GetComponent<Card>().GetScoreValue())
                    .ThenBy(card => card.GetComponent<Card>().name);
                break;
            case SortType.CardCost:
                sortMethod = list
                    .OrderBy(card => card.GetComponentInChildren<ShopItem>().cost)
                    .ThenBy(card => card.GetComponent<Card>().name);
                break;
            case SortType.Quantity:
                // Every card must have a key in quantityMap, or the lookup throws
                // KeyNotFoundException.
                sortMethod = list
                    .OrderBy(card => quantityMap[card.GetComponent<Card>().nameEnum])
                    .ThenBy(card => card.GetComponent<Card>().name);
                break;
            // Sort types not listed keep the input order, apart from reversal.
            default:
                sortedList = list;
                break;
        }

        if (sortMethod != null)
        {
            sortedList = sortMethod.ToList();
        }

        if (isReversed)
        {
            // Reversal happens after the ascending sort, so the name tie-break reverses too:
            // values 1, 3, 3 with names A, B, C sort to A, B, C and reverse to C, B, A.
            sortedList.Reverse();
        }

        return sortedList;
    }
}
