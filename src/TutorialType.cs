using UnityEngine;

/// <summary>
/// Lists five tutorial topics, numbered 0 to 4 in declaration order.
/// </summary>
public enum TutorialType
{
	Intro,
	Assets,
	Attacks,
	Defenses,
	Events
}
