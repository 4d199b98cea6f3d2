/*
 * Lists seven scene kinds, numbered 0 to 6 in declaration order.
 */
using UnityEngine;

public enum SceneType
{
	SplashBoot,
	SplashIntro,
	SplashOutro,
	MainMenu,
	Gameplay,
	DeckBuilder,
	Tutorial
}
