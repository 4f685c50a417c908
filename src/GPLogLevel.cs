/*
 * Log levels rise in severity from VERBOSE at 0 to ERROR at 3.
 */
using UnityEngine;

public enum GPLogLevel {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
}
