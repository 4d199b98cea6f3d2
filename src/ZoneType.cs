using UnityEngine;

/// <summary>
/// Lists nine zones numbered 0 to 8, with Unassigned at 0 and Any last.
/// </summary>
public enum ZoneType
{
	Unassigned,
	Asset,
	Attack,
	Defense,
	Hand,
	InPlay,
	Deck,
	Discard,
	Any
}
