using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// A main menu window that other scripts show and hide through its GameObject, with a header that
/// says what it is for and a button that closes it.
/// </summary>
public class MainMenuWindow : MonoBehaviour
{
    public TextMeshProUGUI headerTitle;
    public Button closeButton;

    void Awake()
    {
        closeButton.onClick.AddListener(() => gameObject.SetActive(false));
    }

    public void SetHeaderTitle(string title)
    {
        headerTitle.text = title;
    }
}
