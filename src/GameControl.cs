using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Runs the game flow: setup, turns, discarding and end-of-turn drawing, round scoring, and win and
/// stalemate checks. Other scripts reach it through the static Instance.
/// </summary>
public class GameControl : MonoBehaviour
{
    public UIManager UI;

    public bool hasDiscarded = false;
    public bool hasGameStarted = false;
    public bool animatingMovement = false;

    public bool WaitingForChoice = false;

    public CardEffects cardEffects;

    public static GameControl Instance;

    public Player playerOwner;
    public Player enemyOwner;

    public Player currentPlayer;
    public List<Player> turnOrder;

    public Color GetPlayerColor(Player player)
    {
        Color color;
        if (player == enemyOwner)
        {
            color = AICharacterManager.currentPlayerData.color;
        }
        else
        {
            color = ProfileManager.instance.GetCurrentPlayer().color;
        }

        return color;
    }

    public string GetPlayerColorizedString(Player player, string additionalText = "")
    {
        Color color = GetPlayerColor(player);
        string colorHTMLString = ColorUtility.ToHtmlStringRGBA(color);

        return "<color=#" + colorHTMLString + ">" + player.playerName + additionalText + "</color>";
    }

    /// <summary>
    /// Uses Player.onPlayerCannotDraw action to coordinate how the game handles the situation where a player can't draw cards.
    /// </summary>
    /// <param name="player"></param>
    public void HandlePlayerCannotDraw(Player player)
    {
        Debug.Log("someone is out of cards!!!");
        enemyOwner.GetComponent<PlayerSimulator>().pauseAI = true;

        playerOwner.SetHandDraggable(false);
        Debug.Log("the player that ran out of cards is: " + player.name);
        Player victoriousPlayer = (player == playerOwner) ? enemyOwner : playerOwner;
        GameOver(victoriousPlayer);
        return;
    }

    public void Reset()
    {
        UI.endOfRoundUI.Initialize();
        UI.MessageLog.text = "";
        playerOwner.Reset();
        enemyOwner.Reset();
    }

    #region Game setup and turn execution
    private void InitializePlayer(Player player, string deckFileName)
    {
        // Add the handler for the onPlayerCannotDraw event
        player.onPlayerCannotDraw += HandlePlayerCannotDraw;

        Load(deckFileName, player);
    }

    /// <summary>
    /// Creates one card object per copy listed for each card name in the deck, for example
    /// {DesktopComputer: 2} creates two cards. If the deck is not found, the method returns before
    /// anything is added.
    /// </summary>
    public void Load(string deckName, Player player)
    {
        player.playerData.xml = XML.LoadPlayerXML(player.playerData.XMLname);
        Debug.Log(deckName);
        Dictionary<CardName, int> deck = XML.GetDeckFromXML(player.playerData.xml, deckName);

        if (deck == null)
        {
            Debug.LogError("Deck data not found for: " + deckName + " for " + GetPlayerColorizedString(player));
            return;
        }

        foreach (CardName cardName in deck.Keys)
        {
            for (int i = 0; i < deck[cardName]; i++)
            {
                GameObject card = CardFactory.Instance.CreateCard(cardName);
                card.GetComponent<Card>().onCardClicked += UIManager.Instance.HandleCardClicked;
                player.LoadNewCardIntoDeck(card);
            }
        }

        UIManager.Instance.LogGameAction(GetPlayerColorizedString(player) + " has selected their deck, which is named \"" + deckName + "\".");
        player.playerDeckName = deckName;
    }


    /// <summary>
    /// Place these in Start so that the Board script's Awake function can create the decks first
    /// </summary>
    void Start()
    {
        SimulationControl.startTime = System.DateTime.Now;

        // Instance is assigned in Start, not Awake, so other scripts must not use
        // GameControl.Instance during their own Awake.
        Instance = this;
        cardEffects = GetComponent<CardEffects>();
        turnOrder = new List<Player>();
        hasGameStarted = false;
    }

    public void InitializeGame()
    {
        GameData.playerScore = 0;
        GameData.enemyScore = 0;
        GameData.gameplayRoundCount = 0;
        GameData.cardCounter = 0;
        GameData.SetGameSpeed(CTD.Settings.instance.AISpeed);

        StartCoroutine(PlayerSetup());
    }

    /// <summary>
    /// Returns true only if otherPlayer comes later in turnOrder than the current player. With the
    /// order [player, enemy], this is true for the enemy during the player's turn.
    /// </summary>
    public bool HasPendingTurnThisRound(Player otherPlayer)
    {
        int currentPlayerIndex = turnOrder.IndexOf(currentPlayer);

        if (turnOrder.IndexOf(otherPlayer) > currentPlayerIndex)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The human always goes first. This appends to turnOrder, so calling it twice would add both
    /// players again.
    /// </summary>
    protected void DeterminePlayerOrder()
    {
        turnOrder.Add(playerOwner);
        turnOrder.Add(enemyOwner);
        currentPlayer = turnOrder[0];
        UI.UpdatePlayerTurnDisplay(currentPlayer);
    }

    public IEnumerator PlayerSetup()
    {
        UI.Initialize();
        UI.UpdateScore(GameData.playerScore, GameData.enemyScore);
        UI.endTurnButton.interactable = false;

        playerOwner.PlaceFromDeck(ZoneType.Asset, CardName.DesktopComputer, CardName.ISPConnection);
        enemyOwner.PlaceFromDeck(ZoneType.Asset, CardName.DesktopComputer, CardName.ISPConnection);

        playerOwner.ShuffleDeck();
        enemyOwner.ShuffleDeck();

        playerOwner.DrawInitialHand();
        enemyOwner.DrawInitialHand();

        // Wait until both hands are full; this is most robust solution for game start issue where first enemy draw would comparatively take much longer than player opening hand draw, thus affecting subsequent game logic
        yield return new WaitUntil(() =>
        {
            return (playerOwner.hand.Count >= playerOwner.initialHandSize || playerOwner.deck.Count <= 0) &&
                (enemyOwner.hand.Count >= enemyOwner.initialHandSize || enemyOwner.deck.Count <= 0);
        });

        DeterminePlayerOrder();
        hasGameStarted = true;
        GlowEffect.Instance.UpdatePlayableCardHighlights();
        UpdateRoundInfo();
        BeginTurn();
    }

    public void BeginTurn()
    {
        string turnStartChatMessage = "It is now " + GetPlayerColorizedString(currentPlayer, "'s") + " turn.";
        if (currentPlayer == playerOwner)
        {
            UI.endTurnButton.interactable = true;
        }
        else
        {
            UI.endTurnButton.interactable = false;
        }

        // A lost turn ends through OnTurnEnded before this method returns, so BeginTurn can
        // recurse into the next player's turn. The message for the skipped turn is logged after
        // the messages from that next turn.
        if (currentPlayer.loseNextTurn)
        {
            currentPlayer.loseNextTurn = false;
            turnStartChatMessage += " However, they were affected by a power outage and will lose this turn. [[po1]]";
            OnTurnEnded();
        }

        else if (currentPlayer.hasPendingPowerOutage)
        {
            // A pending outage adds one turn to each asset's disabled timer and then skips this
            // turn, just like loseNextTurn.
            foreach (GameObject card in currentPlayer.assets)
            {
                card.GetComponent<Card>().ModifyDisabledTimer(1);
            }
            currentPlayer.hasPendingPowerOutage = false;
            turnStartChatMessage += " However, they were affected by a power outage and will lose this turn. [[po2]]";
            OnTurnEnded();
        }

        else if (currentPlayer.isSimulated)
        {
            currentPlayer.GetComponent<PlayerSimulator>().BeginEnemyTurn();
        }

        // Both flags were already cleared above, so this test always passes, including right after
        // a skipped turn.
        if (!currentPlayer.hasPendingPowerOutage && !currentPlayer.loseNextTurn)
        {
            CardTriggers.instance.ActivateDelayed(DelayLocation.beginningOfTurn);
        }

        UIManager.Instance.LogGameAction(turnStartChatMessage);
    }

    public void OnEndTurnInitiated()
    {
        UI.LogGameAction(GetPlayerColorizedString(currentPlayer) + " has decided to end their turn.");
        UI.endTurnButton.interactable = false;

        playerOwner.SetHandDraggable(false);
        enemyOwner.SetHandDraggable(false);
    }

    public void OnTurnEnded()
    {
        // If it's the second player's turn ending, end the current round
        if (turnOrder[turnOrder.Count - 1] == currentPlayer)
        {
            EndOfRound();
        }
        else
        {
            ChangeTurn();
            BeginTurn();
        }
    }

    /// <summary>
    /// The rules of gameplay specify the points are tallied at the end of the round, but after play direction is changed (if applicable),
    /// the turn order is rotated, and a new round is begun. This is the final step in that process before a new round starts.
    /// </summary>
    public void UpdateRoundInfo()
    {
        GameData.gameplayRoundCount++;
        UI.LogGameAction("***** ***** ***** ***** *****");
        UI.LogGameAction("STARTING ROUND " + GameData.gameplayRoundCount);
    }

    /// <summary>
    /// Steps run in this order: resolve pending choices, discard down to the hand limit, draw, fire
    /// after-drawing effects, and then end the turn. Drawing comes after discarding so the new
    /// cards are not counted toward the limit.
    /// </summary>
    public IEnumerator EndTurn()
    {
        OnEndTurnInitiated();

        // Busy wait for any choices to be resolved, to stop discarding from prematurely happening
        while (WaitingForChoice)
        {
            yield return null;
        }
        // Discard phase if over hand limit
        int currentPlayerHandSize = currentPlayer.hand.Count;
        // Discards down to the limit, for example a hand of 9 with a limit of 7 gives 2 discards.
        // A hand under the limit gives 0 rather than a negative number.
        int cardsToDiscard = Mathf.Max(0, currentPlayerHandSize - currentPlayer.endTurnHandSizeLimit);

        if (cardsToDiscard > 0)
        {
            string cardCountWording = cardsToDiscard == 1 ? "card" : "cards";
            UIManager.Instance.LogGameAction(GetPlayerColorizedString(currentPlayer) +
            " must discard " + cardsToDiscard + " " + cardCountWording + " from their hand.");

            for (int i = cardsToDiscard; i > 0; i--)
            {
                hasDiscarded = false;

                GameObject cardToDiscard = null;

                string toDiscardCardCountWording = i == 1 ? "card" : "cards";
                string toDiscardMessage = "Discard " + i + " " + toDiscardCardCountWording + " from your hand.";

                UI.tabletopUI.UpdateCenterConsoleMessage(toDiscardMessage);

                if (currentPlayer.isSimulated)
                {
                    cardToDiscard = currentPlayer.GetComponent<PlayerSimulator>().SelectCardToDiscard();
                    if (cardToDiscard == null)
                    {
                        Debug.LogError("NO CARD CHOSEN FOR DISCARD!");
                    }
                    else
                    {
                        currentPlayer.Discard(cardToDiscard, true);
                        hasDiscarded = true;
                    }
                }
                else
                {
                    StartCoroutine(cardEffects.WaitForDiscardChoice());
                }

                // Each discard waits for hasDiscarded. If the AI returns no card, this never
                // becomes true and the turn hangs.
                yield return new WaitUntil(() => { return hasDiscarded; });

                // Will need to redesign this section if player discard simulation is required; otherwise it's unnecessary in current implementation
                if (currentPlayer.isSimulated)
                {
                    yield return new WaitUntil(() => { return cardToDiscard.GetComponent<Card>().currentZone == ZoneType.Discard; });
                }
            }
        }

        // Cards are drawn at end of turn rather than beginning of turn, giving more room for discarding
        int cardDrawAmount = currentPlayer.endTurnDrawCount;
        Debug.Log("cardDrawAmount: " + cardDrawAmount + " currentplayer.deck.count: " + currentPlayer.deck.Count + " currentplayer.endturndrawcount: " + currentPlayer.endTurnDrawCount);

        while (animatingMovement)
        {
            yield return null;
        }

        StartCoroutine(currentPlayer.DrawCards(cardDrawAmount));

        // A first wait scaled to the number of cards, for example 3 cards at the Normal setting of
        // 0.8 seconds each is 2.4 seconds. The flag loop below then covers any remaining time.
        yield return new WaitForSeconds(GameData.cardDrawAnimationSpeed * cardDrawAmount);

        while (currentPlayer.drawingCard || animatingMovement)
        {
            // Wait for drawing and players and card movement animations to finish
            yield return null;
        }

        // A player who could not draw has lost, and the game stops here.
        if (!hasGameStarted)
        {
            yield break;
        }

        CardTriggers.instance.ActivateDelayed(DelayLocation.afterDrawing);

        // Busy wait for any draw choices to be resolved, to stop continuing turn from prematurely happening
        while (WaitingForChoice)
        {
            yield return null;
        }

        OnTurnEnded();
    }

    /// <summary>
    /// Only shows the round summary. Scores are added in AdvanceToNextRound, so the totals shown
    /// here are the round's values before tallying.
    /// </summary>
    public void EndOfRound()
    {
        int playerScoreBefore = GetPlayerPointsForCurrentRound(playerOwner);
        int enemyScoreBefore = GetPlayerPointsForCurrentRound(enemyOwner);

        if (playerOwner.isSimulated && enemyOwner.isSimulated)
        {
            StartCoroutine(UI.endOfRoundUI.DisplayAnimatedEndOfRound(GameData.gameplayRoundCount, playerScoreBefore, enemyScoreBefore));
        }
        else
        {
            UI.endOfRoundUI.DisplayEndOfRound(GameData.gameplayRoundCount, playerScoreBefore, enemyScoreBefore);
        }

        // Mobile device management's optional effect can be used again next round
        foreach (GameObject defenseCard in playerOwner.defenses)
        {
            if (defenseCard.GetComponent<Card>().nameEnum == CardName.MobileDeviceManagement)
            {
                defenseCard.GetComponent<Card>().activatedOptionalEffect = false;
            }
        }
    }

    /// <summary>
    /// The checks are in the same order as in HasGameEnded. Null means a tie, including every
    /// stalemate case. The deck checks apply only when HasGameEnded returned true.
    /// </summary>
    private Player GetVictoriousPlayer()
    {
        // This check and the rules below it are pretty hacky. Need to track down the origin of this before sim runs become long 
        if (GameData.playerScore >= Rules.pointsToWin && GameData.playerScore > GameData.enemyScore)
        {
            return playerOwner;
        }

        if (GameData.enemyScore >= Rules.pointsToWin && GameData.playerScore < GameData.enemyScore)
        {
            return enemyOwner;
        }

        if (GameData.playerScore < -Rules.pointsToDeclareStalemate && GameData.enemyScore > GameData.playerScore)
        {
            return null;
        }

        if (GameData.enemyScore < -Rules.pointsToDeclareStalemate && GameData.playerScore > GameData.enemyScore)
        {
            return null;
        }

        // Hacky stuff to resolve infinite stalemates (where 'negative infinity' sweeps lead to 'positive infinity' miracle finishes)
        if (GameData.playerScore > Rules.pointsToDeclareStalemate && GameData.enemyScore == GameData.playerScore)
        {
            return null;
        }

        // This hard cap on rounds guarantees a long simulation always ends.
        if (GameData.gameplayRoundCount > 500)
        {
            return null;
        }

        // Here: Game object called this method to check if game has ended after a round ended, but then we still needed to check if a player ran out of cards (hence they will win but need to test for their win like below)
        if (playerOwner.deck.Count <= 0)
        {
            return enemyOwner;
        }

        if (enemyOwner.deck.Count <= 0)
        {
            return playerOwner;
        }

        return null;
    }

    /// <summary>
    /// The conditions here mirror the first six checks in GetVictoriousPlayer and must be kept in
    /// sync with them. Empty decks are handled by HandlePlayerCannotDraw instead.
    /// </summary>
    private bool HasGameEnded()
    {
        bool victoryConditionMet = false;

        if (GameData.playerScore >= Rules.pointsToWin && GameData.playerScore > GameData.enemyScore)
        {
            victoryConditionMet = true;
        }
        else if (GameData.enemyScore >= Rules.pointsToWin && GameData.playerScore < GameData.enemyScore)
        {
            victoryConditionMet = true;
        }
        else if (GameData.playerScore < -Rules.pointsToDeclareStalemate && GameData.enemyScore > GameData.playerScore)
        {
            Debug.Log("INFINITELY NEGATIVE RESULT on seed: " + GameData.currentSeed);
            victoryConditionMet = true;
        }
        else if (GameData.enemyScore < -Rules.pointsToDeclareStalemate && GameData.playerScore > GameData.enemyScore)
        {
            Debug.Log("INFINITELY NEGATIVE RESULT on seed: " + GameData.currentSeed);
            victoryConditionMet = true;
        }
        // Hacky stuff to resolve infinite stalemates (where 'negative infinity' sweeps lead to 'positive infinity' miracle finishes)
        else if (GameData.playerScore > Rules.pointsToDeclareStalemate && GameData.enemyScore == GameData.playerScore)
        {
            Debug.Log("INFINITELY POSITIVE RESULT on seed: " + GameData.currentSeed);
            victoryConditionMet = true;
        }
        else if (GameData.gameplayRoundCount > 500)
        {
            Debug.Log("INFINITELY STALEMATED RESULT on seed: " + GameData.currentSeed);
            victoryConditionMet = true;
        }

        return victoryConditionMet;
    }

    // The game's over! Record the result for both players and show the end of game screen.
    void GameOver(Player winner)
    {
        hasGameStarted = false;
        if (winner == null)
        {
            ProfileManager.instance.GetCurrentPlayer().UpdateGamesTied(1);
            AICharacterManager.currentPlayerData.UpdateGamesTied(1);
        }
        else if (winner == playerOwner)
        {
            ProfileManager.instance.GetCurrentPlayer().UpdateGamesWon(1);
            AICharacterManager.currentPlayerData.UpdateGamesLost(1);
        }
        else
        {
            ProfileManager.instance.GetCurrentPlayer().UpdateGamesLost(1);
            AICharacterManager.currentPlayerData.UpdateGamesWon(1);
        }

        ProfileManager.instance.GetCurrentPlayer().UpdateRoundsPlayed(GameData.gameplayRoundCount);
        ProfileManager.instance.GetCurrentPlayer().UpdateGamesPlayed(1);

        AICharacterManager.currentPlayerData.UpdateRoundsPlayed(GameData.gameplayRoundCount);
        AICharacterManager.currentPlayerData.UpdateGamesPlayed(1);

        // Remove the handler for the onPlayerCannotDraw event
        enemyOwner.onPlayerCannotDraw -= HandlePlayerCannotDraw;
        playerOwner.onPlayerCannotDraw -= HandlePlayerCannotDraw;

        UI.endOfRoundUI.DisplayEndOfGame(winner);
    }

    /// <summary>
    /// Scores are tallied before the end-of-game check, so the final round's points count toward
    /// winning.
    /// </summary>
    public void AdvanceToNextRound()
    {
        string endOfRoundString = "***** End of Round " + GameData.gameplayRoundCount + " *****\n";
        endOfRoundString += "***** ***** ***** ***** *****";
        UIManager.Instance.LogGameAction(endOfRoundString);

        TallyPoints();

        if (HasGameEnded())
        {
            Player victoriousPlayer = GetVictoriousPlayer();
            GameOver(victoriousPlayer);
        }
        else
        {
            AdManager.instance.RotateAds();
            ConfirmStartOfNextRound();
        }
    }

    /// <summary>
    /// The two timer updates run before the turn changes. ChangeTurn then gives the first move of
    /// the new round to the other player, so play alternates who goes first each round.
    /// </summary>
    public void ConfirmStartOfNextRound()
    {
        playerOwner.UpdateCardTimers();
        enemyOwner.UpdateCardTimers();

        UpdateRoundInfo();

        ChangeTurn();
        BeginTurn();
    }
    #endregion

    #region Miscellaneous methods
    public void ChangeTurn()
    {
        // Swaps between exactly two players; turnOrder is not used here.
        currentPlayer = currentPlayer == playerOwner ? enemyOwner : playerOwner;
        GameData.cardCounter = 0;
        UI.UpdateCardsPlayed(GameData.cardCounter);
        UI.UpdatePlayerTurnDisplay(currentPlayer);
        // Enable card dragging after the other player discards
        playerOwner.SetHandDraggable(true);
        GlowEffect.Instance.UpdatePlayableCardHighlights();
    }

    /// <summary>
    /// Tallies each player's total victory points for a round by calculating the values of all cards in certain zones and all cards in other player's attack zones.
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private int GetPlayerPointsForCurrentRound(Player player)
    {
        int pointsForRound = 0;

        Player otherPlayer = (player == playerOwner) ? enemyOwner : playerOwner;

        // Player's victory points for the round is the collective value of:
        // - All cards in their Asset and Defense zones
        // - All cards in the opponent's Attack zone
        pointsForRound += player.GetValueOfCardsInZone(ZoneType.Asset);
        pointsForRound += player.GetValueOfCardsInZone(ZoneType.Defense);
        pointsForRound += otherPlayer.GetValueOfCardsInZone(ZoneType.Attack);

        return pointsForRound;
    }

    /// <summary>
    /// Each round's points are added to the running totals, so assets, defenses and the opponent's
    /// attack cards score again every round they stay in play.
    /// </summary>
    private void TallyPoints()
    {
        int playerScoreBeforeEndOfRound = GameData.playerScore;
        int enemyScoreBeforeEndOfRound = GameData.enemyScore;

        int playerRoundPoints = GetPlayerPointsForCurrentRound(playerOwner);
        int enemyRoundPoints = GetPlayerPointsForCurrentRound(enemyOwner);

        GameData.playerScore += playerRoundPoints;
        GameData.enemyScore += enemyRoundPoints;

        UI.LogGameAction(GetPlayerColorizedString(playerOwner, "'s") + " score changed by " + playerRoundPoints +
            " || Previous score: " + playerScoreBeforeEndOfRound +
            " || Current score: " + GameData.playerScore);
        UI.LogGameAction(GetPlayerColorizedString(enemyOwner, "'s") + " score changed by " + enemyRoundPoints +
            " || Previous score: " + enemyScoreBeforeEndOfRound +
            " || Current score: " + GameData.enemyScore);

        UI.UpdateScore(GameData.playerScore, GameData.enemyScore);
    }
    #endregion
}
