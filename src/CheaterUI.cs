/*
 * Shows or hides a cheat text box with the backquote key. Pressing Enter while it is shown
 * lowercases the input and, when it matches the one known phrase, adds 10000 currency to the
 * current profile.
 */
using UnityEngine;
using TMPro;

public class CheaterUI : MonoBehaviour
{
    public GameObject cheatInputObject;
    public TMP_InputField cheatInputField;

    private bool isActive;
    
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.BackQuote)) // `
        {
            ToggleCheatInputUI();
        }
        if(Input.GetKeyDown(KeyCode.Return) && cheatInputObject.activeSelf) // Enter Key
        {
            EvaluateCheatCode();
        }
    }

    private void ToggleCheatInputUI() { cheatInputObject.SetActive(!cheatInputObject.activeSelf); }
    private void HideCheatInputUI() { cheatInputObject.SetActive(false); }

    private void EvaluateCheatCode() {
        // Lowercasing makes the match case-insensitive, but spaces are not trimmed, so extra
        // whitespace fails to match.
        string cheatCode = cheatInputField.text.ToLower();

        if (cheatCode == "packet protector") {
            ProfileManager.instance.GetCurrentPlayer().UpdateCurrency(10000);
        }
    }
}
