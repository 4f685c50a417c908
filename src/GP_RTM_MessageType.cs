/*
 * Message delivery modes: Reliable is 0 and Unreliable is 1.
 */
using UnityEngine;

public enum GP_RTM_MessageType {
	Reliable   = 0,
	Unreliable = 1
	
}
