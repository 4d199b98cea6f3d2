/*
 * Lists sixteen post parameter names, numbered 0 to 15 in order.
 */
using UnityEngine;

public enum PostParam
{
	username,
	userID,
	statDelta,
	password,
	bytes_current,
	icon,
	questionID,
	securityAnswer,
	XML,
	adName,
	wins, 
	losses, 
	ties, 
	accumulatedScore, 
	accumulatedRounds, 
	CTDreq
}
