/*
 * Forwards a click on this object to SkipDispResult on the parent's MissionResultPopupView; the
 * parent is cached in Start.
 */
using UnityEngine;

public class MissionResultSkipModel : MonoBehaviour {
	private GameObject parentObj;
	// Use this for initialization
	void Start () {
		parentObj = gameObject.transform.parent.gameObject;
	}
	
	//ボタン押されたら
	private void OnClick()
	{
		parentObj.GetComponent<MissionResultPopupView> ().SkipDispResult ();
	}

}
