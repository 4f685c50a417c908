/*
 * Closes the title's other popup by passing the button's grandparent to
 * TitleManageController.CloseOtherPopup.
 */
using UnityEngine;

public class MypageTitleOtherCloseModel : MonoBehaviour {

	//クリック時のイベント
	private void OnClick()
	{

		TitleManageController _tmc = GameObject.Find ("TitleManageController").gameObject.GetComponent<TitleManageController> ();

		_tmc.CloseOtherPopup (gameObject.transform.parent.gameObject.transform.parent.gameObject);

	}
	
}
