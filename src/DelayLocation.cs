/*
 * Lists four delay points, numbered 0 to 3 in declaration order.
 */
using UnityEngine;

public enum DelayLocation
{
	beforeDrawing,
	afterDrawing,
	beginningOfRound,
	beginningOfTurn
};
