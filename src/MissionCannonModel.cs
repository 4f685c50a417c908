/*
 * Turns the vector between two points into an angle in degrees, from -180 to 180.
 */
using UnityEngine;

/// <summary>
/// 大砲の発射角度の計算
/// </summary>
public class MissionCannonModel {

	// (x1,y1)から(x2,y2)への向き（度、x軸から反時計回り）
	public float GetRotation(float x1, float y1, float x2, float y2)
	{
		return Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg;
	}
}
