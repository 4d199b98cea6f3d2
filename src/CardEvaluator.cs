using UnityEngine;
using System.IO;

using CTD;

/// <summary>
/// Debug tool: scores every playable card on start and writes the results to a text file.
/// </summary>
public class CardEvaluator : MonoBehaviour
{
    void Start()
    {
        EvaluateCards();
    }

    private void EvaluateCards() {
        string utilityLog = "";

        // Go through all cards
        // Qualify based on different conditions and the impact of each operator condition to place a utility 

        foreach(CardName name in CardFactory.cardsAvailableForPlay) {
            CardData newCard = CardFactory.GetCardData(name);
            int newUtilityValue = CalculateUtilityValueOfCard(newCard);

            // One line per card, fields split by " = ": name, type, subtype, lifetime, score,
            // utility.
            utilityLog += name + " = " + newCard.cardType + " = " + newCard.subtype + " = " + newCard.baseLifeTime + " = " + newCard.baseScoreValue + " = " + newUtilityValue + "\n";
        }

        System.IO.File.WriteAllText(Path.Combine(Application.persistentDataPath, "utilities_base.txt"), utilityLog);
    }

    /// <summary>
    /// Currently a debug tool to track utility value of each card
    /// </summary>
    private int CalculateUtilityValueOfCard(CardData card) {
        int utilityValue = 0;
        int lifetimeUtilValue = 0;
        int defaultLifeTime = 10;

        // A lifetime of 0 counts as 10 turns: score -3 with lifetime 0 gives 3 * 10 = 30.
        lifetimeUtilValue = (card.baseLifeTime == 0) ? defaultLifeTime : card.baseLifeTime;

        // Uses the absolute score, so harmful and helpful cards of equal size rank the same.
        utilityValue += Mathf.Abs(card.baseScoreValue) * lifetimeUtilValue;

        return utilityValue;
    }
}
