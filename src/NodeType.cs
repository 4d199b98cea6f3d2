/*
 * Lists six node kinds, numbered 0 to 5 in declaration order.
 */
using UnityEngine;

public enum NodeType
{
	Player,
	Deck,
	Card,
	Shop,
	Advertising,
	Advertisement
}
