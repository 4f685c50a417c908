/*
 * FRIENDS is 0 and GLOBAL is 1, the reverse of GPCollectionType, so casting between them swaps
 * meanings.
 */
using UnityEngine;

public enum GCCollectionType {

	GLOBAL = 1,
	FRIENDS = 0
}
