/// <summary>
/// システムSE番号（Define.SE_IDX_* と同じ値）
/// </summary>
public enum EnumSoundSE {
	SE_SYSTEM_01 = Define.SE_IDX_COMMON_OK,
	SE_SYSTEM_05 = Define.SE_IDX_WINDOW_OUT,
	SE_CHARACTER_01 = Define.SE_IDX_CHARA_SELECT
}
