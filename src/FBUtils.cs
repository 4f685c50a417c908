/*
 * Three enums naming profile image sizes, app request action types and request states.
 */
using UnityEngine;

public enum FacebookProfileImageSize {
			large,
			normal,
			small,
			square
	}

public enum FBAppRequestActionType {
	Send,
	AskFor,
	Turn,
	Undefined
}

public enum FBAppRequestState {
	Pending,
	Deleted
}
