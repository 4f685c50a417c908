/*
 * Same values as GP_RTM_MessageType, but with upper-case member names.
 */
using UnityEngine;

public enum GP_RTM_PackageType {
	RELIABLE   = 0,
	UNRELIABLE = 1
	
}
