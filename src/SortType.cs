/*
 * Five sort keys, numbered 0 to 4, with CardName first.
 */
using UnityEngine;

public enum SortType
{
	CardName,
	CardType,
	CardValue,
	CardCost,
	Quantity
}
