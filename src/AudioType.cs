/*
 * Lists eight sound kinds, numbered 0 to 7 in declaration order.
 */
using UnityEngine;

public enum AudioType
{
	ButtonClick,
	IntroMusic,
	MenuMusic,
	GameMusic,
	BuildMusic,
	CardDraw,
	CardPlayed,
	CardDiscarded
}
