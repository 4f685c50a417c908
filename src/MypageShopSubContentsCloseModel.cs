/*
 * Slides the button's parent, the shop sub-contents, to local y 960. When the move ends it
 * destroys them and asks the shop controller to rebuild its top page.
 */
using UnityEngine;
using System.Collections;

public class MypageShopSubContentsCloseModel : MonoBehaviour {

	private ShopManageController shmc;

	//クリック時のイベント
	private void OnClick()
	{
		// Fetched on click and kept so that the completion callback can call RecreateShopTop.
		shmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();

		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_NG);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);

		GameObject ctnt = gameObject.transform.parent.gameObject;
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
		Destroy(obj);
		//お買い物から戻ってきた後、トップページ相当の画面を呼び出しておく
		shmc.RecreateShopTop();
	}
	
}
