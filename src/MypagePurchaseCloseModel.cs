/*
 * Closes the purchase popup by playing the window-out sound and destroying the button's
 * grandparent.
 */
using UnityEngine;

public class MypagePurchaseCloseModel : MonoBehaviour {

	//クリック時のイベント
	private void OnClick()
	{
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);
		//操作先GameObjectに対して削除実行
		Destroy(gameObject.transform.parent.gameObject.transform.parent.gameObject);
	}
	
}
