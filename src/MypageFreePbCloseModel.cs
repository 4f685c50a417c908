/*
 * Closes the free power ball popup by playing the window-out sound, destroying the button's
 * grandparent and reactivating the GetPbFree part in the header.
 */
using UnityEngine;

public class MypageFreePbCloseModel : MonoBehaviour {

	//クリック時のイベント
	private void OnClick()
	{
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);
		//操作先GameObjectに対して削除実行
		Destroy(gameObject.transform.parent.gameObject.transform.parent.gameObject);

		//DebugHeader内に配置した子パーツと連携
		GameObject header = GameObject.Find("FixCamera/MypageScene/Mypage/BackGround/Header/BackGround").gameObject;
		header.transform.FindChild("GetPbFree").gameObject.SetActive(true);
	}
}
