/*
 * Slides a popup to a position and over a time set by Init, and can remove it afterwards. Init
 * must be called before any click. It stores the target and disables the header's Shop, Trophy and
 * Config colliders. It also caches the header that InvokeClosePopup uses to turn those colliders
 * back on.
 */
using UnityEngine;
using System.Collections;

public class MypagePopupCloseModel : MonoBehaviour {

	private float nPosX;
	private float nPosY;
	private float nTim;
	private int rmStatus;
	private GameObject header;

	public void Init(float pos_x, float pos_y, float tim, int remove){
		this.nPosX = pos_x;
		this.nPosY = pos_y;
		this.nTim = tim;
		this.rmStatus = remove;
		header = GameObject.Find ("FixCamera/MypageScene/Mypage/BackGround/Header/BackGround").gameObject;
		header.transform.FindChild("ShopButton").gameObject.GetComponent<BoxCollider2D>().enabled = false;
		header.transform.FindChild("TrophyButton").gameObject.GetComponent<BoxCollider2D>().enabled = false;
		header.transform.FindChild("ConfigButton").gameObject.GetComponent<BoxCollider2D>().enabled = false;
	}
	
	private void OnClick()
	{
		GameObject ctnt = null;
		// Moves the sibling named Background when one exists, and otherwise this button itself.
		if (null != gameObject.transform.parent.gameObject.transform.FindChild ("Background")) {
			ctnt = gameObject.transform.parent.gameObject.transform.FindChild ("Background").gameObject;
		} else {
			ctnt = gameObject.gameObject;
		}
		
		//iTweenを利用したmoveインスタンス
		Hashtable iTh = new Hashtable();
		iTh.Add("islocal", true);
		iTh.Add("x",this.nPosX);
		iTh.Add("y",this.nPosY);
		iTh.Add("time",this.nTim);
		
		// Only a positive remove value schedules removal; with zero, nothing here re-enables the
		// header buttons. The 0.3 s delay is fixed and does not follow nTim.
		if(0 < rmStatus)
		{
			//0.3秒後にポップアップを削除する
			Invoke("InvokeClosePopup", 0.30f);
		}

		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_NG);
		SoundManager.Instance.PlaySE (Define.SE_IDX_WINDOW_OUT);

		iTween.MoveTo(ctnt, iTh);
	}
	
	/// <summary>
	/// Invokes the close popup.
	/// POPUPを削除する。iTweenのアニメーションが終わった後に処理が入る。
	/// </summary>
	private void InvokeClosePopup()
	{
		// The shop button stays disabled while a ShopContents object is still in the scene.
		if( null == GameObject.Find("ShopContents")) {
			header.transform.FindChild("ShopButton").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
		header.transform.FindChild("TrophyButton").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		header.transform.FindChild("ConfigButton").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		Destroy(gameObject.transform.parent.gameObject);
	}
}
