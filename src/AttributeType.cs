/*
 * Lists nine attribute names, numbered 0 to 8 in declaration order.
 */
using UnityEngine;

public enum AttributeType
{
	Name,
	Count,
	Weight,
	AdType,
	AdSubType,
	StartDate,
	EndDate,
	NumTimesDisplayed,
	URL
}
