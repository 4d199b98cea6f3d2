/*
 * Wraps a text input with a "used/limit" character counter and an error icon. Start clears the
 * field, subscribes the counter to edits and draws it once. SetStatus shows a red error sprite
 * only for InputStatus.Error; any other status clears it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ValidatedInputField : MonoBehaviour
{
    public TMP_InputField inputField;
    public TextMeshProUGUI charactersUsedDisplay;
    public Image statusImage;

    private int charactersRemaining;

    public virtual void Start()
    {
        Initialize();
    }

    protected void Initialize()
    {
        Clear();
        inputField.onValueChanged.AddListener((value) => UpdateCharactersUsedDisplay(value));
        UpdateCharactersUsedDisplay(inputField.text);
    }

    protected void UpdateCharactersUsedDisplay(string input)
    {
        string usedCharactersString = input.Length.ToString();
        // Example: 12 characters with a limit of 30 show "12/30"; an unlimited field, whose
        // characterLimit is 0, shows "12/0".
        charactersUsedDisplay.text = usedCharactersString + "/" + inputField.characterLimit;
    }

    public void SetStatus(InputStatus status)
    {
        if (status == InputStatus.Error)
        {
            statusImage.sprite = EnumHelper.GetStatusSprite(status);
            statusImage.color = Color.red;
        }
        else
            ClearStatus();
    }

    public void Clear()
    {
        inputField.text = "";
        ClearStatus();
    }

    private void ClearStatus()
    {
        statusImage.sprite = null;
        statusImage.color = Color.clear;
    }
}
