using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// The window shown between rounds and at the end of the game. It sits on the window object
/// itself, which is shown and hidden as a whole. Going on to the next round is
/// GameControl.AdvanceToNextRound.
/// </summary>
public class EndOfRoundUI : MonoBehaviour
{
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI playerPointsText;
    public TextMeshProUGUI enemyPointsText;
    public Button continueButton;
    public Button mainMenuButton;

    void Awake()
    {
        continueButton.onClick.AddListener(() =>
        {
            // Hidden first, since the next round may end the game and show this window again.
            gameObject.SetActive(false);
            GameControl.Instance.AdvanceToNextRound();
        });
        mainMenuButton.onClick.AddListener(() => SceneManager.LoadScene(EnumHelper.GetSceneNameFromEnum(SceneType.MainMenu)));
    }

    public void Initialize()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A human is playing: the next round starts when they press continue.
    /// </summary>
    public void DisplayEndOfRound(int round, int playerPoints, int enemyPoints)
    {
        Show("End of Round " + round, playerPoints, enemyPoints, continueButton);
    }

    /// <summary>
    /// Both sides are simulated: the summary shows for GameData.endOfRoundUIDisplayDelay seconds
    /// and the next round starts by itself.
    /// </summary>
    public IEnumerator DisplayAnimatedEndOfRound(int round, int playerPoints, int enemyPoints)
    {
        Show("End of Round " + round, playerPoints, enemyPoints, null);
        yield return new WaitForSeconds(GameData.endOfRoundUIDisplayDelay);
        gameObject.SetActive(false);
        GameControl.Instance.AdvanceToNextRound();
    }

    /// <summary>
    /// A null winner is a tie. Shows the final scores and leads back to the main menu.
    /// </summary>
    public void DisplayEndOfGame(Player winner)
    {
        Show(winner == null ? "The game is a tie!" : winner.playerName + " wins!", GameData.playerScore, GameData.enemyScore, mainMenuButton);
    }

    /// <summary>
    /// Of the two buttons only the given one is shown; null shows neither.
    /// </summary>
    private void Show(string title, int playerPoints, int enemyPoints, Button shownButton)
    {
        gameObject.SetActive(true);
        titleText.text = title;
        playerPointsText.text = GameControl.Instance.playerOwner.playerName + ": " + playerPoints;
        enemyPointsText.text = GameControl.Instance.enemyOwner.playerName + ": " + enemyPoints;
        continueButton.gameObject.SetActive(shownButton == continueButton);
        mainMenuButton.gameObject.SetActive(shownButton == mainMenuButton);
    }
}
