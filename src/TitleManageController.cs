/*
 * Runs the title screen. It polls the server client and either creates an account or fetches the
 * initial user data, storing the results in CharacterGameDataController. Once ready, it attaches
 * the start view and grants pending presents. Update is a small state machine: Start moves to
 * Create or Init when the client reports success, and the server callbacks set Ready along with
 * createFlg. The Ready branch runs once, because it adds the MypageTitleStartView component it
 * checks for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class TitleManageController : CommonController {

	private enum ConnectState {
		Start,
		Create,
		Init,
		Ready,
		Error,
		End
	}

	private ConnectState state;

	/// <summary>
	/// The server callbacks set this together with state = Ready, and Update returns early until it
	/// is true.
	/// </summary>
	private bool createFlg = false;

	public CharacterGameDataController cgdc;

	private CommonPopupFactory cpf;

	/// <summary>
	/// base.Awake runs first; the data and popup factory components are then cached for Start and
	/// the callbacks.
	/// </summary>
	protected override void Awake () {
		base.Awake ();
		cgdc = GameObject.Find ("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		cpf = GameObject.Find ("CommonPopupFactory").gameObject.GetComponent<CommonPopupFactory>();
	}

	// Use this for initialization
	void Start () {
		//基本パーツの親グループを取得
		rootView = this.gameObject.transform.parent.gameObject.transform.FindChild("KeyVisual").gameObject;

		//LINEに通知ボタンのクリックイベントを登録
		GameObject line = rootView.transform.FindChild("Line").gameObject;
		// rootView, inherited from CommonController, is the KeyVisual child of this object's
		// parent; its share button calls ExecLineNotice.
		EventDelegate.Set(line.GetComponent<UIButton>().onClick, new EventDelegate.Callback(ExecLineNotice));

		//その他ボタンのView付与
		GameObject others = rootView.transform.FindChild("Others").gameObject;
		others.AddComponent<MypageTitleOtherBtnView> ();

		//エラー確認用
		state = ConnectState.Start;

		SoundManager.Instance.PlayBGM(Define.BGM_IDX_MAIN_MENU);

		GameObject DebugMuteki = rootView.transform.FindChild("DebugMuteki").gameObject;
		EventDelegate.Set(DebugMuteki.GetComponent<UIButton>().onClick, new EventDelegate.Callback(DebugCharaMuteki));
		EventDelegate.Set(rootView.transform.FindChild("DebugRecorverEnergy").gameObject.GetComponent<UIButton>().onClick, new EventDelegate.Callback(DebugRecorverEnergy));
		EventDelegate.Set(rootView.transform.FindChild("DebugPlusPb").gameObject.GetComponent<UIButton>().onClick, new EventDelegate.Callback(DebugPlusPb));
		// The debug invincibility sprite is synced to the stored mutekiFlg so that it shows the
		// current state on entry.
		if( cgdc.mutekiFlg ) {
			DebugMuteki.transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "button_on";
		}
		else {
			DebugMuteki.transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "button_off";
		}
	}

	void Update() {
		if (state == ConnectState.Start) {
			// Checked each frame until the client reports success; a stored login_hash decides
			// between creating an account and loading the existing user.
			if (Client.GetInstance().IsReady() == ServerState.Success) {
				if (!PlayerPrefs.HasKey ("login_hash")) {
					Client.GetInstance ().CreateAccount (CreateAccountSuccess);
					state = ConnectState.Create;
				} else {
					Client.GetInstance ().GetUserInitInfo (GetUserInitSuccess);
					state = ConnectState.Init;
				}
				Debug.Log("state:"+state);
			}
		}
		// Both gates are set together by the callbacks, so nothing past this point runs until a
		// response arrives.
		if( createFlg == false ) {
			return;
		}
		if(state != ConnectState.Ready){
			return;
		}

		// The start view is also a run-once marker: after it is added, later frames skip this
		// branch.
		if (false == rootView.gameObject.GetComponent<MypageTitleStartView> ()) {
			Debug.Log ("start touch");

			//持たれているミッション数から次遊ぶミッションのIDを算出する
			if (cgdc.userMissionData != null) {
				// The next mission id equals the number of owned missions, so 3 entries give
				// mIdPlan 3; missing data gives 1.
				sceneMng.mIdPlan = cgdc.userMissionData.Count;
			} else {
				sceneMng.mIdPlan = 1;
			}

			rootView.gameObject.AddComponent<MypageTitleStartView> ();
			rootView.gameObject.GetComponent<MypageTitleStartView> ().Init (this.gameObject.transform.parent.gameObject);

			//アカウント情報サーバから取得したあと
			CreateUserPresent();
		}
	}

	/// <summary>
	/// Applies every pending present in cgdc.preData to the user's data and builds one popup text.
	/// It then clears the list and saves, so the same presents are not granted twice.
	/// </summary>
	private void CreateUserPresent()
	{
		string _popupMessage = string.Empty;
		string _itemList = string.Empty;
		int cnt = 0;

		foreach (CommonPresentData p in cgdc.preData) {
			// Counted before the type checks, so an owned character or an unknown type still makes
			// the popup appear.
			cnt++;
			//加算計算
			if (p.preType == Define.PRESENT_TYPE_ITEM) {
				CommonItemData _itemData = loadXmlObj.GetCommonItemInfo (p.preId);
				// A new item record starts at the present's count, and an existing record is
				// increased by it.
				if (cgdc.GetHasItemDataByItemId (p.preId) == null) {
					//新規にアイテムを配置する場合
					CommonHasItemData _screateData = new CommonHasItemData ();
					_screateData.itemId = _itemData.itemId;
					_screateData.itemType = _itemData.itemType;
					_screateData.hasCount = p.getCount;
					cgdc.SetHasItemData (p.preId, _screateData);
				} else {
					cgdc.IncreaseHasItemData (p.preId, p.getCount);
				}

				// Only the last applied message is kept, while the list gains one line per
				// present; a count of 3 adds the item name, then "3 個" and a newline.
				_popupMessage = p.preMsg;
				_itemList = _itemList + _itemData.itemName + p.getCount.ToString () + " 個\n";
			}
			//キャラ
			else if (p.preType == Define.PRESENT_TYPE_CHARA) {
				if (cgdc.GetHasCharaData (p.preId) == null) {
					CommonHasCharacterData _scd = new CommonHasCharacterData ();
					_scd.active = false;
					_scd.heroId = p.preId;
					cgdc.SetHasCharaData (p.preId, _scd);
				} else {
					// Characters already owned are skipped and add no text.
					continue;
				}

				CommonCharacterData _charaData = loadXmlObj.GetCommonCharacterDataFromHeroId(p.preId);
				_popupMessage = p.preMsg;
				_itemList = _itemList + "キャラクター " + _charaData.heroName + "\n";
			}
			//エネルギー
			else if (p.preType == Define.PRESENT_TYPE_ENERGY) {
				// Energy presents ignore getCount and add Define.ENERGY_MAX.
				cgdc.userData.PlusEnergy (Define.ENERGY_MAX);
				_popupMessage = p.preMsg;
				_itemList = _itemList + "エネルギー充電 MAX!\n";
			}
			//パワーボール
			else if (p.preType == Define.PRESENT_TYPE_PB) {
				cgdc.userData.PlusPowerBall ((uint)p.getCount);
				_popupMessage = p.preMsg;
				_itemList = _itemList + "パワーボール " + p.getCount.ToString () + " 個\n";
			}

		}
		// Clearing before saving keeps presents that were already applied out of the saved data.
		cgdc.preData.Clear ();
		slMng.SaveAllData ();

		// The popup sits at the origin under FixCamera; its OK button gets a 0.15 s duration and a
		// reference back to the popup.
		if (0 < cnt) {
			GameObject _pp = cpf.CreatePresentPopupView ();
			_pp.transform.parent = GameObject.Find ("FixCamera").gameObject.transform;
			_pp.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			_pp.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			_pp.transform.FindChild ("DetailContents/TextReason").gameObject.GetComponent<UILabel> ().text = _popupMessage;
			_pp.transform.FindChild ("DetailContents/TextItemName").gameObject.GetComponent<UILabel> ().text = _itemList;
			_pp.transform.FindChild ("DetailContents/OkBtn").gameObject.AddComponent<MypagePresentOkBtnView> ();
			_pp.transform.FindChild ("DetailContents/OkBtn").gameObject.GetComponent<MypagePresentOkBtnView>().dur = 0.15f;
			_pp.transform.FindChild ("DetailContents/OkBtn").gameObject.GetComponent<MypagePresentOkBtnView>().targetObj = _pp;
		}
	}
	/// <summary>
	/// On success, the login hash and user id are stored in PlayerPrefs, so the next launch takes
	/// the Init path in Update. On an NG status nothing changes and state stays Create.
	/// </summary>
	private void CreateAccountSuccess(IDictionary response){
		if ("NG" != response ["status"].ToString ()) {
			Debug.Log ("accountSuccess user_id:"+response ["user_id"].ToString());
			//アカウント作成時の時にLogin Hash取得
			PlayerPrefs.SetString("login_hash", response ["login_hash"].ToString());
			PlayerPrefs.SetString("user_id", response ["user_id"].ToString());
			cgdc.userData.InitUserData (int.Parse(response ["user_id"].ToString()));
			
			//アカウント作成時にパワーボールリスト作成して、システム読み込み
			List<object> pbObjl = response ["pb"] as List<object>;

			// Each entry needs shop_id, yen, powerball and product_id, and Parse throws on
			// non-numeric text. Entries are appended to pbData without clearing it.
			if (null != pbObjl) {
				foreach (object order in pbObjl) {
					Dictionary<string, object> pbObj = order as Dictionary<string, object>;
					Debug.Log ("id:" + pbObj ["id"].ToString ());
					CommonPowerBallData pb = new CommonPowerBallData ();
					pb.shopId = int.Parse (pbObj ["shop_id"].ToString ());
					pb.yen = uint.Parse (pbObj ["yen"].ToString ());
					pb.powerball = uint.Parse (pbObj ["powerball"].ToString ());
					pb.productId = pbObj ["product_id"].ToString ();
					cgdc.pbData.Add (pb);
				}
			}
			state = ConnectState.Ready;
			createFlg = true;
		}
	}
	/// <summary>
	/// Replaces the present list, appends power ball entries and reads optional flags. state
	/// becomes Ready whatever the status, so Update proceeds even after an NG response.
	/// </summary>
	private void GetUserInitSuccess(IDictionary response){
		if ("NG" != response ["status"].ToString ()) {
			//プレゼントのリスト取得
			List<object> preObjl = response["pre"] as List<object>;
			cgdc.preData.Clear();
			if(null != preObjl){
				foreach(object order in preObjl){
					Dictionary<string, object>preObj = order as Dictionary<string, object>;
					CommonPresentData pre = new CommonPresentData();
					pre.preId = int.Parse(preObj["set_value"].ToString());
					pre.preType = int.Parse(preObj["type"].ToString());
					pre.getCount = int.Parse(preObj["count"].ToString());
					pre.preMsg = preObj["msg"].ToString();
					cgdc.preData.Add(pre);
				}
			}

			//パワーボールのリスト取得
			List<object>pbObjl = response["pb"] as List<object>;
			
			if(null != pbObjl){
				foreach(object order in pbObjl){
					Dictionary<string, object>pbObj = order as Dictionary<string, object>;
					Debug.Log ("id:"+pbObj["id"].ToString());
					CommonPowerBallData pb = new CommonPowerBallData();
					pb.shopId = int.Parse(pbObj["shop_id"].ToString());
					pb.yen = uint.Parse(pbObj["yen"].ToString());
					pb.powerball = uint.Parse(pbObj["powerball"].ToString());
					pb.productId = pbObj["product_id"].ToString();
					cgdc.pbData.Add(pb);
				}
			}

			//analyze_flgを取得
			if( !cgdc.etcData.analyzeFlg ) {
				cgdc.etcData.analyzeFlg = true;
				if(null != response["analyze"]){
					cgdc.etcData.analyzeFlg = bool.Parse(response["analyze"].ToString());
					Debug.Log("analyze:" + cgdc.etcData.analyzeFlg);
				}
			}


			//serial_codeのフラグを取得
			if (!cgdc.etcData.serialFlg) {
				cgdc.etcData.serialFlg = true;
				if (null != response ["serial"]) {
					cgdc.etcData.serialFlg = bool.Parse (response ["serial"].ToString ());
					Debug.Log ("serial:" + cgdc.etcData.serialFlg);
				}
			}
			// Unlike the two flags above, login and ap are reset on every response and default to
			// true when the key is absent.
			cgdc.etcData.loginFlg = true;
			if (null != response ["login"]) {
				cgdc.etcData.loginFlg = bool.Parse (response ["login"].ToString ());
				Debug.Log ("login:" + cgdc.etcData.loginFlg);
			}
			cgdc.appleFlg = true;
			if (null != response ["ap"]) {
				cgdc.appleFlg = bool.Parse (response ["ap"].ToString ());
				Debug.Log ("ap:" + cgdc.appleFlg);
			}
		}
		state = ConnectState.Ready;
		createFlg = true;
	}

	public void ExecLineNotice()
	{
		string message = string.Empty;
		// The code treats Count - 1 as the number of cleared missions. A count of 4 with mClearFlg
		// false reports 3, and a count of 1 or less gives the start message.
		if (1 >= cgdc.userMissionData.Count) {
			message = "レスキューグライドアクション「レスキューロケット」を開始しました！ブラストオフ！！\n";
		} else if (cgdc.userData.mClearFlg) {
			message = "レスキューロケットの全ての要救助者をレスキューしました！我こそがヒーロー！\n";
		} else {
			message = "レスキューロケットで" + (cgdc.userMissionData.Count - 1).ToString () + "ミッションクリアしました！\n";
		}
		message = message + "http://game-home.example/hp/";

		// The whole message is escaped as UTF-8 and appended to Define.LINE_URL before it is
		// opened.
		string escape_uri = Define.LINE_URL + WWW.EscapeURL(message, Encoding.UTF8);
		Application.OpenURL(escape_uri);
	}

	/// <summary>
	/// Forwards directly to ExecGameStart.
	/// </summary>
	public void CheckAppVersion() {
		ExecGameStart();
	}

	public void ExecGameStart()
	{
		Debug.Log ("user_id:"+cgdc.userData.userId);
		// A non-zero interruptMid resumes that mission; otherwise the mypage opens.
		if (0 != cgdc.etcData.interruptMid) {
			sceneMng.mIdPlan = cgdc.etcData.interruptMid;
			sceneMng.BlackFadeOut(Define.SCENE_NO_MISSION);
		} else {
			sceneMng.BlackFadeOut(Define.SCENE_NO_MYPAGE);
		}
	}

	// その他ポップアップを表示する
	public void CreateOtherPopup()
	{
		// Places the popup at the origin under rootView. It restarts the TweenScale so the opening
		// animation plays from its start, and gives the three buttons ids 1 to 3 with 0.2 s
		// durations.
		GameObject obj = cpf.CreateTitleOtherPopupView ();
		obj.transform.parent = rootView.gameObject.transform;
		obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		obj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		//DetailContentsを取得
		GameObject detailContents = obj.transform.FindChild ("DetailContents").gameObject;
		//表示アニメーションのリセット判定
		detailContents.GetComponent<TweenScale> ().ResetToBeginning ();
		//TermsOfServiceボタンのView付与
		detailContents.transform.FindChild ("TermsOfService").gameObject.AddComponent<MypageTitleOtherWhiteBtnView> ();
		detailContents.transform.FindChild ("TermsOfService").gameObject.GetComponent<MypageTitleOtherWhiteBtnView> ().targetId = 1;
		detailContents.transform.FindChild ("TermsOfService").gameObject.GetComponent<MypageTitleOtherWhiteBtnView>().dur = 0.2f;
		//PrivacyPolicyボタンのView付与
		detailContents.transform.FindChild ("PrivacyPolicy").gameObject.AddComponent<MypageTitleOtherWhiteBtnView> ();
		detailContents.transform.FindChild ("PrivacyPolicy").gameObject.GetComponent<MypageTitleOtherWhiteBtnView> ().targetId = 2;
		detailContents.transform.FindChild ("PrivacyPolicy").gameObject.GetComponent<MypageTitleOtherWhiteBtnView>().dur = 0.2f;
		//ContactUsボタンのView付与
		detailContents.transform.FindChild ("ContactUs").gameObject.AddComponent<MypageTitleOtherWhiteBtnView> ();
		detailContents.transform.FindChild ("ContactUs").gameObject.GetComponent<MypageTitleOtherWhiteBtnView> ().targetId = 3;
		detailContents.transform.FindChild ("ContactUs").gameObject.GetComponent<MypageTitleOtherWhiteBtnView>().dur = 0.2f;
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);
	}
	
	// その他ポップアップを閉じる
	// アニメーションと共にポップアップを削除
	public void CloseOtherPopup(GameObject obj)
	{
		// Shrinks DetailContents to zero x and y over 0.15 s; destroying it after 0.3 s lets the
		// shrink finish first.
		GameObject ctnt = obj.transform.FindChild ("DetailContents").gameObject;
		Hashtable iTh = new Hashtable ();
		//iTweenの設定
		iTh.Add ("x", 0);
		iTh.Add ("y", 0);
		iTh.Add ("time", 0.15f);
		//iTweenの実行
		iTween.ScaleTo (ctnt, iTh);
		Destroy (obj, 0.30f);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);
	}

	public void DebugCharaMuteki() {
		GameObject DebugMuteki = rootView.transform.FindChild("DebugMuteki").gameObject;
		// Flips the stored flag and keeps the sprite matching it, as Start does on entry.
		if( cgdc.mutekiFlg ) {
			DebugMuteki.transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "button_off";
			cgdc.mutekiFlg = false;
		}
		else {
			DebugMuteki.transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "button_on";
			cgdc.mutekiFlg = true;
		}
	}
	
	public void DebugRecorverEnergy() {
		// Sets energy straight to the maximum instead of adding to it.
		cgdc.userData.energy = Define.ENERGY_MAX;
	}
	
	public void DebugPlusPb() {
		cgdc.userData.PlusPowerBall (10);
	}
}
