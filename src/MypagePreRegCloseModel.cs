/*
 * Slides the button's grandparent, the pre-registration contents, to local y 960. On completion it
 * hides them, then slides their sibling Background to local y 320. The completion message comes
 * back to this button with the moved object as its argument.
 */
using UnityEngine;
using System.Collections;

public class MypagePreRegCloseModel : MonoBehaviour {

	private MypageManageController mymc;

	//クリック時のイベント
	private void OnClick()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		//操作先GameObject
		GameObject ctnt = gameObject.transform.parent.gameObject.transform.parent.gameObject;
		//iTweenを利用したmoveインスタンス
		Hashtable iTh = new Hashtable();
		iTh.Add("islocal", true);
		iTh.Add("y", 960);
		iTh.Add("time", 0.20f);
		iTh.Add("oncomplete", "CompleteMoveContents");
		iTh.Add("oncompletetarget", gameObject);
		iTh.Add("oncompleteparams", ctnt);
		//iTweenの実行
		iTween.MoveTo(ctnt, iTh);
	}

	//完了時のイベント内容
	private void CompleteMoveContents(GameObject obj)
	{
		obj.SetActive (false);
		//Backgroundのスプライト実態を明示化
		GameObject ctnt = obj.transform.parent.gameObject.transform.FindChild ("Background").gameObject;
		ctnt.SetActive (true);
		//iTweenを利用したmoveインスタンス
		Hashtable iTh = new Hashtable();
		iTh.Add("islocal", true);
		iTh.Add("y", 320);
		iTh.Add("time", 0.20f);
		iTh.Add("easetype", iTween.EaseType.easeInQuad);

		iTween.MoveTo(ctnt, iTh);

	}
	
}
