using System.Xml;
using UnityEngine;

/// <summary>
/// This class saves a simple data structure to use for storing information regarding
/// a player. Eventually, a list of player data objects will be read in from an XML
/// file and stored at runtime.
/// </summary>
public class PlayerData {
	public string name;                     // The name the player goes by.
	/// <summary>
	/// Only changed through UpdateCurrency or the constructor, so each change notifies observers.
	/// </summary>
	public int currentBalance           { get; private set; }	              // Amount of currency player currently has.
    public int totalEarnings            { get; set; }     // Total amount of currency the player has earned in the game.
    public Color color;                     // Color representing the player, could be icon background?
    public string avatarFilename;           // The file path of the player's avatar.
    public Sprite avatar;                   // The avatar object itself.
    public string XMLname;                  // Name of the XML profile associated.
    public XmlDocument xml;                 // XML data holder for the player's profile.
    public System.DateTime date;            // Time that this profile was last updated.
    public int cardsPurchased           { get; private set; }             // A count of the total amount of cards the player has purchased.
    public int cardsOwned               { get; private set; }             // Total amount of unique cards player has in their collection.
    public int gamesWon                 { get; private set; }
	public int gamesLost                { get; private set; }
	public int gamesTied                { get; private set; }
    public int gamesForfeit             { get; private set; }
    public int accumulatedTotalScore;
    public int accumulatedRoundsPlayed;
    public int gamesPlayed;
    /// <summary>
    /// Returns 0 when no games are played, to avoid dividing by zero. Example: 12 rounds over 4
    /// games gives 3.0.
    /// </summary>
    public float averageRoundsPerGame
    {
        get
        {
            if (gamesPlayed == 0)
            {
                return 0.0f; 
            }
            return ((float)accumulatedRoundsPlayed / gamesPlayed);
        }
    }
    public float averageScorePerGame
    {
        get
        {
            if (gamesPlayed == 0)
            {
                return 0.0f; 
            }
            return ((float)accumulatedTotalScore / gamesPlayed);
        }
    }
    /// <summary>
    /// Uses rounds, not games, as the divisor. Example: a score of 300 over 12 rounds gives 25.0.
    /// </summary>
    public float averageScoreOfAllRoundsPlayed
    {
        get
        {
            if (accumulatedRoundsPlayed == 0)
            {
                return 0.0f;
            }
            return ((float)accumulatedTotalScore / accumulatedRoundsPlayed);
        }
    }
    
    /// <summary>
    /// Raised once per changed attribute, so a handler can save or redraw just that field.
    /// </summary>
    public System.Action<PlayerData, PlayerAttribute> onPlayerDataChanged;

    public void UpdateRoundsPlayed(int delta)
    {
        accumulatedRoundsPlayed += delta;
        NotifyObserversOfStatChange(PlayerAttribute.RoundsPlayed);
    }

    public void UpdateGamesPlayed(int delta)
    {
        gamesPlayed += delta;
        NotifyObserversOfStatChange(PlayerAttribute.GamesPlayed);
    }

    public void UpdateAccumulatedScore(int delta)
    {
        accumulatedTotalScore += delta;
        NotifyObserversOfStatChange(PlayerAttribute.AccumulatedScore);
    }

    /// <summary>
    /// Each purchase counts toward both purchased and owned cards, so both attributes are raised.
    /// </summary>
    public void UpdateCardsPurchased(int delta)
    {
        cardsPurchased += delta;
        cardsOwned += delta;
        NotifyObserversOfStatChange(PlayerAttribute.CardsPurchased);
        NotifyObserversOfStatChange(PlayerAttribute.TotalCardsOwned); // Owned cards dependent on value of purchased cards
    }

    public void UpdateGamesWon(int delta)
    {
        gamesWon += delta;
        NotifyObserversOfStatChange(PlayerAttribute.Wins);
    }

    public void UpdateGamesLost(int delta)
    {
        gamesLost += delta;
        NotifyObserversOfStatChange(PlayerAttribute.Losses);
    }

    public void UpdateGamesTied(int delta)
    {
        gamesTied += delta;
        NotifyObserversOfStatChange(PlayerAttribute.Ties);
    }

    public void UpdateGamesForfeit(int delta)
    {
        gamesForfeit += delta;
        NotifyObserversOfStatChange(PlayerAttribute.Forfeits);
    }

    /// <summary>
    /// Only positive deltas count toward lifetime earnings. Spending lowers the balance but never
    /// totalEarnings. Example: +50 then -20 leaves totalEarnings 50 and balance 30.
    /// </summary>
    public void UpdateCurrency(int delta)
    {
        // totalEarnings is raised before currentBalance, so observers see TotalCurrencyEarned
        // first.
        if (delta > 0)
        {
            UpdateTotalBalance(delta);
        }
        currentBalance += delta;
        NotifyObserversOfStatChange(PlayerAttribute.Currency);
    }

    /// <summary>
    /// Public, so it can also change earnings without touching the balance.
    /// </summary>
    public void UpdateTotalBalance(int delta)
    {
        totalEarnings += delta;
        NotifyObserversOfStatChange(PlayerAttribute.TotalCurrencyEarned);
    }

    private void NotifyObserversOfStatChange(PlayerAttribute statType)
    {
        if (onPlayerDataChanged != null)
        {
            onPlayerDataChanged(this, statType);
        }
    }

    /// <summary>
    /// Default profile with empty strings, a clear colour and all counters at zero. No avatar
    /// sprite or xml is set.
    /// </summary>
    public PlayerData()
    {
        this.name = "";
        this.XMLname = "";
        this.date = new System.DateTime();
        this.currentBalance = 0;
        this.color = Color.clear;
        this.avatarFilename = "";
        this.gamesWon = 0;
        this.gamesLost = 0;
        this.gamesTied = 0;
        this.gamesForfeit = 0;
        this.accumulatedTotalScore = 0;
        this.accumulatedRoundsPlayed = 0;
        this.gamesPlayed = 0;
        this.cardsPurchased = 0;
        this.totalEarnings = 0;
        this.cardsOwned = 0;
    }

    public PlayerData (string name, string XMLname, int currency, Color color, string avatarFilename, System.DateTime date, int won = 0,
    int lost = 0, int tied = 0, int forfeit = 0, int accumulatedPoints = 0, int roundsPlayed = 0, int gamesPlayed = 0, int cardsPurchased = 0, int totalCurrency = 0, int cardsOwned = 0)
    {
        this.name = name;
        this.XMLname = XMLname;
        this.currentBalance = currency;
        this.color = color;
        this.avatarFilename = avatarFilename;
        this.date = date;
        this.gamesWon = won;
        this.gamesLost = lost;
        this.gamesTied = tied;
        this.gamesForfeit = forfeit;
        this.accumulatedTotalScore = accumulatedPoints;
        this.accumulatedRoundsPlayed = roundsPlayed;
        this.gamesPlayed = gamesPlayed;
        this.cardsPurchased = cardsPurchased;
        this.cardsOwned = cardsOwned;
        this.totalEarnings = totalCurrency;
    }
}
