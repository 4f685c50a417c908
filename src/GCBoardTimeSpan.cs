/*
 * Leaderboard time spans, with TODAY as 0, WEEK as 1 and ALL_TIME as 2.
 */
using UnityEngine;

public enum GCBoardTimeSpan {

	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}
