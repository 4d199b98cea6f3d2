/*
 * Builds a fixed tutorial scenario from the choice stored on the kept BeginTutorial object. Start
 * reads that choice, initializes both players, and then TutorialChoice maps it to a types value
 * for SetupTutorial. SetupTutorial deals each side's cards and sets the starting scores. The begin
 * button opens the first page for the same choice. Other tutorial objects call ActivateNextButton,
 * which shows a button on the third call.
 */
using UnityEngine;
using UnityEngine.UI;
using CTD;

public class TutorialSetup : MonoBehaviour
{
    private static string PlayingCards;
    private static string Defending;
    private static string Attacking;
    private static string Events;
    private static string Basics;

    public Text UpdatePlayerGoal;

    private UIManager uiManager;
    private GameControl gameControl;
    /// <summary>
    /// The scenarios SetupTutorial can build, chosen from the stored string by TutorialChoice.
    /// </summary>
    public enum types { Gaining, Defending, Attacking, Events, Basics}
    private types type;


    /// <summary>
    /// Counts calls to ActivateNextButton, starting from its inspector value.
    /// </summary>
    public int NextButton;
    public GameObject BasicPage1;
    public GameObject BasicButtonPage1;
    public GameObject AssetPage1;
    public GameObject AssetButtonPage1;
    public GameObject AttackPage1;
    public GameObject AttackButtonPage1;
    public GameObject DefensePage1;
    public GameObject DefenseButtonPage1;
    public GameObject EventPage1;
    public GameObject EventButtonPage1;

    public GameObject Control;
    public GameObject Library;
    public GameObject BeginButton;
    /// <summary>
    /// Filled in Start; both TutorialChoice and ButtonListener switch on this string.
    /// </summary>
    private string stringType = "";

    /// <summary>
    /// Each zone below must carry a DropZone and sit directly under its side's Player object, as
    /// SendCard requires.
    /// </summary>
    public GameObject PlayersHand;
    public GameObject PlayersAsset;
    public GameObject EnemyHand;
    public GameObject EnemyAsset;
    public GameObject EnemyAttack;
    public GameObject EnemyDefense;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named TutorialObject with BeginTutorial, kept alive from the earlier
        // scene by DontDestroyOnLoad.
        stringType = GameObject.Find("TutorialObject").GetComponent<BeginTutorial>().stringType;

        // Both components come from the Control object, so it must carry GameControl and
        // UIManager.
        gameControl = Control.GetComponent<GameControl>();
        uiManager = Control.GetComponent<UIManager>();
        // Both sides are set up as Setup does before a match, against its first opponent.
        AICharacterManager.currentPlayerData = ProfileReader.GetAIProfileData(ProfileReader.GetAIProfileNames()[0]);
        gameControl.playerOwner.Initialize(ProfileManager.instance.GetCurrentPlayer());
        gameControl.enemyOwner.Initialize(AICharacterManager.currentPlayerData);

        // The listener is attached before any cards are dealt; clicking the button opens the first
        // page for the chosen type.
        BeginButton.GetComponent<Button>().onClick.AddListener(ButtonListener);
        TutorialChoice();
    }

    public void TutorialChoice()
    {
        // On the first call, an unmatched string leaves type at its default of Gaining, the first
        // enum member, so that scenario is dealt.
        switch (stringType)
        {
            case "basic":
                type = types.Basics;
                break;
            case "gain":
                type = types.Gaining;
                break;
            case "defend":
                type = types.Defending;
                break;
            case "attack":
                type = types.Attacking;
                break;
            case "event":
                type = types.Events;
                break;
        }
        SetupTutorial(type);
    }

    void ButtonListener()
    {
        // An unmatched string opens nothing. Only the basic case also shows its first button and
        // that button's parent.
        switch (stringType)
        {
            case "basic":
                // The parent is activated as well, since a child stays hidden under an inactive
                // parent.
                BasicPage1.transform.parent.gameObject.SetActive(true);
                BasicPage1.SetActive(true);
                BasicButtonPage1.transform.parent.gameObject.SetActive(true);
                BasicButtonPage1.SetActive(true);
                break;
            case "gain":
                AssetPage1.transform.parent.gameObject.SetActive(true);
                AssetPage1.SetActive(true);
                break;
            case "defend":
                DefensePage1.transform.parent.gameObject.SetActive(true);
                DefensePage1.SetActive(true);
                break;
            case "attack":
                AttackPage1.transform.parent.gameObject.SetActive(true);
                AttackPage1.SetActive(true);
                break;
            case "event":
                EventPage1.transform.parent.gameObject.SetActive(true);
                EventPage1.SetActive(true);
                break;
        }

    }

    void SetupTutorial(types type)
    {
        // GameObject.Find only returns active objects, so the player's hand blocker must exist and
        // be active when this runs.
        GameObject.Find("Hand Blocker Player1").SetActive(false);
        gameControl.InitializeGame();
        // The decks are empty, so each side's two starting assets, which PlayerSetup places from
        // the deck in a match, are dealt here.
        SendCard("Desktop Computer", PlayersAsset.transform);
        SendCard("ISP Connection", PlayersAsset.transform);
        SendCard("Desktop Computer", EnemyAsset.transform);
        SendCard("ISP Connection", EnemyAsset.transform);
        // Each case sets the goal text, deals its cards and writes the same score pair to both
        // UIManager and GameData; for example, Defending starts at 28 to 25, two points short of
        // 30 for the player.
        switch (type)
        {
            case types.Basics:
                UpdatePlayerGoal.text = "Here you will learn the layout of the board.";
                SendCard("Desktop Computer", EnemyHand.transform);
                // The displayed score and the stored GameData score are given the same pair;
                // changing only one would make them disagree.
                uiManager.UpdateScore(28, 26);
                GameData.playerScore = 28;
                GameData.enemyScore = 26;
                break;
            case types.Gaining:
                UpdatePlayerGoal.text = "Win the game this round.\nThe first player to reach 30 points wins.\n\nIf both players reach 30 points the player with the higher score wins. If a tie occurs, play will continue another round until there is a winner.";
                SendCard("Desktop Computer", PlayersHand.transform);
                SendCard("Desktop Computer", PlayersHand.transform);
                SendCard("Anti-Malware Not Updated", EnemyHand.transform);
                SendCard("ISP Connection", PlayersHand.transform);
                SendCard("Laptop Computer", PlayersHand.transform);
                // Locks dragging only for the cards already in the player's hand at this point;
                // dealing therefore has to come first.
                DraggableHand(false);
                uiManager.UpdateScore(28, 28);
                GameData.playerScore = 28;
                GameData.enemyScore = 28;
                break;
            case types.Defending:
                UpdatePlayerGoal.text = "Win the game this round.\nUse your defense cards to negate your opponents attack cards.";
                SendCard("Spoofing/Hacking", EnemyAttack.transform);
                SendCard("Trojan Horse", EnemyAttack.transform);
                SendCard("\"I Love You\" Virus", EnemyAttack.transform);
                SendCard("Denial Of Service (DoS)", EnemyHand.transform);
                SendCard("Wireless Sniffing", EnemyAttack.transform);
                SendCard("Firewall", PlayersHand.transform);
                SendCard("Anti-Malware/Virus", PlayersHand.transform);
                SendCard("Encryption", PlayersHand.transform);
                SendCard("Wireless Router", PlayersAsset.transform);
                SendCard("Laptop Computer", PlayersAsset.transform);
                DraggableHand(false);
                uiManager.UpdateScore(28, 25);
                GameData.playerScore = 28;
                GameData.enemyScore = 25;
                break;
            case types.Attacking:
                UpdatePlayerGoal.text = "Win the game this round.\nUse your attack cards to reduce your opponents point gain to win the round.";
                SendCard("Denial Of Service (DoS)", PlayersHand.transform);
                SendCard("Password Cracked", PlayersHand.transform);
                SendCard("Phishing", PlayersHand.transform);
                SendCard("Trojan Horse", PlayersHand.transform);
                SendCard("Anti-Malware/Virus", EnemyHand.transform);
                SendCard("Wireless Router", EnemyAsset.transform);
                SendCard("Laptop Computer", EnemyAsset.transform);
                SendCard("Desktop Computer", EnemyAsset.transform);
                DraggableHand(false);
                uiManager.UpdateScore(29, 28);
                GameData.playerScore = 29;
                GameData.enemyScore = 28;
                break;
            case types.Events:
                UpdatePlayerGoal.text = "Win the game this round.\nUse event cards to perform special actions during either players turn to win the round.";
                SendCard("Firewall Rules Not Updated", PlayersHand.transform);
                SendCard("Budget Increased", PlayersHand.transform);
                SendCard("Security Training", PlayersHand.transform);
                SendCard("Firewall", EnemyHand.transform);
                SendCard("Budget Increased", EnemyHand.transform);
                SendCard("Phishing", EnemyAttack.transform);
                DraggableHand(false);
                // This is the only scenario that sets the opponent's behaviour type, to Defender.
                gameControl.enemyOwner.GetComponent<PlayerSimulator>().behaviorType = AIType.Defender;
                uiManager.UpdateScore(28, 29);
                GameData.playerScore = 28;
                GameData.enemyScore = 29;
                break;
        }
    // Only the opponent's hand is emptied, so the computer plays none of its dealt cards; the
    // player's stays for DraggableHand(true) to unlock.
    gameControl.enemyOwner.hand.Clear();
    }

    /// <summary>
    /// Deals a new card of that display name to the side whose zone location is, as decks are
    /// dealt: into the deck, then placed in the zone.
    /// </summary>
    void SendCard(string card, Transform location)
    {
        // The owner is read from the zone's parent, so every location passed in must be a direct
        // child of a Player.
        Player owner = location.parent.GetComponent<Player>();
        // The name must be one that EnumHelper maps to a card enum, such as "Firewall" or "\"I
        // Love You\" Virus".
        GameObject newCard = CardFactory.Instance.CreateCard(EnumHelper.GetCardEnumFromDisplayName(card));
        // Routes clicks on the dealt card to the UI manager.
        newCard.GetComponent<Card>().onCardClicked += uiManager.HandleCardClicked;
        // The card is placed from the deck only after it has been loaded into it, using the zone's
        // type and the card's enum.
        owner.LoadNewCardIntoDeck(newCard);
        owner.PlaceFromDeck(location.GetComponent<DropZone>().zoneType, newCard.GetComponent<Card>().nameEnum);
    }

    /// <summary>
    /// Sets Draggable.enabled to the given value on every card now in the player's hand; cards
    /// added later keep their own setting.
    /// </summary>
    public void DraggableHand(bool active)
    {
        if (!active)
        {
            foreach (GameObject card in gameControl.playerOwner.hand)
            {
                card.GetComponent<Draggable>().enabled = false;
            }
        }
        else
        {
            foreach (GameObject card in gameControl.playerOwner.hand)
            {
                card.GetComponent<Draggable>().enabled = true;
            }
        }
    }

    /// <summary>
    /// TutDefControl calls this once from each Start. With the counter starting at 0, the third
    /// call shows the button passed in; other calls only count.
    /// </summary>
    public void ActivateNextButton(GameObject button)
    {
        NextButton++;
        if (NextButton == 3)
        {
            button.SetActive(true);
        }
    }
}
