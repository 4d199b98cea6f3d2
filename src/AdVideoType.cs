/*
 * Lists ad video kinds, with NULL at 0, then intro, commercial and incentive lengths.
 */
using UnityEngine;

public enum AdVideoType
{
	NULL,
	Intro,
	CommercialLong,
	CommercialMedium,
	CommercialShort,
	IncentiveLong,
	IncentiveMedium,
	IncentiveShort
}
