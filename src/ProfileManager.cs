using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the profiles loaded this session and which one is signed in. An empty currentProfileName
/// means no one is signed in.
/// </summary>
public class ProfileManager : MonoBehaviour
{
    public static ProfileManager                instance;               // Singleton

    private Dictionary<string, PlayerData>      registeredPlayers;      // All player profiles that have been loaded
    private string                              currentProfileName = "";// The currently selected profile.
    
    public ProfileCreatorView                   createProfileWindow;    // Window for creating new profiles
    public ProfileView                          profileView;            // Menu window for viewing profile and signing out.
    public ProfileOfflineLoginView              loginOfflineView;       // Window for offline profile selection / loading
    public ProfileOnlineLoginView               loginOnlineView;        // Window for online profile selection / loading

    public static System.Action<string>         onProfileSignedIn;      // Observers to notify a profile has been signed in
    public static System.Action                 onProfileSignedOut;     // Observers to notify a profile has signed out
    public static System.Action                 onProfileSignInViewClosed; // Observers to notify the sign-in view has closed

	public PlayerData GetCurrentPlayer()
	{
		return GetPlayer(currentProfileName);
	}

    public void AddPlayer(string name, PlayerData data)
    {
        Debug.Log(name);
        Debug.Log(data);
        Debug.Log(registeredPlayers);
        // A duplicate name is ignored, so the first data registered under that name is kept.
        if (registeredPlayers.ContainsKey(name))
        {
            Debug.Log("Player is already on the list.");
            return;
        }
        registeredPlayers.Add(name, data);
    }

    /// <summary>
    /// The xml reference is dropped before removal, so the player object no longer holds the loaded
    /// document.
    /// </summary>
    public void RemovePlayer(string name)
    {
        if (registeredPlayers.ContainsKey(name))
        {
            // Remove loaded XML document
            registeredPlayers[name].xml = null;
            // Remove from list
            registeredPlayers.Remove(name);
        }
    }
    
    public PlayerData GetPlayer(string name)
    {
        if (!registeredPlayers.ContainsKey(name))
        {
            return null;
        }

        return registeredPlayers[name];
    }

    public void UpdatePlayer(string name, PlayerData data)
    {
        if (registeredPlayers.ContainsKey(name))
        {
            registeredPlayers[name] = data;
        }
        else
        {
            AddPlayer(name, data);
        }
    }

    /// <summary>
    /// Only the first instance registers for scene loads and persists. Any later copy is destroyed
    /// before it adds listeners.
    /// </summary>
    private void Awake()
    {
        // Delete any other copies of this object. We don't allow multiples.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
            SceneManager.sceneLoaded += HandleSceneChange;
        }
        else if (this != instance)
        {
            Destroy(gameObject);
            return;
        }

        // Initialize list of known players
        registeredPlayers = new Dictionary<string, PlayerData>();
        
        // On clicking the sign out button, delete our register of the user in RAM
        // and revert to an unsigned in state.
        profileView.signOutButton.onClick.AddListener(()=>{OnProfileSignOut();});

        // OnProfileSignIn is only called by other objects. At the end of ProfileCreatorView.ValidateSubmission,
        // an action is signaled to observers that notifies of the newly created profile data.
        ProfileCreatorView.onProfileCreated += OnProfileSignIn;
        ProfileOnlineLoginView.onProfileLoaded += OnProfileSignIn;
        ProfileOfflineLoginView.onProfileLoaded += (profileName)=>{OnProfileSignIn(XML.GetPlayerData(profileName));};
    }

    private void HandleSceneChange(Scene scene, LoadSceneMode sceneMode) 
    {
        // The manager is active only in the main menu and deck builder. Sign-out is hidden in the
        // deck builder.
        if (scene.name == EnumHelper.GetSceneNameFromEnum(SceneType.MainMenu)) {
            this.gameObject.SetActive(true);
            profileView.signOutButton.gameObject.SetActive(true);
            profileView.viewStatsButton.gameObject.SetActive(true);
        }
        else if (scene.name == EnumHelper.GetSceneNameFromEnum(SceneType.DeckBuilder)) 
        {
            this.gameObject.SetActive(true);
            profileView.signOutButton.gameObject.SetActive(false);
            profileView.viewStatsButton.gameObject.SetActive(true);
        }
        else {
            this.gameObject.SetActive(false);
        }
    }
	
	public bool IsPlayerSignedIn()
	{
		return (currentProfileName != "");
	}

    public string GetCurrentProfileName()
    {
        return currentProfileName;
    }
    
    /// <summary>
    /// The player is registered before currentProfileName is set, so GetCurrentPlayer returns this
    /// data when the handler is attached.
    /// </summary>
    public void OnProfileSignIn(PlayerData playerData)
    {
        UpdatePlayer(playerData.name, playerData);
		currentProfileName = playerData.name;

        // Listen for changes to the player's data
        GetCurrentPlayer().onPlayerDataChanged -= HandlePlayerDataChanged;
        GetCurrentPlayer().onPlayerDataChanged += HandlePlayerDataChanged;

        // Update the display.
        profileView.UpdateProfileDisplay(GetCurrentPlayer());

        // Observers were informed of the sign-in.
        if (onProfileSignedIn != null) 
        {
            onProfileSignedIn(playerData.name);
        }
    }

    /// <summary>
    /// Signs in with the locally stored profile and upgrades its decks if the profile is an old version.
    /// </summary>
    public void OnOfflineProfileSignIn()
    {
        PlayerData data = CTD.ProfileReader.LoadLocalProfile();
        if (data == null)
        {
            Debug.LogWarning("PlayerData was not loaded.");
            return;
        }
        // The player is signed in first, because the deck upgrades read the xml of the current
        // player.
        OnProfileSignIn(data);

        // Update player decks if date signals change
        UpdatePlayerDecks(data);

        // Update AI decks if the profile is an old version
        UpdateAIDecks(data);
    }

    private void UpdatePlayerDecks(PlayerData playerData) 
    {
        // Profiles saved before this cutoff get card renames and deck updates. Raising the date
        // attribute afterwards saves a newer date, so the upgrade runs only once.
        if (playerData.date < new System.DateTime(2019, 11, 08, 23, 59, 59)) // card renames and deck updates
        {
            List<string> deckNames = new List<string>();
            deckNames.AddRange(XML.GetDeckNames(ProfileManager.instance.GetCurrentPlayer().xml));

            foreach (string deckName in deckNames)
            {
                // since starter deck is supposed to size 30 and update, we will delete it and create a new version
                if (deckName == "StarterDeck")
                {
                    ProfileWriter.DeletePlayerDeck("StarterDeck");
                    ProfileWriter.UpdatePlayerDeck(CardFactory.baseDeck, deckName);
                }
                else 
                {
                    // for all other player decks, keep 
                    Dictionary<CardName, int> renamedDeck = XML.GetDeckFromXML(ProfileManager.instance.GetCurrentPlayer().xml, deckName);
                    // The keys are copied to a list, so entries can be removed and added while
                    // looping.
                    List<CardName> keys = new List<CardName>(renamedDeck.Keys);

                    foreach (CardName cardName in keys) // iterate all card names and check for changed names
                    {
                        if (cardName == CardName.Firewall) 
                        {
                            int amount = renamedDeck[cardName];
                            renamedDeck.Remove(cardName);
                            renamedDeck.Add(CardName.Host_BasedFirewall, amount);
                        }
                        else if (cardName == CardName.Spoofing__Hacking) 
                        {
                            int amount = renamedDeck[cardName];
                            renamedDeck.Remove(cardName);
                            // we have a max limit for DoS so this will eliminate an infinite loop
                            // applying update at this length would be 10 which is too many.
                            if (amount > 3)
                            {
                                amount = 3;
                            }

                            renamedDeck.Add(CardName.AdvancedPersistentDoS, amount);
                        }
                    }

                    ProfileWriter.UpdatePlayerDeck(renamedDeck, deckName);
                }

            }
            this.HandlePlayerDataChanged(playerData, PlayerAttribute.date);
        }
    }

    private void UpdateAIDecks(PlayerData playerData) 
    {
        // If the new data was not created / upgraded, we need to update the deck
        if (playerData.date < new System.DateTime(2019, 11, 08, 23, 59, 59)) // 11/08 date for deck upgrade/rename
        {
            // The new version will have the proper data, so we'll just stomp out the old here.
            foreach (string ai in XMLAI.GetAINames())
            {
                XMLUtility.Delete(ai);
            }
            XMLAI.GetAINames();
        }
    }

    private void HandlePlayerDataChanged(PlayerData data, PlayerAttribute changedAttribute)
    {
        // Update UI
        profileView.UpdateProfileDisplay(data);

        // Save the changed values to disk.
        ProfileWriter.UpdatePlayerProfile(data, changedAttribute);
    }

    /// <summary>
    /// The player is removed before the display updates, so the view gets null for the empty name.
    /// </summary>
    public void OnProfileSignOut()
    {
        RemovePlayer(currentProfileName);
        currentProfileName = "";
        profileView.UpdateProfileDisplay(GetCurrentPlayer());
        
        // Observers were informed of the sign-out.
        if (onProfileSignedOut != null) 
        {
            onProfileSignedOut();
        }
    }
}
