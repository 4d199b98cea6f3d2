/*
 * Runs the pre-game screen where the player picks an AI opponent and one of their own decks. Start
 * loads the AI profiles into a name list and a name-keyed dictionary, wires the buttons, and
 * builds one button per deck. The shown profile is published through
 * AICharacterManager.currentPlayerData and mapped to an AIType, and the chosen deck name is kept
 * in activeDeckName. Start and Simulate then seed the random generator, set the game speed, give
 * both players of GameControl their profiles and decks, start the game and hide this screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

using CTD;

public class Setup : MonoBehaviour {
    public GameControl control;
    public GameObject deckButtonContainer;
    public List<GameObject> AITypes;
    private string activeDeckName;
    private GameObject activeObject;
    /// <summary>
    /// Copy of the deck button prefab's colors, taken in Start. It restores the previously selected
    /// button and is the base for the highlight.
    /// </summary>
    private ColorBlock normalColor;

    public GameObject deckButtonPrefab; 
    public Button prevTypeButton;
    public Button nextTypeButton;
    public Button startButton;
    public Button backButton;
    public Button simulateButton;

    /// <summary>
    /// Position in AI_Names of the profile currently shown.
    /// </summary>
    private int indexOfAIType = 0;

    private AIType typeOfAI;

    public Image imageOfAIType;
    public TextMeshProUGUI textForAIType;

    private List<string> AI_Names;


    private Dictionary<string, PlayerData> AI_Data;


    private void NextAIType() {
        SetAIType(indexOfAIType + 1);
    }

    private void PrevAIType() {
        SetAIType(indexOfAIType - 1);
    }

    /// <summary>
    /// Out-of-range indices wrap instead of clamping, so the arrows cycle. With 4 names, index 4
    /// becomes 0 and -1 becomes 3. Any value at or above Count goes to 0, and any negative value
    /// goes to the last entry.
    /// </summary>
    private void SetAIType(int index) {
        if (index >= AI_Names.Count) {
            indexOfAIType = 0;
        }
        else if (index < 0) {
            indexOfAIType = AI_Names.Count - 1;
        }
        else {
            indexOfAIType = index;
        }

        UpdateAITypeDisplay();
    }


    private void UpdateAITypeDisplay() {
        // InitializePlayers later passes this static profile to the enemy player.
        AICharacterManager.currentPlayerData = AI_Data[ AI_Names[indexOfAIType] ];
        textForAIType.text = AICharacterManager.currentPlayerData.name;
        imageOfAIType.sprite = LoadSprite(AICharacterManager.currentPlayerData.avatarFilename);
        imageOfAIType.color = AICharacterManager.currentPlayerData.color;

        // The behavior is chosen by the profile's display name, and any name other than these four
        // falls back to Random.
        switch (AICharacterManager.currentPlayerData.name) {
            case "ChaoticBot": typeOfAI = AIType.Random; break;
            case "AttackerBot": typeOfAI = AIType.Attacker; break;
            case "DefenderBot": typeOfAI = AIType.Defender; break;
            case "BuilderBot": typeOfAI = AIType.AssetBuilder; break;
            default: typeOfAI = AIType.Random; break;
        }
    }


    private string AvatarSpriteResourceDirectory = "Images/Avatars/";
    private Sprite LoadSprite(string spriteName) {

        // Resources.Load returns null when no sprite exists at that path. That null is still
        // returned after the warning, so the image is left without a sprite.
        Sprite newSprite = Resources.Load<Sprite>(AvatarSpriteResourceDirectory + spriteName);
        if (newSprite == null) {
            Debug.LogWarning("No avatar sprite filename found for: " + spriteName);
        }

        return newSprite;
    }


    private void LoadDecks() {
        // The player's XML is loaded first so that GetDeckNames can read it through the profile's
        // xml field.
        XML.LoadPlayerXML(ProfileManager.instance.GetCurrentPlayer().XMLname);
        var decks = XML.GetDeckNames(ProfileManager.instance.GetCurrentPlayer().xml);

        foreach (var deckName in decks) {
           
            GameObject newButton = Instantiate<GameObject>(deckButtonPrefab);
            newButton.name = newButton.GetComponentInChildren<TextMeshProUGUI>().text = deckName;
            newButton.transform.SetParent(deckButtonContainer.transform, false);
            newButton.GetComponentInChildren<TextMeshProUGUI>().alignment = TextAlignmentOptions.Center;

            // The lambda captures this iteration's button and name, so each button selects its own
            // deck.
            newButton.GetComponent<Button>().onClick.AddListener(() => SetSelectedDeck(newButton, deckName));

            // activeDeckName is null only until the first selection, so the first deck listed
            // becomes the default.
            if (activeDeckName == null) {
                SetSelectedDeck(newButton, deckName);
            }
        }
    }


    /// <summary>
    /// Puts normalColor back on the previous button. The new button gets a copy of normalColor
    /// whose normal color is the pressed color, so it stays highlighted after the click.
    /// </summary>
    private void SetSelectedDeck(GameObject obj, string deckName) {
        activeDeckName = deckName;

        if (activeObject) {
            activeObject.GetComponent<Button>().colors = normalColor;
        }

        activeObject = obj;
        ColorBlock col = normalColor;
        col.normalColor = col.pressedColor;
        obj.GetComponent<Button>().colors = col;

        // Clearing the event system's selection removes Unity's own selected tint, so only this
        // highlight shows.
        EventSystem.current.SetSelectedGameObject(null);
    }


    private void LoadAIProfiles() {
        AI_Names = ProfileReader.GetAIProfileNames();
        AI_Data = new Dictionary<string, PlayerData>();

        // Dictionary.Add throws if a profile name appears twice.
        foreach(var name in AI_Names) {
            AI_Data.Add( name, ProfileReader.GetAIProfileData(name) );
        }

        // Shows the first profile at once, so an AI is selected even if the arrows are never
        // pressed.
        SetAIType(0);
    }


    /// <summary>
    /// Sets up initial state of the screen: Loads in the AI types and decks. Initializes UI interactability.
    /// </summary>
    private void Start() {
        LoadAIProfiles();

        prevTypeButton.onClick.AddListener(() => PrevAIType());
        nextTypeButton.onClick.AddListener(() => NextAIType());

        // Must be read before LoadDecks, because LoadDecks selects the first deck and
        // SetSelectedDeck copies normalColor.
        normalColor = deckButtonPrefab.GetComponent<Button>().colors;
        LoadDecks();
        startButton.onClick.AddListener(() => RunGame());
        backButton.onClick.AddListener(() => SceneManager.LoadScene("MainMenu"));
        simulateButton.onClick.AddListener(() => RunSimulation());
    }

    /// <summary>
    /// Initializes the random state with either a provided seed, or a solely random value by default
    /// </summary>
    public void SetRandomSeed() {
        // A nonzero GameData.randomSeed replays a fixed sequence. Zero means no fixed seed, so a
        // fresh one is drawn and kept in GameData.currentSeed.
        if (GameData.randomSeed != 0) {
            UnityEngine.Random.InitState(GameData.randomSeed);
            Debug.Log("Static Seed: " + GameData.randomSeed);
            return;
        }

        // Range with int arguments excludes its maximum, so Int32.MaxValue itself is never drawn.
        GameData.currentSeed = UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue);
            UnityEngine.Random.InitState(GameData.currentSeed);
    }

    /// <summary>
    /// Used for the Start Buttons on the Setup Screen
    /// Runs a single game against the AI opponent
    /// </summary>
    public void RunGame() {
        // Seeding comes before players and decks are set up, so randomness used afterwards follows
        // the seed.
        SetRandomSeed();
        GameData.SetGameSpeed(GameSpeed.Normal);
        InitializePlayers();

        GameControl.Instance.InitializeGame();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Used for the Test Button on the Setup Screen.
    /// Runs a single game at instant speed with the player's side controlled by an AI.
    /// </summary>
    public void RunSimulation() {
        SetRandomSeed();
        GameData.SetGameSpeed(GameSpeed.Instant);

        // The simulator is added only when it is absent, so repeated simulations don't stack
        // components on the player.
        if (GameControl.Instance.playerOwner.gameObject.GetComponent(typeof(PlayerSimulator)) == null) {
            GameControl.Instance.playerOwner.gameObject.AddComponent<PlayerSimulator>();
        }
        
        InitializePlayers();

        GameControl.Instance.InitializeGame();

        gameObject.SetActive(false);
    }


    public void InitializePlayers() {
        // Initialize Player Data
        GameControl.Instance.playerOwner.Initialize( ProfileManager.instance.GetCurrentPlayer() );
        GameControl.Instance.enemyOwner.Initialize( AICharacterManager.currentPlayerData );

        // Initialize Decks
        InitializePlayer(GameControl.Instance.playerOwner, activeDeckName);
        // The opponent always gets the deck named StarterDeck, whichever profile is chosen.
        InitializePlayer(GameControl.Instance.enemyOwner, "StarterDeck");

        // The AIType mapped from the profile name goes to the enemy's PlayerSimulator, which must
        // already be on that object.
        GameControl.Instance.enemyOwner.GetComponent<PlayerSimulator>().behaviorType = typeOfAI;
    }


    private void InitializePlayer(Player player, string deckFileName) {
        // Each call adds one more subscription of the handler for a player who cannot draw.
        player.onPlayerCannotDraw += GameControl.Instance.HandlePlayerCannotDraw;

        GameControl.Instance.Load(deckFileName, player);
    }
}
