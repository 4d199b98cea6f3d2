/*
 * Lists ad kinds: NULL at 0, then Video at 1 and Image at 2.
 */
using UnityEngine;

public enum AdType
{
	NULL,
	Video,
	Image
}
