/*
 * Shows the signed-in player's name in their color, balance and avatar. The stats button opens a
 * panel filled from ProfileManager's current player.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProfileView : MonoBehaviour
{
    public GameObject currentProfileDisplay;
    public TextMeshProUGUI headerProfileName;
    public TextMeshProUGUI profileCurrency;
    public ProfileStatsUI profileStatsUI;

    public Button signOutButton;
    public Button viewStatsButton;

    public Image avatar;

    private void Start()
    {
        viewStatsButton.onClick.AddListener(() => { DisplayPlayerStats(); });
    }

    public void DisplayPlayerStats()
    {
        // Stats are read fresh from the current player on each click, not from the data last
        // passed to UpdateProfileDisplay.
        profileStatsUI.UpdateStats(ProfileManager.instance.GetCurrentPlayer());
        profileStatsUI.gameObject.SetActive(true);
    }

    public void UpdateProfileDisplay(PlayerData data)
    {
        // A null record or no signed-in player hides the panel and shows a placeholder; color,
        // balance and avatar keep their earlier values.
        if (data == null || ProfileManager.instance.IsPlayerSignedIn() == false)
        {
            currentProfileDisplay.SetActive(false);
            headerProfileName.text = "[No Player Profile Loaded]";
            return;
        }

        currentProfileDisplay.SetActive(true);
        headerProfileName.text = data.name;
        headerProfileName.color = data.color;
        profileCurrency.text = data.currentBalance.ToString();

        // With no avatar the image turns transparent instead of a blank white box.
        if (data.avatar == null) avatar.color = Color.clear;
        else avatar.color = Color.white;

        avatar.sprite = data.avatar;
    }

}
