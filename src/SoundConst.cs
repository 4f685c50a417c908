/// <summary>
/// SE番号（Define.SE_IDX_* と同じ値）
/// </summary>
public static class SoundConst {
	/// <summary>
	/// Casting a member to int gives the index that SoundManager.PlaySE expects.
	/// </summary>
	public enum SE_ID {
		ITEMGET2 = Define.SE_IDX_MISSION_GET_MEDAL,
		POST_STAMP = Define.SE_IDX_MISSION_STAMP,
		STAR_DISP = Define.SE_IDX_MISSION_STAR
	}
}
