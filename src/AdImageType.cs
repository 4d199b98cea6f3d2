/*
 * Lists ad image kinds numbered from 0, with NULL as the first value.
 */
using UnityEngine;

public enum AdImageType
{
	NULL,
	GameBoardLarge,
	GameBoardMedium,
	GameBoardLogo,
	SetupLogo
}
