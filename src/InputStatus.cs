/*
 * Two input results: OK is 0 and Error is 1.
 */
using UnityEngine;

public enum InputStatus
{
	OK,
	Error
}
