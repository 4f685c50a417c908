/*
 * Makes the buttons under rootObj act as a single-choice group. A click marks each sibling whose
 * targetId equals this button's as selected, with the "button_on" sprite, and sets all others to
 * "button_off". The choice is kept in each button's setFlg.
 */
using UnityEngine;

public class MypageAnalyzeAgeBtnView : MonoBehaviour {
	
	//　MypageManageController
	private MypageManageController mymc;
	//　以下をView共通処理の主軸とさせたい場合は外部から入れる
	public GameObject rootObj;
	//ターゲットとなるID
	private int _targetId;
	private bool _setFlg;

	public int targetId {
		get {
			return _targetId;
		}
		set {
			_targetId = value;
		}
	}

	public bool setFlg {
		get {
			return _setFlg;
		}
		set {
			_setFlg = value;
		}
	}
	
	void Start () {
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
	}
	
	//クリック時のイベント
	private void OnClick()
	{
		//ボタン選択時は、ヘッダーから画像データを参照し、選択肢データを反映させる必要がある
		foreach (Transform n in rootObj.transform) {
			if(n.gameObject.GetComponent<MypageAnalyzeAgeBtnView>().targetId == _targetId){
				n.gameObject.GetComponent<MypageAnalyzeAgeBtnView>().setFlg = true;
				n.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "button_on";
			}else{
				n.gameObject.GetComponent<MypageAnalyzeAgeBtnView>().setFlg = false;
				n.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "button_off";
			}
		}
	}
}
