/*
 * Holds static scores, round and card counters and animation timings shared across the game, with
 * SetGameSpeed choosing the timings from a GameSpeed setting.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameData : MonoBehaviour {
    public static int playerScore;

    public static int enemyScore;

    public static int gameplayRoundCount = 0;

    /// <summary>
    /// Cards put into play during the current turn, not counting events.
    /// </summary>
    public static int cardCounter;

    public static int currentSeed;

    public static float cardMovementSpeed = 0f;

    public static float cardDrawAnimationSpeed = 0f;

    public static float actionResolutionDelay = 1.5f;

    public static float AIactionResolutionDelay = 0f;

    public static float endOfRoundUIDisplayDelay = 0f;

    public static int randomSeed = 0;

    /// <summary>
    /// Sets four timings per speed and leaves actionResolutionDelay at 1.5. GameControl.EndTurn
    /// waits cardDrawAnimationSpeed times the draw count, so drawing 2 cards at Normal waits 0.8 ×
    /// 2 = 1.6 seconds, while at Instant it does not wait.
    /// </summary>
    public static void SetGameSpeed(GameSpeed speed)
    {
        switch (speed)
        {
            case GameSpeed.Instant:
                cardMovementSpeed = 0;
                cardDrawAnimationSpeed = 0;

                AIactionResolutionDelay = 0;
                endOfRoundUIDisplayDelay = 0;
                break;
            case GameSpeed.Fast:
                cardMovementSpeed = 5;
                cardDrawAnimationSpeed = 0.2f;

                AIactionResolutionDelay = 0.75f;
                endOfRoundUIDisplayDelay = 3f;
                break;
            case GameSpeed.Normal:
                cardMovementSpeed = 2.5f;
                cardDrawAnimationSpeed = 0.8f;

                AIactionResolutionDelay = 1.5f;
                endOfRoundUIDisplayDelay = 4f;
                break;
            case GameSpeed.Slow:
                cardMovementSpeed = 1.25f;
                cardDrawAnimationSpeed = 1f;

                AIactionResolutionDelay = 2.25f;
                endOfRoundUIDisplayDelay = 5f;
                break;
            default:
                Debug.LogError("Unhandled GameSpeed type in GameData::SetGameSpeed.");
                break;
        }
    }
}
