using UnityEngine;

public class MypagePurchaseCloseModel : MonoBehaviour {

	//クリック時のイベント
	private void OnClick()
	{
		SoundManager.Instance.PlaySE(19);
		//操作先GameObjectに対して削除実行
		Destroy(gameObject.transform.parent.gameObject.transform.parent.gameObject);
	}
	
}
