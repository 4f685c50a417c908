/*
 * Slides the button's parent, the shop contents, to local y 960. When the move ends it destroys
 * the object above the contents and re-enables the header's ShopButton collider.
 */
using UnityEngine;
using System.Collections;

public class MypageShopCloseModel : MonoBehaviour {

	private GameObject header;

	//クリック時のイベント
	private void OnClick()
	{
		// Cached here so that CompleteMoveContents, which runs after the tween, can reach the
		// header.
		header = GameObject.Find ("MypageScene").gameObject.transform.FindChild ("Mypage/BackGround/Header/BackGround").gameObject;
		//操作先GameObject
		GameObject ctnt = gameObject.transform.parent.gameObject;
		//iTweenを利用したmoveインスタンス
		Hashtable iTh = new Hashtable();
		iTh.Add("islocal", true);
		iTh.Add("y", 960);
		iTh.Add("time", 0.20f);
		iTh.Add("oncomplete", "CompleteMoveContents");
		iTh.Add("oncompletetarget", gameObject);
		iTh.Add("oncompleteparams", ctnt);

		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_NG);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);

		//iTweenの実行
		iTween.MoveTo(ctnt, iTh);
	}

	//完了時のイベント内容
	private void CompleteMoveContents(GameObject obj)
	{
		header.transform.FindChild("ShopButton").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		// obj is the moved contents, so this destroys the object one level above them.
		Destroy(obj.transform.parent.gameObject);
	}
	
}
