using UnityEngine;
using TMPro;

/// <summary>
/// A main menu window that other scripts show and hide through its GameObject, with a header that
/// says what it is for.
/// </summary>
public class MainMenuWindow : MonoBehaviour
{
    public TextMeshProUGUI headerTitle;

    public void SetHeaderTitle(string title)
    {
        headerTitle.text = title;
    }
}
