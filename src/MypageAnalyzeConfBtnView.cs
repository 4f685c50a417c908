/*
 * Plays a white fade over the confirm button, records the analyze flag, and slides the popup away
 * before the pre-registration popup replaces it. Start builds the white layer and wires its
 * TweenAlpha finish to FinishedCallback, so Start must run before any click. The chain runs from
 * OnClick through the fade end and FinishedCallback, then the iTween completion, and ends in
 * CompleteMoveAnalyze.
 */
using UnityEngine;
using System.Collections;

public class MypageAnalyzeConfBtnView : MonoBehaviour {

	private MypageManageController mymc;
	private CommonButtonFactory cbf;
	
	//　白い板状のオブジェクト
	private GameObject whiteLayer = null;
	//　以下をView共通処理の主軸とさせたい場合は外部から入れる
	public GameObject rootObj;
	/// <summary>
	/// UIのアニメーション力の単位
	/// </summary>
	[SerializeField]
	private float _dur;
	public float dur {
		get {
			return _dur;
		}
		set {
			_dur = value;
		}
	}
	
	void Start () {
		mymc = GameObject.Find ("MypageManageController").gameObject.GetComponent<MypageManageController> ();
		cbf = GameObject.Find ("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		
		//布アニメーション用に予め白い布をボタンパーツ所持させておく
		whiteLayer = cbf.CreateButtonLayerWhite();
		//レイヤーをボタンのGoに登録し、アニメーションのパーツを設定させる
		whiteLayer.transform.parent = this.gameObject.transform;
		whiteLayer.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		// This is only the starting offset; ResizeLayer moves the layer back to the origin on
		// every click.
		whiteLayer.transform.localPosition = new Vector3(0.0f,-44.0f,0.0f);
		//アニメーションの為の変数を登録しておく

		EventDelegate.Set (whiteLayer.GetComponent<TweenAlpha> ().onFinished, new EventDelegate.Callback (FinishedCallback));

		//mypageposの親情報を予め取得しておく
		rootObj = gameObject.transform.parent.gameObject;
	}
	
	//クリック時のイベント
	private void OnClick()
	{
		Debug.Log ("click");

		//Backgroundのアニメーションを割り当てる
		//サイズ修正
		ResizeLayer ();
		//アニメーションの実行フラグ
		whiteLayer.GetComponent<TweenAlpha> ().enabled = true;
		//アニメーションの持続時間
		whiteLayer.GetComponent<TweenAlpha> ().duration = _dur;
		//アニメーションの開始ポイントを対照的に
		whiteLayer.GetComponent<TweenAlpha> ().ResetToBeginning ();
		
	}

	/// <summary>
	/// 白い布のオブジェクトに主軸となるボタンオブジェクトのサイズを適用する
	/// </summary>
	public void ResizeLayer() {
		// 中が白いボタンを、ヘッダ選択肢用のサイズに合わせる
		UIRect rect	= whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();

		// The size is fixed at 236 by 60 and does not follow the button's own size.
		rect.SetRect( 0, 0, 236, 60 );
		//実体も合わせておく
		whiteLayer.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
	}

	public void FinishedCallback(){
		//解析確認をONにする
		CharacterGameDataController cgdc = GameObject.Find ("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		cgdc.etcData.analyzeFlg = true;

		//パーツを画面外へアニメーションさせる
		Hashtable iTh = new Hashtable();
		iTh.Add("islocal", true);
		iTh.Add("y", 960);
		iTh.Add("time", 0.20f);
		iTh.Add("oncomplete", "CompleteMoveAnalyze");
		// The completion message goes to this button, not to the moved rootObj, and receives
		// rootObj as its argument.
		iTh.Add("oncompletetarget", gameObject);
		iTh.Add("oncompleteparams", rootObj);
		iTh.Add("easetype", iTween.EaseType.easeInQuad);
		//iTweenの実行
		iTween.MoveTo(rootObj, iTh);
	}
	
	//移動完了時のイベント
	private void CompleteMoveAnalyze(GameObject obj)
	{
		Debug.Log (" move complete:" + obj.name);

		// rootObj is only hidden, while the separate object named PopupAnalyze is destroyed before
		// the controller builds the next popup.
		rootObj.SetActive (false);
		Destroy (GameObject.Find ("PopupAnalyze").gameObject);

		mymc.CreatePreRegistPopup();
		//表示パーツを解析POPUPから新規登録POPUPへ切り替える
	}
}
