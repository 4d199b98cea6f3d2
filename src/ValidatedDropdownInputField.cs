/*
 * Turns a validated input field into a question picker. SetDropdownOptions lists question texts
 * minus any already used and records each database id's position in that list. A selection made
 * from the dropdown or by text updates currentQuestion and currentQuestionID and then raises
 * onValueChanged.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;
using TMPro;

public class ValidatedDropdownInputField : ValidatedInputField
{
    public TMP_Dropdown dropdown;
    public string currentQuestion = "";
    public int currentQuestionID;

    private int currentListIndex;

    private Dictionary<string, int> databaseOptionMap;
    /// <summary>
    /// Maps a database id to its index in the current dropdown list; only options that are shown
    /// have an entry.
    /// </summary>
    private Dictionary<int, int> databaseToDropdownMap;

    public Action onValueChanged;

    public override void Start()
    {
        base.Start();
        dropdown.onValueChanged.AddListener((value) => UpdateValue(value));
    }

    public void SetDropdownOptions(Dictionary<string, int> options, HashSet<string> alreadyUsedQuestions = null)
    {
        databaseOptionMap = options;
        databaseToDropdownMap = new Dictionary<int, int>();
        dropdown.ClearOptions();

        List<string> validOptions = new List<string>();
        //Base case: No already used questions
        if (alreadyUsedQuestions == null)
        {
            validOptions = options.Keys.ToList();
        }
        else
        {
            foreach (string optionKey in options.Keys)
            {
                if (!alreadyUsedQuestions.Contains(optionKey))
                {
                    validOptions.Add(optionKey);
                }
            }
        }


        dropdown.AddOptions(validOptions);

        for (int i = 0; i < validOptions.Count; i++)
        {
            // Example: options {"Pet?":7, "City?":9} with "Pet?" already used list only "City?",
            // so 9 maps to index 0 and 7 gets no entry; duplicate ids make Add throw.
            databaseToDropdownMap.Add(options[validOptions[i]], i);
        }

        // Restores the earlier selection, so currentQuestion must be among the shown options or
        // the id lookup throws.
        if (currentQuestion != "")
        {
            int currentDatabaseIndex = databaseOptionMap[currentQuestion];
            int currentListIndex = databaseToDropdownMap[currentDatabaseIndex];
            // Setting value through the property raises the dropdown's change event when the index
            // differs, which runs UpdateValue(int) and onValueChanged.
            dropdown.value = currentListIndex;
        }
    }

    private void UpdateValue(string questionText)
    {
        Debug.Log("Given question: " + questionText);
        foreach (string key in databaseOptionMap.Keys)
        {
            Debug.Log("     Valid key: " + key + " == " + databaseOptionMap[key]);
        }

        int databaseIndex = databaseOptionMap[questionText];
        int listIndex = databaseToDropdownMap[databaseIndex];
        // The value is set without the dropdown's change event, so the explicit call below is the
        // only one to run UpdateValue(int) and onValueChanged fires once.
        dropdown.SetValueWithoutNotify(listIndex);
        UpdateValue(listIndex);
    }

    private void UpdateValue(int listIndex)
    {
        // With an empty list, nothing changes and onValueChanged is not raised.
        if (dropdown.options.Count == 0)
        {
            return;
        }
        currentQuestion = dropdown.options[listIndex].text;
        currentQuestionID = databaseOptionMap[currentQuestion];

        if (onValueChanged != null)
        {
            onValueChanged();
        }

    }

    public string GetCurrentSelection()
    {
        return currentQuestion;
    }

    public void SetValue(int listIndex)
    {
        dropdown.SetValueWithoutNotify(listIndex);
        UpdateValue(listIndex);
    }
}
