/*
 * Keeps the signed-in profile name and that profile's player data in static fields that any code
 * can read. OnProfileLoaded sets both together. One instance survives scene loads, and later
 * duplicates destroy their GameObject.
 */
using UnityEngine;
using CTD;
public class AICharacterManager : MonoBehaviour
{
    private static AICharacterManager instance;
    private static string currentProfileName = "";
    public static PlayerData currentPlayerData;

    private void Awake()
    {
        DontDestroyOnLoad(this);

        if (instance != null)
        {
            if (this != instance)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            instance = this;
        }
    }

    public static bool IsPlayerSignedIn()
    {
        // Signed in means OnProfileLoaded last received a non-empty name; passing an empty name
        // counts as signed out.
        return (currentProfileName != "");
    }

    public static string GetCurrentProfileName()
    {
        return currentProfileName;
    }

    public static void OnProfileLoaded(string profileName)
    {
        currentProfileName = profileName;
        currentPlayerData = ProfileReader.GetAIProfileData(currentProfileName);
    }
}
