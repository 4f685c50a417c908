/*
 * GLOBAL is 0 and FRIENDS is 1, the opposite of GCCollectionType's numbering.
 */
using UnityEngine;

public enum GPCollectionType {

	GLOBAL = 0,
	FRIENDS = 1
}
