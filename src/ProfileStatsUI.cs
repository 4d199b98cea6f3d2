/*
 * Copies one player's record into on-screen text labels. Counts are shown as whole numbers, the
 * two averages with two decimals, and owned cards against a maximum computed from the playable
 * card pool.
 */
using TMPro;
using UnityEngine;

public class ProfileStatsUI : MonoBehaviour
{
    public TextMeshProUGUI totalGamesPlayed;
    public TextMeshProUGUI gamesWon;
    public TextMeshProUGUI gamesLost;
    public TextMeshProUGUI gamesTied;
    public TextMeshProUGUI gamesForfeit;

    public TextMeshProUGUI totalPointsAccumulated;
    public TextMeshProUGUI averageRoundsPerGame;
    public TextMeshProUGUI averageScorePerGame;

    public TextMeshProUGUI totalCurrencyEarned;
    public TextMeshProUGUI totalCardsOwned;

    public void UpdateStats(PlayerData playerData)
    {
        totalGamesPlayed.text = playerData.gamesPlayed.ToString();
        gamesWon.text = playerData.gamesWon.ToString();
        gamesLost.text = playerData.gamesLost.ToString();
        gamesTied.text = playerData.gamesTied.ToString();
        gamesForfeit.text = playerData.gamesForfeit.ToString();

        totalPointsAccumulated.text = playerData.accumulatedTotalScore.ToString();
        averageRoundsPerGame.text = playerData.averageRoundsPerGame.ToString("F2");
        averageScorePerGame.text = playerData.averageScorePerGame.ToString("F2");

        totalCurrencyEarned.text = playerData.totalEarnings.ToString();
        // The maximum is the number of cards available for play times the per-name deck limit;
        // with 40 playable cards, a limit of 3 and 12 owned, the label reads "12 / 120".
        totalCardsOwned.text = $"{playerData.cardsOwned} / {CardFactory.cardsAvailableForPlay.Count * DeckManager.namedCardLimitInDeck}";
    }

}
