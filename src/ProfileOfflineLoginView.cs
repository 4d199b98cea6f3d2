using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads previously created profiles off of disk.
/// </summary>
public class ProfileOfflineLoginView : MonoBehaviour
{
    public GameObject                           profileButtonPrefab;        // Copied to create profiles on screen
    public GameObject                           buttonListWindow;           // Parent to add new profile buttons to
    private List<GameObject>                    profileButtons;             // Menu buttons for user to select
    public Button                               closeWindowButton;          // Closes the window

    public static System.Action                 onWindowClosed;             // Action signalled when ProfileLoaderWindow has been closed
    public static System.Action<string>         onProfileLoaded;            // Action signalled when ProfileLoaderWindow has loaded a profile.

    // Use this for initialization
    void Start()
    {
        closeWindowButton.onClick.AddListener(()=>{CloseProfileLoaderWindow();}); // Close this window if button is pressed.
    }

    public void OpenProfileLoaderWindow()
    {
        // The list is rebuilt each time the window opens, so profiles added since the last visit
        // appear.
        GetValidProfiles();
        gameObject.SetActive(true);
    }

    public void CloseProfileLoaderWindow()
    {
        ClearButtonList();
        
        if (onWindowClosed != null)
        {
            onWindowClosed();
        }

        gameObject.SetActive(false);
    }

    public void GetValidProfiles()
    {
        List<string> playerNames = XML.GetPlayerNames();
        ClearButtonList();
        if (profileButtons == null) { profileButtons = new List<GameObject>(); }

		foreach (string name in playerNames)
		{
			CreateProfileButton(name);
		}
    }

    private void CreateProfileButton(string profileName)
    {
        GameObject newButton = Instantiate(profileButtonPrefab);
        // Passing false keeps the local layout, so the button scales to the list and not to world
        // space.
        newButton.transform.SetParent(buttonListWindow.transform, false);   // use False so it's properly scaled

        newButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=>{LoadProfile(profileName); CloseProfileLoaderWindow();});
        newButton.GetComponentInChildren<TextMeshProUGUI>().text = profileName;

        profileButtons.Add(newButton);
    }

    public void LoadProfile(string profileName)
    {
        if (onProfileLoaded != null) 
        {
            onProfileLoaded(profileName);
        }
    }

    private void ClearButtonList()
    {
        // Opening the window can call this before any button exists, while the list is still null.
        if (profileButtons == null) { return; }

        foreach (GameObject newButton in profileButtons)
        {
            Destroy(newButton);
        }

        profileButtons.Clear();
    }

}
