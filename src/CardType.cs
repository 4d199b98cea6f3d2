/*
 * Lists card kinds numbered 0 to 4, with Any as the final value.
 */
using UnityEngine;

public enum CardType
{
	Asset,
	Attack,
	Defense,
	Event,
	Any
}
