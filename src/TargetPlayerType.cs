/*
 * Two targets: Self is 0 and Opponent is 1.
 */
using UnityEngine;

public enum TargetPlayerType
{
	Self,
	Opponent
}
