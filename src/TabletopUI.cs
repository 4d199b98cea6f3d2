using UnityEngine;
using TMPro;

/// <summary>
/// The board's displays: scores, deck counts, cards played this turn, whose turn it is and the
/// centre console message.
/// </summary>
public class TabletopUI : MonoBehaviour
{
    public ScoreUI scoreUI;

    public TextMeshProUGUI playerDeckCountText;
    public TextMeshProUGUI enemyDeckCountText;
    public TextMeshProUGUI cardsPlayedText;
    public GameObject playerTurnIndicator;
    public GameObject enemyTurnIndicator;
    public TextMeshProUGUI centerConsoleText;

    public void Initialize()
    {
        UpdateNumberOfCardsPlayed(0);
        UpdateCenterConsoleMessage("");
    }

    /// <summary>
    /// Any player other than playerOwner is shown as the opponent.
    /// </summary>
    public void UpdateDeckCount(Player player)
    {
        if (player == GameControl.Instance.playerOwner)
        {
            playerDeckCountText.text = player.deck.Count.ToString();
        }
        else
        {
            enemyDeckCountText.text = player.deck.Count.ToString();
        }
    }

    public void UpdateNumberOfCardsPlayed(int number)
    {
        cardsPlayedText.text = "Cards played: " + number;
    }

    /// <summary>
    /// Shows the indicator on the side whose turn it is and hides the other.
    /// </summary>
    public void UpdateTurnIndicators(Player player)
    {
        bool isPlayerTurn = player == GameControl.Instance.playerOwner;
        playerTurnIndicator.SetActive(isPlayerTurn);
        enemyTurnIndicator.SetActive(!isPlayerTurn);
    }

    public void UpdateCenterConsoleMessage(string message)
    {
        centerConsoleText.text = message;
    }
}
