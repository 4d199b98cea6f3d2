/*
 * Speed levels run from Instant at 0 to Slow at 3; Settings maps them onto slider positions in
 * reverse.
 */
using UnityEngine;

public enum GameSpeed
{
	Instant = 0,
	Fast,
	Normal,
	Slow
}
