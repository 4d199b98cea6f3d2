/*
 * Shows the deck name, the card count and the card objects. It also turns its sort dropdown and
 * reverse toggle into onSortTypeChanged events that carry a sort type and a direction; DeckManager
 * subscribes to these and does the sorting.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DeckView : MonoBehaviour
{
    public TextMeshProUGUI deckCountDisplay;
    public TextMeshProUGUI deckNameDisplay;

    public TMP_Dropdown sortDropdown;
    public Toggle sortReverseToggle;
    public GameObject deckObjectContainer;

    /// <summary>
    /// Dropdown indexes map into this list, so its order must match the labels added in
    /// InitializeSortOptions; unlike the shop, it has no cost option.
    /// </summary>
    private List<SortType> sortTypes = new List<SortType>()
    {
        SortType.CardName,
        SortType.CardType,
        SortType.CardValue,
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
        // Both listeners ignore the value they are passed and read both controls, so changing
        // either one re-sends the current type and direction.
        sortDropdown.onValueChanged.AddListener((value) => { DropDownIndexChanged(sortDropdown.value, sortReverseToggle.isOn); });
        sortReverseToggle.onValueChanged.AddListener((value) => { DropDownIndexChanged(sortDropdown.value, sortReverseToggle.isOn); });
    }

    public void DropDownIndexChanged(int index, bool isReversed) {
        onSortTypeChanged?.Invoke(sortTypes[index], isReversed);
    }

    public void SetDeckName(string name)
    {
        deckNameDisplay.text = name;
    }

    public void SetDeckCount(int count)
    {
        deckCountDisplay.text = "# Cards In Deck: " + count.ToString();
    }

    public void UpdateDeckView(List<GameObject> deckObjects)
    {
        foreach (GameObject deckObject in deckObjects)
        {
            // Passing false keeps the object's local position, rotation and scale relative to the
            // container instead of keeping its world placement.
            deckObject.transform.SetParent(deckObjectContainer.transform, false);
        }
    }
}
