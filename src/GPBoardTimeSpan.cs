/*
 * Numbered the same as GCBoardTimeSpan: TODAY 0, WEEK 1, ALL_TIME 2.
 */
using UnityEngine;


public enum GPBoardTimeSpan
{

	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}
