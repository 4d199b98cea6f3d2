/*
 * Lists four AI kinds, numbered 0 to 3 in declaration order.
 */
using UnityEngine;

public enum AIType
{
	AssetBuilder,
	Attacker,
	Defender,
	Random
}
