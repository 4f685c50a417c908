using UnityEngine;

/// <summary>
/// 共通処理
/// </summary>
public static class Common {

	// min以上max以下の乱数
	public static int getRandomValue(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
