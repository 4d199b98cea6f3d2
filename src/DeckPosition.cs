/*
 * Two deck ends: top is 0 and bottom is 1.
 */
using UnityEngine;

public enum DeckPosition
{
	top,
	bottom
}
