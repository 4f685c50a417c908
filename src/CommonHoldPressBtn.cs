/*
 * Repeats an action every frame while the object is held: OnPress stores the press state and
 * Update runs the action while it is set.
 */
using UnityEngine;
using System;

/// <summary>
/// 押している間、登録した処理を毎フレーム繰り返す
/// </summary>
public class CommonHoldPressBtn : MonoBehaviour {

	private Action holdAction;
	private bool pressFlg;

	public void SetActionHoldPress(Action action)
	{
		holdAction = action;
	}

	void OnPress(bool isDown)
	{
		// A release message clears the flag and stops the repeats.
		pressFlg = isDown;
	}

	void Update()
	{
		if (pressFlg && holdAction != null) {
			holdAction();
		}
	}
}
