/// <summary>
/// キャラの能力の種類（星の数の計算用）
/// </summary>
public enum EnumCharaParam {
	ROCKET_SPEED = 1,
	FUEL_MAX = 2,
	GRAVITY = 3,
	R_SPEED = 4
}
