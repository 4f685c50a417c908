/*
 * Closes a shop detail popup by playing the cancel and window-out sounds and passing the button's
 * grandparent to ShopManageController.CloseDetailPopup.
 */
using UnityEngine;

public class MypageShopDetailCloseModel : MonoBehaviour {

	private ShopManageController shmc;

	//クリック時のイベント
	private void OnClick()
	{
		shmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_NG);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);
		shmc.CloseDetailPopup(gameObject.transform.parent.gameObject.transform.parent.gameObject);
	}
	
}
