/*
 * Works as the shop counterpart of DeckView. It lists sort options that include cost, raises
 * onSortTypeChanged with the chosen type and direction whenever the dropdown or reverse toggle
 * changes, and shows the owned total.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopView : MonoBehaviour
{
    public TMP_Dropdown sortDropdown;
    public Toggle sortReverseToggle;
    public GameObject shopItemContainer;
    public TextMeshProUGUI totalCardsOwned;

    /// <summary>
    /// The dropdown index picks from this list, so entry order must match the labels added from it;
    /// it has one option more than the deck view.
    /// </summary>
    private List<SortType> sortTypes = new List<SortType>()
    {
        SortType.CardName,
        SortType.CardType,
        SortType.CardValue,
        SortType.CardCost,
        SortType.Quantity
    };
    private List<string> sortTypeStrings;

    public Action<SortType, bool> onSortTypeChanged;

    void Start()
    {
        InitializeSortOptions();
    }

    private void InitializeSortOptions()
    {
        sortTypeStrings = new List<string>();
        foreach (SortType type in sortTypes)
        {
            sortTypeStrings.Add(EnumHelper.GetSortTypeAsString(type));
        }
        
        sortDropdown.AddOptions(sortTypeStrings);
        // A change to either control sends the current values of both, so the sort always reflects
        // the full selection.
        sortDropdown.onValueChanged.AddListener((value) => { DropDownIndexChanged(sortDropdown.value, sortReverseToggle.isOn); });
        sortReverseToggle.onValueChanged.AddListener((value) => { DropDownIndexChanged(sortDropdown.value, sortReverseToggle.isOn); });
    }

    public void DropDownIndexChanged(int index, bool isReversed) {
        onSortTypeChanged?.Invoke(sortTypes[index], isReversed);
    }

    public void UpdateNumberOfCardsOwned(int current, int maximumPossible)
    {
        // Shows owned over ownable, for example "# Cards Owned: 7/40".
        totalCardsOwned.text = "# Cards Owned: " + current.ToString() + "/" + maximumPossible.ToString();
    }
}
