/*
 * Lists ten arrow positions, numbered 0 to 9, with OffScreen first.
 */
using UnityEngine;

public enum ArrowPos
{
	OffScreen,
	CardsPlayed,
	PlayerAssets,
	PlayerDefenses,
	PlayerAttacks,
	PlayerHand,
	PlayerScore,
	PlayerTurnIndicator,
	CenterWindow,
	DeckCounter
}
