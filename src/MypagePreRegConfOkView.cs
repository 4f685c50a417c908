/*
 * Confirm OK button for pre-registration. A click slides moveObj up to local y 960 over 0.2
 * seconds with iTween; CompleteMoveContents then destroys rootObj and has MypageManageController
 * open the login bonus popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Mypageの事前登録のOkクラス
/// </summary>
public class MypagePreRegConfOkView : MonoBehaviour
{
	private MypageManageController mymc;
	public GameObject moveObj;
	public GameObject rootObj;

	void OnClick()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();

		Hashtable args = new Hashtable();
		args.Add("islocal", true);
		args.Add("y", 960);
		args.Add("time", 0.2f);
		args.Add("oncomplete", "CompleteMoveContents");
		args.Add("oncompletetarget", this.gameObject);
		args.Add("oncompleteparams", moveObj);
		iTween.MoveTo(moveObj, args);
	}

	private void CompleteMoveContents(GameObject obj)
	{
		GameObject.Destroy(rootObj);
		mymc.CreateLoginBonusPopup();
	}
}
