/// <summary>
/// マイページのポップアップボタン番号（1:回答する 2:あとで 3:回答しない）と年代ボタンの先頭番号
/// </summary>
public enum EnumMyPage {
	MYPAGE_CHANGE_PARTS = 1,
	MYPAGE_CHANGE_TUTORIAL = 2,
	MYPAGE_CHANGE_ANALYZE = 3,
	MYPAGE_10TH = 1
}
