/*
 * Lists seventeen player attributes numbered 0 to 16, with Name explicitly at 0 and date last.
 */
using UnityEngine;

public enum PlayerAttribute
{
    Name = 0,
    Color,
    Wins,
    Losses,
    Ties,
    Forfeits,
    Currency,
    NPC, //true if player controlled by computer
    Avatar,
    LastTimeUpdated,
    AccumulatedScore,
    GamesPlayed,
    RoundsPlayed,
    CardsPurchased,
    TotalCardsOwned,
    TotalCurrencyEarned,
    date
}
