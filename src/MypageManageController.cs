/*
 * Runs the my-page menu scene. Start fills the header counters, builds the first page of mission
 * icons, opens the first start-up popup that applies, and starts a coroutine that shows the energy
 * recovery countdown. Public handlers build sub-panels (character change, item change, mission
 * detail, shop, help) from the factories, parent them under Mypage/BackGround and slide them in
 * with iTween; the closing handlers write the choice into cgdc, save it through slMng, slide the
 * panels out and destroy them. A mission page change runs ExecPageMove, CompleteExecPageMove,
 * InitSelectMisisonList and CompleteExecPageMoveDisp in that order. currentPage, selContents and
 * the detail panel halves are the state these steps share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// rootView, sceneMng, slMng, loadXmlObj and loading are used here but not declared in this class.
/// rootView is only assigned in Start, so every method that parents or finds objects through it
/// needs Start to have run first.
/// </summary>
public class MypageManageController : CommonController
{
	#region NGUI Objs
	public GameObject headerContents;
	/// <summary>
	/// Replaced by a new panel on each CreateChgCharaContents call. ExecChangeUseChara destroys it
	/// half a second after sliding it out.
	/// </summary>
	public GameObject chgCharaContents;
	/// <summary>
	/// Replaced by a new panel on each CreateChgItemContents call. ExecChangeSetItem reads its icon
	/// lists and then destroys it.
	/// </summary>
	public GameObject chgItemContents;
	public GameObject shopContents;
	#endregion 

	/// <summary>
	/// Awake overwrites any value set in the Inspector with the component found on the scene object
	/// named CharacterGameDataController.
	/// </summary>
	public CharacterGameDataController	cgdc;

	/// <summary>
	/// The page of mission icons now under the Scroll View. InitSelectMisisonList replaces it on
	/// every page change, and MonitoringScrollViewPos reaches the Scroll View through its parent.
	/// </summary>
	private GameObject	selContents;
	/// <summary>
	/// Acts as the open-once guard for CreateDetailContents. Unity's overloaded == treats a
	/// destroyed object as null, so the guard lets a new panel open once the old one has been
	/// destroyed.
	/// </summary>
	private GameObject	detailContents;

	/// <summary>
	/// Set together with detailRight in CreateDetailContents. The detail-icon methods,
	/// ReleaseAllItemCursor and ExecChangeUseChara all read these two, so they need a detail panel
	/// to have been built.
	/// </summary>
	private GameObject 	detailLeft;
	private GameObject 	detailRight;

	/// <summary>
	/// Assigned in InitMissionPager. That method first runs when the first page finishes sliding
	/// in, and ExecPageMove and CompleteExecPageMove use both buttons after that.
	/// </summary>
	private GameObject	pagerLeft;
	private GameObject	pagerRight;

	private CommonPopupFactory	cpf;
	private MypageFactory		myf;

	/// <summary>
	/// One-based page number. Page 1 hides the left pager, and the first icon on a page has offset
	/// (currentPage - 1) * SELECT_MISSION_DISP_COUNT.
	/// </summary>
	private int 	currentPage;

	protected override void Awake()
	{
		base.Awake();

		// Each lookup is by object name, so the three named objects must already be active in the
		// scene when Awake runs, or Find returns null.
		cgdc = GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		myf = GameObject.Find("MypageFactory").gameObject.GetComponent<MypageFactory>();
		cpf = GameObject.Find("CommonPopupFactory").gameObject.GetComponent<CommonPopupFactory>();
	}

	void Start ()
	{
		Debug.Log("mypage start");

		// All later panels are found and parented by paths below this root, such as
		// Mypage/BackGround.
		rootView = GameObject.Find("MypageScene").gameObject;

		SoundManager.Instance.PlayBGM(Define.BGM_IDX_MAIN_MENU);

		// 開始時にはすべてを初期化してしまう
		currentPage = sceneMng.defSelectPage;
		// ヘッダ情報の初期化
		InitHeader();
		// ミッション選択部分
		InitSelectMisisonList(Define.PAGER_NEXT);

		// 初回起動時のみアナライズ画面へ遷移
		if(!cgdc.appleFlg)
			CreateAnalyzePopup();
		else
			CreateLoginBonusPopup();

		// Started by name so that ExecGoToMission and ExecGoToTitle can stop it with StopCoroutine
		// and the same string. The argument is the tick interval in seconds.
		StartCoroutine("DispRecoverEnergyTime",0.01f);
	
		// 真っ黒削除フォロー
		Invoke("InvokeDeleteBlackOut",1.0f);
	}

	/////////////////////////////////////////////////////////
	// ヘッダ部分
	/////////////////////////////////////////////////////////
	public void InitHeader()
	{
		// パワーボール関係
		headerContents.transform.FindChild("PbLabel").gameObject.GetComponent<UILabel>().text = cgdc.userData.powerBall.ToString();
		// エネルギー関係
		headerContents.transform.FindChild("EneCountLabel").gameObject.GetComponent<UILabel>().text = cgdc.userData.energy.ToString();

		// FreePB関係
		GameObject uaObj = GameObject.Find("UnityAdsManager").gameObject;
		// The ads manager is looked up by name on every call. The free power ball button is shown
		// only when an ad is ready, and it is hidden again otherwise, so calling InitHeader again
		// brings the button in line with ad availability.
		UnityAdsManager ua = uaObj.GetComponent<UnityAdsManager>();

		// 広告が再生可能かどうか
		if(ua.CheckAddReady())
		{
			// 動画が再生可能
			headerContents.transform.FindChild("GetPbFree").gameObject.SetActive(true);
			// モデルくっつける
			if(headerContents.transform.FindChild("GetPbFree").gameObject.GetComponent<MypagePowerBallFreeBtnView>() == null)
				headerContents.transform.FindChild("GetPbFree").gameObject.AddComponent<MypagePowerBallFreeBtnView>();
			// Init runs on every call, even when the component was already attached, so each
			// header refresh re-initialises the button.
			headerContents.transform.FindChild("GetPbFree").gameObject.GetComponent<MypagePowerBallFreeBtnView>().Init();
		}
		else
		{
			headerContents.transform.FindChild("GetPbFree").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows a confirmation with the granted count, adds that count to the power ball total and
	/// refreshes the header label. Saving comes last. For example, with 10 held and plusCnt 3, the
	/// label shows 13 and 13 is saved.
	/// </summary>
	public void CreateGetFreePbPopup(int plusCnt)
	{
		GameObject go = cpf.CreateFreePbPopupView();
		go.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
		go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		go.transform.FindChild("DetailContents/TextConfirm").gameObject.GetComponent<UILabel>().text = "パワーボールを" + plusCnt.ToString() + "個獲得しました";

		// パワーボールプラス
		cgdc.userData.PlusPowerBall((uint)plusCnt);
		// ヘッダー表示更新
		headerContents.transform.FindChild("PbLabel").gameObject.GetComponent<UILabel>().text = cgdc.userData.powerBall.ToString();

		// Saved after the in-memory total changes, so the stored data matches what the label
		// shows.
		slMng.SaveUserData();
	}

	/// <summary>
	/// The second step of the start-up chain. The popup appears only while serialFlg is unset;
	/// otherwise control passes straight on to the login bonus check.
	/// </summary>
	public void CreatePreRegistPopup()
	{
		Debug.Log("Pre");

		if(!cgdc.etcData.serialFlg)
		{
			SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);

			GameObject go = cpf.CreatePreRegPopupView();
			go.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
			go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.FindChild("Background").gameObject.SetActive(true);
			// Each of the three buttons gets its own targetId (1, 2 or 3), the same 0.2 s
			// duration, and the popup root, so the button can act on the whole popup.
			go.transform.FindChild("Background/Contents1/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().targetId = 1;
			go.transform.FindChild("Background/Contents1/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().dur = 0.2f;
			go.transform.FindChild("Background/Contents1/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().rootObj = go.gameObject;
			go.transform.FindChild("Background/Contents2/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().targetId = 2;
			go.transform.FindChild("Background/Contents2/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().dur = 0.2f;
			go.transform.FindChild("Background/Contents2/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().rootObj = go.gameObject;
			go.transform.FindChild("Background/Contents3/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().targetId = 3;
			go.transform.FindChild("Background/Contents3/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().dur = 0.2f;
			go.transform.FindChild("Background/Contents3/Background").gameObject.GetComponent<MypagePreRegWhiteBtnView>().rootObj = go.gameObject;

			
			Hashtable hash2 = new Hashtable();
			hash2.Add("islocal",true);
			hash2.Add("y",320);
			hash2.Add("time",0.2f);			
			hash2.Add("easetype",iTween.EaseType.spring);
			// islocal makes y 320 a position relative to the parent. The spring ease gives the
			// short overshoot on arrival.
			iTween.MoveTo(go.transform.FindChild("Background").gameObject,hash2);

		}
		else
		{
			CreateLoginBonusPopup();
		}
	}

	/// <summary>
	/// The last step of the chain. It shows the popup only while loginFlg is unset; otherwise
	/// nothing opens.
	/// </summary>
	public void CreateLoginBonusPopup()
	{
		if(!cgdc.etcData.loginFlg)
		{
			SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);

			GameObject go = cpf.CreateLoginBonusPopupView();
			go.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
			go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

				Hashtable hash2 = new Hashtable();
				hash2.Add("islocal",true);
				hash2.Add("y",0);
				hash2.Add("time",0.2f);			
				hash2.Add("easetype",iTween.EaseType.spring);
				// Only the Window child is tweened, to local y 0. The popup root itself stays at
				// the origin where it was placed.
				iTween.MoveTo(go.transform.FindChild("Window").gameObject,hash2);

		}
	}

	/// <summary>
	/// The first step of the start-up chain, reached from Start only while appleFlg is unset
	/// (otherwise Start goes straight to the login bonus). If analyzeFlg is already set, it falls
	/// through to CreatePreRegistPopup, which may fall through to CreateLoginBonusPopup. At most
	/// one popup opens per call.
	/// </summary>
	public void CreateAnalyzePopup()
	{
		if(!cgdc.etcData.analyzeFlg)
		{
			GameObject go = cpf.CreateAnalyzePopupView();
			go.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
			go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.FindChild("Background").gameObject.SetActive(true);
			go.transform.FindChild("Background/Contents1/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().targetId = 1;
			go.transform.FindChild("Background/Contents1/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().dur = 0.2f;
			go.transform.FindChild("Background/Contents1/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().rootObj = go.gameObject;
			go.transform.FindChild("Background/Contents2/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().targetId = 2;
			go.transform.FindChild("Background/Contents2/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().dur = 0.2f;
			go.transform.FindChild("Background/Contents2/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().rootObj = go.gameObject;
			go.transform.FindChild("Background/Contents3/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().targetId = 3;
			go.transform.FindChild("Background/Contents3/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().dur = 0.2f;
			go.transform.FindChild("Background/Contents3/Background").gameObject.GetComponent<MypageAnalyzeWhiteBtnView>().rootObj = go.gameObject;

			
			Hashtable hash2 = new Hashtable();
			hash2.Add("islocal",true);
			hash2.Add("y",320);
			hash2.Add("time",0.2f);			
			hash2.Add("easetype",iTween.EaseType.spring);
			iTween.MoveTo(go.transform.FindChild("Background").gameObject,hash2);
		}
		else
		{
			CreatePreRegistPopup();
		}
	}

	/// <summary>
	/// Sends the sex and age answers through Client. It then grants one of every item in the active
	/// and passive item lists: an unowned item gets a new record with count 1, and an owned one is
	/// incremented, so a count of 2 becomes 3.
	/// </summary>
	public void HttpSetUserAnalyze(int sex,int age)
	{
		Debug.Log("sex:" + sex + " age:" + age);
		Client.GetInstance().SetAnswerAnalyze(sex,age);
		Dictionary<int,CommonItemData> commonItemList = loadXmlObj.GetCommonItemInfoList(Define.ITEM_TYPE_ACTIVE);
		foreach(KeyValuePair<int,CommonItemData> kvp in commonItemList)
		{
			// The item is fetched again by id, and the new holding record copies its id and type.
			CommonItemData item = loadXmlObj.GetCommonItemInfo(kvp.Value.itemId);
			if(cgdc.GetHasItemDataByItemId(kvp.Value.itemId) == null)
			{
				CommonHasItemData hasItem = new CommonHasItemData();
				hasItem.itemId 		= item.itemId;
				hasItem.itemType	= item.itemType;
				hasItem.hasCount	= 1;
				cgdc.SetHasItemData(kvp.Value.itemId,hasItem);
			}
			else
			{
				cgdc.IncreaseHasItemData(kvp.Value.itemId,1);
			}
		}

		Dictionary<int,CommonItemData> commonItemList2 = loadXmlObj.GetCommonItemInfoList(Define.ITEM_TYPE_PASSIVE);
		foreach(KeyValuePair<int,CommonItemData> kvp in commonItemList2)
		{
			CommonItemData item = loadXmlObj.GetCommonItemInfo(kvp.Value.itemId);
			if(cgdc.GetHasItemDataByItemId(kvp.Value.itemId) == null)
			{
				CommonHasItemData hasItem = new CommonHasItemData();
				hasItem.itemId 		= item.itemId;
				hasItem.itemType	= item.itemType;
				hasItem.hasCount	= 1;
				cgdc.SetHasItemData(kvp.Value.itemId,hasItem);
			}
			else
			{
				cgdc.IncreaseHasItemData(kvp.Value.itemId,1);
			}
		}		
		// A single save after both loops covers every granted item.
		slMng.SaveHasItemData();
	}

	/////////////////////////////////////////////////////////
	// ボタン用
	/////////////////////////////////////////////////////////

	// キャラ変更関係
	public void CreateChgCharaContents()
	{
		// Builds a fresh panel on every call and places it at the origin under BackGround. The two
		// windows start wherever the factory prefab puts them and are tweened to 0.
		chgCharaContents = myf.CreateMypageChgCharaContents();
		chgCharaContents.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
		chgCharaContents.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		chgCharaContents.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

		GameObject charaWin 	= chgCharaContents.transform.FindChild("GrayLayer/HorizontalLine").gameObject;
		GameObject titleWin		= chgCharaContents.transform.FindChild("GrayLayer/VerticalLine").gameObject;

		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);

		Hashtable hash = new Hashtable();
		hash.Add("islocal",true);
		hash.Add("x",0);
		hash.Add("time",0.3f);			
		hash.Add("easetype",iTween.EaseType.spring);
		Hashtable hash2 = new Hashtable();
		hash2.Add("islocal",true);
		hash2.Add("y",0);
		hash2.Add("time",0.3f);			
		// Only the vertical window's tween has a completion callback. CompleteCharaScrollMove gets
		// that window as its argument and attaches the scroll and cursor components once the slide
		// ends.
		hash2.Add("oncomplete","CompleteCharaScrollMove");
		hash2.Add("oncompletetarget",gameObject);
		hash2.Add("oncompleteparams",titleWin);
		hash2.Add("easetype",iTween.EaseType.spring);
		iTween.MoveTo(charaWin,hash);
		iTween.MoveTo(titleWin,hash2);
	}

	// アイテム変更
	public void CreateChgItemContents()
	{
		// The item lists are filled by InitChgItemList before the slide-in, so the icons already
		// show their state while moving.
		chgItemContents = myf.CreateMypageChgItemContents();
		chgItemContents.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
		chgItemContents.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		chgItemContents.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

		GameObject pasWin 		= chgItemContents.transform.FindChild("GrayLayer/PassiveList").gameObject;
		GameObject actWin		= chgItemContents.transform.FindChild("GrayLayer/ActiveList").gameObject;

		InitChgItemList(pasWin,actWin);

		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);

		Hashtable hash = new Hashtable();
		hash.Add("islocal",true);
		hash.Add("x",0);
		hash.Add("time",0.2f);			
		hash.Add("easetype",iTween.EaseType.spring);

		Hashtable hash2 = new Hashtable();
		hash2.Add("islocal",true);
		hash2.Add("x",0);
		hash2.Add("time",0.2f);
		hash2.Add("easetype",iTween.EaseType.spring);
		// Both lists move to local x 0 over 0.2 s with spring easing, one tween for each window.
		iTween.MoveTo(pasWin,hash);
		iTween.MoveTo(actWin,hash2);
	}

	// 詳細
	public void CreateDetailContents(int mId)
	{
		// Returns at once if a detail panel is still alive, so repeated taps build only one panel.
		if(detailContents != null)
			return;

		// The loading overlay stays on for the whole synchronous build and is turned off before
		// the slide-in starts.
		loading.SetActive(true);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);

		detailContents = myf.CreateMypageDetailContents();
		detailContents.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
		detailContents.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		detailContents.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		// These must be assigned before the InitDetail calls below, since all of them find their
		// targets through detailLeft or detailRight.
		detailLeft			= detailContents.transform.FindChild("GrayLayer/LeftDetail").gameObject;
		detailRight			= detailContents.transform.FindChild("GrayLayer/RightDetail").gameObject;

		// パラメータセット、ボタン効果
		CommonMissionData cmData = loadXmlObj.GetCommonMissionData(mId);

		Debug.Log("atlasname:" + cmData.atlasName);

		InitDetailItemIcon();
		InitDetailItemArrow();
		InitDetailCharaIcon();
		InitDetailThumbnail(mId,cmData);

		// ボタン
		GameObject backBtn = detailContents.transform.FindChild("GrayLayer/RightDetail/BackBtn").gameObject;
		// Added without an existence check. This holds only because the panel was freshly made
		// above.
		backBtn.AddComponent<MypageDetailBackBtnView>();
		GameObject startBtn = detailContents.transform.FindChild("GrayLayer/RightDetail/StartBtn").gameObject;
		// With no energy left, the start button's collider is disabled and the NotEnough marker is
		// shown. Otherwise the button gets a component initialised with this mission id.
		if(cgdc.userData.energy <= 0)
		{
			startBtn.GetComponent<BoxCollider2D>().enabled = false;
			startBtn.transform.FindChild("NotEnough").gameObject.SetActive(true);
		}
		else
		{
			startBtn.AddComponent<MypageGoToMissionBtnView>();
			startBtn.GetComponent<MypageGoToMissionBtnView>().Init(mId);
		}

		// ローディング除去
		loading.SetActive(false);

		GameObject leftWin 		= detailContents.transform.FindChild("GrayLayer/LeftDetail").gameObject;
		GameObject rightWin		= detailContents.transform.FindChild("GrayLayer/RightDetail").gameObject;
		Hashtable hash = new Hashtable();
		hash.Add("islocal",true);
		hash.Add("x",0);
		hash.Add("time",0.2f);			
		hash.Add("easetype",iTween.EaseType.spring);
		iTween.MoveTo(leftWin,hash);
		// The same settings table drives both halves to local x 0 together.
		iTween.MoveTo(rightWin,hash);
	}

	// ショップの作成
	public void CreateShopContents()
	{
		// The shop button's collider is disabled so the shop cannot be opened twice; it is not
		// re-enabled anywhere in this class.
		headerContents.transform.FindChild("ShopButton").gameObject.GetComponent<BoxCollider2D>().enabled = false;

		// Any open detail, item-change or character-change panel is found by its child name under
		// BackGround and destroyed before the shop is built.
		if(rootView.transform.FindChild("Mypage/BackGround/DetailContents") != null)
		{
			Destroy(rootView.transform.FindChild("Mypage/BackGround/DetailContents").gameObject);
		}

		if(rootView.transform.FindChild("Mypage/BackGround/ChgItemContents") != null)
		{
			Destroy(rootView.transform.FindChild("Mypage/BackGround/ChgItemContents").gameObject);
		}

		if(rootView.transform.FindChild("Mypage/BackGround/ChgCharaContents") != null)
		{
			Destroy(rootView.transform.FindChild("Mypage/BackGround/ChgCharaContents").gameObject);
		}

		shopContents = myf.CreateShopContents();
		shopContents.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
		shopContents.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		shopContents.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

		GameObject topWin		= shopContents.transform.FindChild("TopContents").gameObject;

		// The close component is attached at runtime to the cancel button inside the shop's top
		// window.
		topWin.transform.FindChild("CancelBtn").gameObject.AddComponent<MypageShopCloseModel>();

		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);

		Hashtable hash2 = new Hashtable();
		hash2.Add("islocal",true);
		// The top window drops to local y -30 instead of 0.
		hash2.Add("y",-30);
		hash2.Add("time",0.2f);			
		hash2.Add("easetype",iTween.EaseType.spring);
		iTween.MoveTo(topWin,hash2);
	}

	// ヘルプポップアップ作成
	public void CreateHelpPopup()
	{
		// The help popup has no tween or guard, so each call adds another copy under BackGround.
		GameObject go = myf.CreateMypageHelp();
		go.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
		go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);
	}

	/////////////////////////////////////////////////////////
	// スクロール画面の処理
	/////////////////////////////////////////////////////////
	public void ExecPageMove(int direction)
	{
		// The pager buttons are disabled and hidden until the new page has slid in. PAGER_PREV
		// moves the current page one screen width to the right and lowers currentPage by one;
		// PAGER_NEXT moves it left and raises the page by one. Any other value moves nothing and
		// leaves the page as it is.
		SoundManager.Instance.PlaySE(Define.SE_IDX_STAGE_NEXT);

		// ページャー用ボタンを無効化
		pagerLeft.GetComponent<BoxCollider2D>().enabled = false;
		pagerRight.GetComponent<BoxCollider2D>().enabled = false;

		pagerLeft.SetActive(false);
		pagerRight.SetActive(false);

		// Drag monitoring stops while the tween runs, so a scroll position past the threshold
		// cannot start a second move.
		StopCoroutine("MonitoringScrollViewPos");
		float distance = 0.0f;
		// 過去へカレントページを移動
		if(direction == Define.PAGER_PREV)
		{
			distance = Define.SCREEN_WIDTH_PIXEL;
			currentPage--;
		}
		else if(direction == Define.PAGER_NEXT)
		{
			distance = -Define.SCREEN_WIDTH_PIXEL;
			currentPage++;
		}

		Hashtable hash2 = new Hashtable();
		hash2.Add("islocal",true);
		hash2.Add("x",distance);
		hash2.Add("time",0.5f);			
		hash2.Add("oncomplete","CompleteExecPageMove");
		hash2.Add("oncompletetarget",gameObject);
		hash2.Add("oncompleteparams",direction);
		// When the old page has slid off, CompleteExecPageMove gets the direction and builds the
		// next page on the side it should enter from.
		iTween.MoveTo(selContents,hash2);
	}

	/////////////////////////////////////////////////////////
	// アイテム関係の処理
	/////////////////////////////////////////////////////////

	// アイテムカーソルの排除
	public void ReleaseAllItemCursor()
	{
		// 装備アクティブアイテム
		GameObject actIcon = detailRight.transform.FindChild("ItemWindow/ActiveIcon").gameObject;
		// Needs an open detail panel. Each equipped active icon that has an ItemIconCursor child
		// loses it and has actFlg cleared; the passive loop below does the same.
		foreach (Transform child in actIcon.transform)
		{
			if(child.gameObject.transform.FindChild("ItemIconCursor") != null)
			{
				Destroy(child.gameObject.transform.FindChild("ItemIconCursor").gameObject);
				child.gameObject.GetComponent<MypageItemDispExplanationView>().actFlg = false;
			}
		}

		// 装備パッシブアイテム
		GameObject pasIcon = detailRight.transform.FindChild("ItemWindow/PassiveIcon").gameObject;
		foreach (Transform child in pasIcon.transform)
		{
			if(child.gameObject.transform.FindChild("ItemIconCursor") != null)
			{
				Destroy(child.gameObject.transform.FindChild("ItemIconCursor").gameObject);
				child.gameObject.GetComponent<MypageItemDispExplanationView>().actFlg = false;
			}
		}

	}

	// 装備変更
	public void ExecChangeSetItem()
	{
		// いったん消去
		cgdc.ResetCharaActiveItem();
		// Both equipped lists are cleared first, then rebuilt from the icons marked isSet. Slots
		// are packed in child order: if only the second and fifth passive icons are set, they fill
		// passive slots 0 and 1.
		cgdc.ResetCharaPassiveItem();

		GameObject pasWin 	= chgItemContents.transform.FindChild("GrayLayer/PassiveList").gameObject;
		GameObject actWin	= chgItemContents.transform.FindChild("GrayLayer/ActiveList").gameObject;

		// パッシブアイテムについて
		GameObject grPas1 = pasWin.transform.FindChild("BgWindow/IconList").gameObject;
		int pasCnt = 0;
		foreach(Transform child in grPas1.transform)
		{
			if(child.gameObject.GetComponent<MypageChgItemIconView>().isSet)
			{
				CommonItemData item = loadXmlObj.GetCommonItemInfo(child.gameObject.GetComponent<MypageChgItemIconView>().itemId);
				Debug.Log("i:" + item.itemName);
				cgdc.SetCharaPassiveItem(pasCnt,item);
				pasCnt++;
			}
		}

		// アクティブアイテムについて
		GameObject grAct1 = actWin.transform.FindChild("BgWindow/IconList").gameObject;
		int actCnt = 0;
		foreach(Transform child in grAct1.transform)
		{
			if(child.gameObject.GetComponent<MypageChgItemIconView>().isSet)
			{
				CommonItemData item = loadXmlObj.GetCommonItemInfo(child.gameObject.GetComponent<MypageChgItemIconView>().itemId);
				Debug.Log("i:" + item.itemName);
				cgdc.SetCharaActiveItem(actCnt,item);
				actCnt++;
			}
		}

		// Both equipment sets are saved before the detail icons are redrawn from the same
		// in-memory data.
		slMng.SaveSetActItemData();
		slMng.SaveSetPasItemData();

		// Needs the detail panel that is still open behind the item-change panel, because
		// InitDetailItemIcon writes through detailRight.
		InitDetailItemIcon();

		// 画面上カーソル排除
		if(GameObject.Find("ItemIconCursor") != null)
			Destroy(GameObject.Find("ItemIconCursor").gameObject);

		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);

		// 装備を簡易詳細画面に戻す
		Hashtable hash = new Hashtable();
		hash.Add("islocal",true);
		hash.Add("x",-Define.SCREEN_WIDTH_PIXEL);
		hash.Add("time",0.2f);			
		hash.Add("easetype",iTween.EaseType.spring);
		Hashtable hash2 = new Hashtable();
		hash2.Add("islocal",true);
		hash2.Add("x",Define.SCREEN_WIDTH_PIXEL);
		hash2.Add("time",0.2f);
		hash2.Add("easetype",iTween.EaseType.spring);
		iTween.MoveTo(pasWin,hash);
		iTween.MoveTo(actWin,hash2);
		// The delay of 0.5 s outlasts the 0.2 s slide-out, so the windows finish moving before
		// they are removed.
		Destroy(chgItemContents,0.5f);
	}

	/////////////////////////////////////////////////////////
	// ミッション・タイトル画面への遷移
	/////////////////////////////////////////////////////////
	public void ExecGoToMission(int mId)
	{
		// The order matters for the save at the end. Energy is spent, the equipped item counts are
		// reduced and the interrupted mission id is set before SaveAllData, so the saved data
		// already reflects the departure.
		SoundManager.Instance.StopBGM();

		StopCoroutine("DispRecoverEnergyTime");

		sceneMng.mIdPlan = mId;

		// エネルギーを減らし最終更新時間を記録
		cgdc.userData.SubEnergy(1);
		// アイテムを減らす
		cgdc.SubHasItemForSetPasItem();
		cgdc.SubHasItemForSetActItem();
		// 中断を設定
		cgdc.etcData.interruptMid = mId;

		// 画面処理
		sceneMng.BlackFadeOut(Define.SCENE_NO_MISSION);
		// データ保存
		slMng.SaveAllData();
	}

	public void ExecGoToTitle()
	{
		StopCoroutine("DispRecoverEnergyTime");

		// Setting mIdPlan to 0 clears any planned mission before the fade to the title scene.
		sceneMng.mIdPlan = 0;
		sceneMng.BlackFadeOut(Define.SCENE_NO_TITLE);
		slMng.SaveAllData();
	}

	/////////////////////////////////////////////////////////
	// キャラ切り替えの処理
	/////////////////////////////////////////////////////////
	public void ExecChangeUseChara(int cId)
	{
		Debug.Log("cId:" + cId);
		// The new active character is saved before InitDetailCharaIcon, which reads the active
		// character back from cgdc.
		cgdc.SetHasCharaDataActive(cId);
		slMng.SaveHasCharaData();
		InitDetailCharaIcon();

		// キャラ変更画面に戻す
		GameObject charaWin 	= chgCharaContents.transform.FindChild("GrayLayer/HorizontalLine").gameObject;
		GameObject titleWin		= chgCharaContents.transform.FindChild("GrayLayer/VerticalLine").gameObject;
		Hashtable hash = new Hashtable();
		hash.Add("islocal",true);
		hash.Add("x",-Define.SCREEN_WIDTH_PIXEL);
		hash.Add("time",0.3f);			
		hash.Add("easetype",iTween.EaseType.spring);
		Hashtable hash2 = new Hashtable();
		hash2.Add("islocal",true);
		hash2.Add("y",Define.SCREEN_HEIGHT_PIXEL);
		hash2.Add("time",0.3f);			
		hash2.Add("easetype",iTween.EaseType.spring);
		iTween.MoveTo(charaWin,hash);
		iTween.MoveTo(titleWin,hash2);
		// Destroyed after the 0.3 s slide-out, which is allowed 0.5 s.
		Destroy(chgCharaContents,0.5f);

		// 装備アイテムの装備解除判定
		CommonCharacterData charaData = loadXmlObj.GetCommonCharacterDataFromHeroId(cId);
		bool releaseFlg = false;
		// All equipped passives are released if any one of them has the same item id as the new
		// character's own passive, or the same effectId. For example, a character whose passive is
		// item 12 releases everything when item 12 is equipped. A character passive of 0 only
		// matches through the id test, since the effect test needs a non-null item.
		foreach(KeyValuePair<int,CommonItemData> kvp in cgdc.charaSetPasItem)
		{
			if(charaData.passive == kvp.Value.itemId)
			{
				releaseFlg = true;
				break;
			}

			CommonItemData item = loadXmlObj.GetCommonItemInfo(charaData.passive);
			if(item != null && item.effectId == kvp.Value.effectId)
			{
				releaseFlg = true;
				break;
			}
		}

		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);

		if(releaseFlg)
		{
			// Removes the slot keys 0 to 5 from the passive map, which clears every slot in that
			// range. The save follows.
			for(int i = 0;i < 6;i++)
				cgdc.charaSetPasItem.Remove(i);
			slMng.SaveSetPasItemData();

			// 詳細見たアイテムを全部初期化
			GameObject pasIcon = detailRight.transform.FindChild("ItemWindow/PassiveIcon").gameObject;
			// The detail panel's passive icons are put back to the empty sprite, with the
			// empty-icon handler in place of the explanation handler.
			foreach(Transform child in pasIcon.transform)
			{
				if(child.gameObject.GetComponent<MypageItemDispExplanationView>() != null)
				{
					child.GetComponent<UISprite>().spriteName = "item_icon_noset";
					Destroy(child.gameObject.GetComponent<MypageItemDispExplanationView>());
					child.gameObject.AddComponent<MypageDetailEmptyIconView>();
				}
			}

			GameObject go = cpf.CreateChgCharaNoticePopupView();
			go.transform.parent = rootView.transform.FindChild("Mypage/BackGround").gameObject.transform;
			go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);
		}
	}

	/////////////////////////////////////////////////////////
	// コールバック
	/////////////////////////////////////////////////////////

	// スクロール後のカレント値修正処理
	private void CompleteExecPageMove(int d)
	{
		// 今まであったものを消去
		Destroy(selContents);
		// 新しいページを生成
		InitSelectMisisonList(d);

		// コンポーネントを活性化
		pagerLeft.GetComponent<BoxCollider2D>().enabled = true;
		// The collider is re-enabled here, but the pager objects stay hidden until
		// InitMissionPager runs after the new page finishes sliding in.
		pagerRight.GetComponent<BoxCollider2D>().enabled = true;
	}

	// スクロール後表示確定処理
	private void CompleteExecPageMoveDisp()
	{
		// The Scroll View is reset to its origin and zero clip offset, so a drag left over from
		// the last page cannot trip the page-move threshold. Monitoring then restarts with a 0.2 s
		// tick.
		InitMissionPager();
		rootView.transform.FindChild("Mypage/BackGround/MainContents/Scroll View").gameObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		rootView.transform.FindChild("Mypage/BackGround/MainContents/Scroll View").gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0.0f,0.0f);
		StartCoroutine("MonitoringScrollViewPos",0.2f);
	}

	// キャラスクロールが終わった
	private void CompleteCharaScrollMove(GameObject obj)
	{
		// obj is the vertical window passed from CreateChgCharaContents. The scroll and cursor
		// components are attached only after its slide ends, and the cursor starts on the active
		// character's heroId.
		Debug.Log("scroll move complete:" + obj.name);
		// エンベッド
		obj.transform.FindChild("CharaScrollView").gameObject.AddComponent<MypageCharaSelectScrollView>();
		// 選択左右カーソルのリンク		
		obj.transform.transform.parent.gameObject.transform.FindChild("HorizontalLine/CharaCursor").gameObject.AddComponent<MypageCharaCursorView>();
		obj.transform.transform.parent.gameObject.transform.FindChild("HorizontalLine/CharaCursor").gameObject.GetComponent<MypageCharaCursorView>().charaId = cgdc.GetHasCharaDataActive().heroId;

		// clipping開始
		obj.transform.FindChild("CharaScrollView").gameObject.AddComponent<UIPanel>().clipSoftness = new Vector2(0.0f,0.0f);
	}

	/////////////////////////////////////////////////////////
	// インスタンス生成
	/////////////////////////////////////////////////////////

	// ミッションギミックアイコン生成
	private void InitGimmickIcon(GameObject gObj,CommonMissionData mData)
	{
		// 開始点計算
		float pos = -220.0f;
		// Icons are laid out left to right from x -220 in steps of 73. With three gimmick types,
		// they sit at -220, -147 and -74.
		foreach(int gId in mData.gimmickType)
		{
			GameObject gmObj = myf.CreateMypageGimmickIcon(gId);
			gmObj.transform.parent = gObj.transform;
			gmObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			gmObj.transform.localPosition = new Vector3(pos,0.0f,0.0f);
			// 73ずつずらす
			pos+=73.0f;
		}
	}

	// ミッションのサムネイル
	private void InitMissionThumbmnail(int mId,GameObject parentObj)
	{
		// The factory builds the whole mission object, but only its two children named mId_1 and
		// mId_2 are kept; for mission 7 those are 7_1 and 7_2. They are moved onto parentObj
		// before the end of the frame, when Unity carries out the Destroy of the wrapper, so they
		// survive it.
		GameObject g = myf.CreateMypageMissionParts(mId);
		g.transform.parent = parentObj.transform;

		GameObject MissionChildren1 = g.transform.FindChild(mId.ToString() + "_1").gameObject;
		GameObject MissionChildren2 = g.transform.FindChild(mId.ToString() + "_2").gameObject;

		Destroy(g);

		MissionChildren1.transform.parent = parentObj.transform;
		MissionChildren2.transform.parent = parentObj.transform;

		// Each half is shown at 0.4 scale, placed 228 units left or right of the centre and 25
		// units down.
		MissionChildren1.transform.localScale = new Vector3(0.4f,0.4f);
		MissionChildren2.transform.localScale = new Vector3(0.4f,0.4f);

		MissionChildren1.transform.localPosition = new Vector3(-228.0f,-25.0f);
		MissionChildren2.transform.localPosition = new Vector3(228.0f,-25.0f);

		foreach(Transform child in MissionChildren1.transform)
		{
			// Each child moves to layer 5, Unity's built-in UI layer, and loses its gimmick and
			// block-wall components, so the thumbnail is display-only.
			child.gameObject.layer = 5;
			if(child.gameObject.GetComponent<MissionGimmickModel>() != null)
				Destroy(child.gameObject.GetComponent<MissionGimmickModel>());

			if(child.gameObject.GetComponent<MissionBlockWallView>() != null)
				Destroy(child.gameObject.GetComponent<MissionBlockWallView>());
		}

		foreach(Transform child in MissionChildren2.transform)
		{
			child.gameObject.layer = 5;
			if(child.gameObject.GetComponent<MissionGimmickModel>() != null)
				Destroy(child.gameObject.GetComponent<MissionGimmickModel>());

			if(child.gameObject.GetComponent<MissionBlockWallView>() != null)
				Destroy(child.gameObject.GetComponent<MissionBlockWallView>());
		}
	}

	// 詳細のサムネイル
	private void InitDetailThumbnail(int missionId,CommonMissionData mData)
	{
		GameObject topWin 		= detailLeft.transform.FindChild("Thumbnail/ScreenShot").gameObject;
		// The atlas prefab is loaded from Resources/Atlas/ by the mission's atlas name. The three
		// background sprites are named from layerName with the suffixes _stage_0, _stage_1 and
		// _stage_2.
		GameObject atlasObj 	= Resources.Load("Atlas/" + mData.atlasName,typeof(GameObject)) as GameObject;
		topWin.transform.FindChild("Bg1").gameObject.GetComponent<UISprite> ().atlas = atlasObj.GetComponent<UIAtlas>();
		topWin.transform.FindChild("Bg1").gameObject.GetComponent<UISprite> ().spriteName = mData.layerName + "_stage_0";
		topWin.transform.FindChild("Bg2").gameObject.GetComponent<UISprite> ().atlas = atlasObj.GetComponent<UIAtlas>();		
		topWin.transform.FindChild("Bg2").gameObject.GetComponent<UISprite> ().spriteName = mData.layerName + "_stage_1";
		topWin.transform.FindChild("Bg2").gameObject.GetComponent<UISprite> ().type = UIBasicSprite.Type.Tiled;

		UISpriteData sd = topWin.transform.FindChild("Bg2").gameObject.GetComponent<UISprite> ().GetAtlasSprite();
		UIRect rect = topWin.transform.FindChild("Bg2").gameObject.GetComponent<UIRect>();
		// SetRect can move the widget, so its position is saved before the call and restored
		// afterwards, and only the size changes: screen width by the sprite's own height.
		Vector3 pos = rect.transform.localPosition;
		rect.SetRect(0.0f,0.0f,Define.SCREEN_WIDTH_PIXEL,sd.height);
		rect.transform.localPosition = pos;

		topWin.transform.FindChild("Bg3").gameObject.GetComponent<UISprite> ().atlas = atlasObj.GetComponent<UIAtlas>();		
		topWin.transform.FindChild("Bg3").gameObject.GetComponent<UISprite> ().spriteName = mData.layerName + "_stage_2";
		InitMissionThumbmnail(missionId,topWin);
		InitGimmickIcon(topWin.transform.FindChild("GimmickIcons").gameObject,mData);		
	}

	// 詳細のキャラアイコン
	private void InitDetailCharaIcon()
	{
		// Reads the active character from cgdc each time, so after ExecChangeUseChara the panel
		// shows the new character.
		CommonHasCharacterData charaData 	= cgdc.GetHasCharaDataActive();
		Debug.Log("actchara:" + charaData.heroId);
		CommonCharacterData cData			= loadXmlObj.GetCommonCharacterDataFromHeroId(charaData.heroId);

		GameObject topWin 		= detailLeft.transform.FindChild("CharacterSelectWindow").gameObject;
		// The hero id is padded to two digits, so hero 3 uses the sprite charaicon_03.
		topWin.transform.FindChild("CharaIcon").gameObject.GetComponent<UISprite>().spriteName  = "charaicon_" + string.Format("{0:D2}",cData.heroId);
		topWin.transform.FindChild("CharacterTextWindow/TextContents/Name").gameObject.GetComponent<UILabel>().text = cData.heroName;
		topWin.transform.FindChild("CharacterTextWindow/TextContents/Explanation").gameObject.GetComponent<UILabel>().text = cData.explanation;

		// A passive id of 0 means the character has no special effect. Then the label reads none
		// and the icon sprite is hidden.
		if(cData.passive != 0)
		{
			CommonItemData itemData = loadXmlObj.GetCommonItemInfo(cData.passive);
			topWin.transform.FindChild("CharacterTextWindow/TextContents/Passive").gameObject.GetComponent<UILabel>().text = "特殊効果：      " + itemData.itemName;
			topWin.transform.FindChild("CharacterTextWindow/TextContents/Passive/Sprite").gameObject.SetActive(true);			

			GameObject atlasObj = Resources.Load("Atlas/" + itemData.atlasName,typeof(GameObject)) as GameObject;
			topWin.transform.FindChild("CharacterTextWindow/TextContents/Passive/Sprite").gameObject.GetComponent<UISprite> ().atlas = atlasObj.GetComponent<UIAtlas>();
			topWin.transform.FindChild("CharacterTextWindow/TextContents/Passive/Sprite").gameObject.GetComponent<UISprite> ().spriteName = "item_icon_" + itemData.itemId;
		}
		else
		{
			topWin.transform.FindChild("CharacterTextWindow/TextContents/Passive").gameObject.GetComponent<UILabel>().text = "特殊効果：    なし";
			topWin.transform.FindChild("CharacterTextWindow/TextContents/Passive/Sprite").gameObject.SetActive(false);
		}

		// The tap handler is added only once; later refreshes keep the existing component and its
		// settings.
		if(topWin.transform.FindChild("CharaIcon").gameObject.GetComponent<CommonBtnWhiteView>() == null)
		{
			topWin.transform.FindChild("CharaIcon").gameObject.AddComponent<CommonBtnWhiteView>();
			topWin.transform.FindChild("CharaIcon").gameObject.GetComponent<CommonBtnWhiteView>().cbNo = Define.BTN_CB_SELECT_CHARACTER;
			topWin.transform.FindChild("CharaIcon").gameObject.GetComponent<CommonBtnWhiteView>().dur = 0.15f;
		}
	}

	// 詳細の装備アイテムの左右矢印（クリックイベント）
	private void InitDetailItemArrow()
	{
		// Added without an existence check, so this suits a freshly built detail panel.
		detailRight.transform.FindChild("ItemWindow/ItemArrowLeft").gameObject.AddComponent<MypageDetailItemArrowView>();
		detailRight.transform.FindChild("ItemWindow/ItemArrowRight").gameObject.AddComponent<MypageDetailItemArrowView>();
	}

	// 詳細の装備アイテム
	private void InitDetailItemIcon()
	{
		// アクティブアイテム
		GameObject actIconWin 	= detailRight.transform.FindChild("ItemWindow/ActiveIcon").gameObject;
		foreach (Transform child in actIconWin.transform)
		{
			child.gameObject.GetComponent<UISprite>().spriteName = "item_icon_noset";

			// もしついていたら除去
			if(child.gameObject.GetComponent<MypageItemDispExplanationView>() != null)
				Destroy(child.gameObject.GetComponent<MypageItemDispExplanationView>());

			// もしついていたら除去
			if(child.gameObject.GetComponent<MypageDetailEmptyIconView>() != null)
				Destroy(child.gameObject.GetComponent<MypageDetailEmptyIconView>());

			// Each icon's tag holds its slot index and must parse as an integer. An active slot
			// whose held count has dropped to 0 or below is cleared to null before drawing.
			int idx = int.Parse(child.gameObject.tag);
			// もし持ってなかったら消去
			if(cgdc.charaSetActItem[idx] != null)
			{
				CommonHasItemData item = cgdc.GetHasItemData(cgdc.charaSetActItem[idx].itemId);
				if(item.hasCount <= 0)
				{
					cgdc.charaSetActItem[idx] = null;
				}
			}
				
			// Empty slots get the empty-icon handler. Filled slots load the item's atlas, show
			// item_icon_ plus the id, and attach an explanation view that writes into ItemText.
			if(cgdc.charaSetActItem[int.Parse(child.gameObject.tag)] == null)
			{
				child.gameObject.AddComponent<MypageDetailEmptyIconView>();
			}
			else
			{
				Destroy(child.gameObject.GetComponent<MypageDetailEmptyIconView>());
				Debug.Log("item_icon_" + cgdc.charaSetActItem[int.Parse(child.gameObject.tag)].itemId);
				GameObject atlasObj = Resources.Load("Atlas/" + cgdc.charaSetActItem[int.Parse(child.gameObject.tag)].atlasName,typeof(GameObject)) as GameObject;
				child.gameObject.GetComponent<UISprite>().atlas = atlasObj.GetComponent<UIAtlas>();
				child.gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + cgdc.charaSetActItem[int.Parse(child.gameObject.tag)].itemId;

				CommonItemData itemData = loadXmlObj.GetCommonItemInfo(cgdc.charaSetActItem[int.Parse(child.gameObject.tag)].itemId);
				child.gameObject.AddComponent<MypageItemDispExplanationView>().Init(itemData,detailRight.transform.FindChild("ItemWindow/ItemText").gameObject);
			}
		}

		// パッシブアイテム
		GameObject pasIconWin 	= detailRight.transform.FindChild("ItemWindow/PassiveIcon").gameObject;
		foreach (Transform child in  pasIconWin.transform)
		{
			child.gameObject.GetComponent<UISprite>().spriteName = "item_icon_noset";
			// もしついていたら除去
			if(child.gameObject.GetComponent<MypageItemDispExplanationView>() != null)
				Destroy(child.gameObject.GetComponent<MypageItemDispExplanationView>());

			// もしついていたら除去
			if(child.gameObject.GetComponent<MypageDetailEmptyIconView>() != null)
				Destroy(child.gameObject.GetComponent<MypageDetailEmptyIconView>());

			// Passive slots live in a keyed map. An item that is no longer held is unequipped by
			// item id, and ContainsKey below then decides whether the slot is drawn as empty.
			int idx = int.Parse(child.gameObject.tag);
			if(cgdc.charaSetPasItem.ContainsKey(idx))
			{
				// もし持ってなかったら消去
				CommonHasItemData item = cgdc.GetHasItemData(cgdc.charaSetPasItem[idx].itemId);
				if(item.hasCount <= 0)
				{
					// まだセットしているかの判定
					CommonItemData equipItem = cgdc.GetCharaPassiveItemByItemId(cgdc.charaSetPasItem[idx].itemId);
					if(equipItem != null)
					{
						cgdc.ResetCharaPassiveItemByItemId(cgdc.charaSetPasItem[idx].itemId); 
					}
				}
			}

			if(!cgdc.charaSetPasItem.ContainsKey(idx))
			{
				child.gameObject.AddComponent<MypageDetailEmptyIconView>();
			}
			else
			{
				Debug.Log("item_icon_" + cgdc.charaSetPasItem[idx].itemId);
				Destroy(child.gameObject.GetComponent<MypageDetailEmptyIconView>());
				GameObject atlasObj = Resources.Load("Atlas/" + cgdc.charaSetPasItem[idx].atlasName,typeof(GameObject)) as GameObject;
				child.gameObject.GetComponent<UISprite>().atlas = atlasObj.GetComponent<UIAtlas>();
				child.gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + cgdc.charaSetPasItem[idx].itemId;

				CommonItemData itemData = loadXmlObj.GetCommonItemInfo(cgdc.charaSetPasItem[idx].itemId);
				child.gameObject.AddComponent<MypageItemDispExplanationView>().Init(itemData,detailRight.transform.FindChild("ItemWindow/ItemText").gameObject);
			}
		}

		// The change-equipment button gets its tap handler only once, however often the icons are
		// redrawn.
		GameObject chgBtn 		= detailRight.transform.FindChild("ItemWindow/ChangeEquipBtn").gameObject;
		if(chgBtn.GetComponent<CommonBtnWhiteView>() == null)
		{
			chgBtn.AddComponent<CommonBtnWhiteView>();
			chgBtn.GetComponent<CommonBtnWhiteView>().cbNo = Define.BTN_CB_SELECT_EQUIP_ITEM;
			chgBtn.GetComponent<CommonBtnWhiteView>().dur = 0.15f;
		}
	}

	// ページャー
	private void InitMissionPager()
	{
		pagerLeft	= rootView.transform.FindChild("Mypage/BackGround/MainContents/RailContents/LeftBtn").gameObject;
		pagerRight	= rootView.transform.FindChild("Mypage/BackGround/MainContents/RailContents/RightBtn").gameObject;
		// The page count rounds up. For example, 30 missions at 8 per page gives 3.75, shown as 4
		// pages.
		int max = Mathf.CeilToInt((float)Define.MISSION_MAX_COUNT / Define.SELECT_MISSION_DISP_COUNT);
		
		Debug.Log("max:" + max + " currenct:" + currentPage);
		
		// Both numbers use two-digit formatting, so page 3 of 4 shows 03 and 04.
		rootView.transform.FindChild("Mypage/BackGround/MainContents/RailContents/MissionPager/Current").gameObject.GetComponent<UILabel>().text = string.Format("{0:D2}",currentPage);
		rootView.transform.FindChild("Mypage/BackGround/MainContents/RailContents/MissionPager/Max").gameObject.GetComponent<UILabel>().text = string.Format("{0:D2}",max);
		
		// The left pager is hidden on page 1 and the right pager on the last page. The button
		// model is attached the first time a pager is shown.
		if(currentPage == 1)
		{
			pagerLeft.SetActive(false);
		}
		else
		{
			pagerLeft.SetActive(true);
			if(pagerLeft.GetComponent<MypagePagerBtnModel>() == null)
			{
				pagerLeft.AddComponent<MypagePagerBtnModel>();
			}
		}
		
		if(max == currentPage)
		{
			pagerRight.SetActive(false);
		}
		else
		{
			pagerRight.SetActive(true);
			if(pagerRight.GetComponent<MypagePagerBtnModel>() == null)
			{
				pagerRight.AddComponent<MypagePagerBtnModel>();
			}
		}
	}

	// 選択画面
	private void InitSelectMisisonList(int dire)
	{
		// The Scroll View is reset before the new page is attached, so the page's start position
		// is measured from the origin.
		rootView.transform.FindChild("Mypage/BackGround/MainContents/Scroll View").gameObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		rootView.transform.FindChild("Mypage/BackGround/MainContents/Scroll View").gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0.0f,0.0f);

		// 処理世代交代
		selContents 			= myf.CreateMypageSelectContents("SelectMissionContents");
		selContents.transform.parent = rootView.transform.FindChild("Mypage/BackGround/MainContents/Scroll View").gameObject.transform;
		selContents.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		// PAGER_NEXT starts the page one screen width to the right; any other value starts it one
		// width to the left. It then slides to 0, which is why Start passes PAGER_NEXT and the
		// first page enters from the right.
		if(dire == Define.PAGER_NEXT)
		{
			selContents.transform.localPosition = new Vector3(Define.SCREEN_WIDTH_PIXEL,0.0f,0.0f);
		}
		else
		{
			selContents.transform.localPosition = new Vector3(-Define.SCREEN_WIDTH_PIXEL,0.0f,0.0f);
		}

		// For example, page 3 with 8 icons per page gives offset 16, so the first icon asks for
		// mission 17.
		int offset = (currentPage - 1) * Define.SELECT_MISSION_DISP_COUNT;
		Debug.Log("currentPage:" + currentPage);
		Debug.Log("offset:" + offset);
		// 使用アイコン生成
		foreach (Transform child in selContents.transform)
		{
			// ミッション数の上限に達したら終了
			if(offset >= Define.MISSION_MAX_COUNT)
				break;

			// Children are turned on before the data lookup. When no user data exists for the id,
			// offset is not advanced, so the next child asks for the same mission id.
			child.gameObject.SetActive(true);
			// ミッション設定のみ先に行う
			UserMissionData userMio		= cgdc.GetUserMissionData(offset+1);

			if(userMio == null)
			{
				continue;
			}


			child.gameObject.AddComponent<MypageSelectMissionIconView>();
			child.gameObject.GetComponent<MypageSelectMissionIconView>().Init(offset,userMio);
			child.gameObject.AddComponent<CommonBtnWhiteView>();
			child.gameObject.GetComponent<CommonBtnWhiteView>().cbNo = Define.BTN_CB_SELECT_MISSION;
			child.gameObject.GetComponent<CommonBtnWhiteView>().dur = 0.15f;

			offset++;
		}

		SoundManager.Instance.PlaySE(Define.SE_IDX_STAGE_PREV);
		Hashtable hash = new Hashtable();
		hash.Add("islocal",true);
		hash.Add("x",0);
		hash.Add("time",0.5f);			
		hash.Add("oncomplete","CompleteExecPageMoveDisp");
		hash.Add("oncompletetarget",gameObject);
		hash.Add("oncompleteparams",selContents);
		iTween.MoveTo(selContents,hash);
	}

	// 装備変更リスト
	private void InitChgItemList(GameObject pas,GameObject act)
	{
		// パッシブアイテムについて
		GameObject grPass 	= pas.transform.FindChild("BgWindow/IconList").gameObject;
		int pasCnt = 0;
		foreach (Transform child in grPass.transform)
		{
			// Each icon's tag holds an item id. The held record, the master data and the equipped
			// entry are read for that id.
			int itemId = int.Parse(child.gameObject.tag);
			CommonHasItemData hasItem	= cgdc.GetHasItemData(itemId);
			CommonItemData item			= loadXmlObj.GetCommonItemInfo(itemId);
			CommonItemData setItem		= cgdc.GetCharaPassiveItemByItemId(itemId);

			// もし持ってないのに設定してたら、設定項目から除外
			if(hasItem != null && 0 >= hasItem.hasCount && setItem != null)
			{
				cgdc.ResetCharaPassiveItemByItemId(itemId);
				setItem					= cgdc.GetCharaPassiveItemByItemId(itemId);
			}

			if(setItem != null)
			{
				Debug.Log("item:" + setItem.itemId);
				pasCnt++;
			}
			
		
			child.gameObject.AddComponent<MypageChgItemIconView>();
			child.gameObject.GetComponent<MypageChgItemIconView>().Init(item,hasItem,setItem,pas);
		}

		// テキストを刷新
		GameObject detWin1 		= pas.transform.FindChild("BgWindow/DetailTextWindow").gameObject;
		detWin1.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = "選択してください";
		detWin1.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text = string.Empty;

		GameObject detWin2 		= pas.transform.FindChild("Title/Count").gameObject;
		// The title count shows how many passive icons are equipped.
		detWin2.GetComponent<UILabel>().text = pasCnt.ToString();


		// アクティブアイテムについて
		GameObject grAct 	= act.transform.FindChild("BgWindow/IconList").gameObject;
		// The counter is reused for the active list. Unlike the passive loop, equipped actives are
		// not checked against their held count here.
		pasCnt = 0;
		foreach (Transform child in grAct.transform)
		{
			int itemId = int.Parse(child.gameObject.tag);
			CommonHasItemData hasItem	= cgdc.GetHasItemData(itemId);
			CommonItemData item			= loadXmlObj.GetCommonItemInfo(itemId);
			CommonItemData setItem		= cgdc.GetCharaActiveItemByItemId(itemId);

			if(setItem != null)
			{
				Debug.Log("item:" + setItem.itemId);
				pasCnt++;
			}

			child.gameObject.AddComponent<MypageChgItemIconView>();
			child.gameObject.GetComponent<MypageChgItemIconView>().Init(item,hasItem,setItem,act);
		}

		// テキストを刷新
		GameObject detWin3 		= act.transform.FindChild("BgWindow/DetailTextWindow").gameObject;
		detWin3.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = "選択してください";
		detWin3.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text = string.Empty;

		GameObject detWin4 		= act.transform.FindChild("Title/Count").gameObject;
		detWin4.GetComponent<UILabel>().text = pasCnt.ToString();
	}

	/////////////////////////////////////////////////////////
	// その他（対応が普遍的なもの）
	/////////////////////////////////////////////////////////

	// スクロールが動かされたときカレントを対応させる関数
	IEnumerator MonitoringScrollViewPos(float t)
	{
		// Polls the Scroll View's local x every t seconds. Past -518 with a later page available,
		// it moves to the next page; past 518 on any page after the first, it moves to the
		// previous one. On page 1 of 4, a drag to x -600 calls ExecPageMove(PAGER_NEXT).
		GameObject scrollObj 	= selContents.transform.parent.gameObject;
		int max = Mathf.CeilToInt((float)Define.MISSION_MAX_COUNT / Define.SELECT_MISSION_DISP_COUNT);

		while(true)
		{
			yield return new WaitForSeconds(t);
			Vector3 pos = scrollObj.transform.localPosition;
			// 次のページ
			if(pos.x < -518.0f)
			{
				if(max > currentPage)
				{
					StopCoroutine("MonitoringScrollViewPos");
					ExecPageMove(Define.PAGER_NEXT); 
				}
			}
			else if(scrollObj.transform.localPosition.x > 518.0f && 1 < currentPage)
			{
				// 前のページ
				StopCoroutine("MonitoringScrollViewPos");
				ExecPageMove(Define.PAGER_PREV);
			}
		}
	}

	IEnumerator DispRecoverEnergyTime(float t)
	{
		GameObject eneCountObj 	= headerContents.transform.FindChild("EneCountLabel").gameObject;
		GameObject eneTimeObj 	= headerContents.transform.FindChild("EneTimeLabel").gameObject;

		// StopCoroutine does not end this run when called from inside it, so yield break does.
		if(cgdc.userData.energy >= Define.ENERGY_MAX)
		{
			StopCoroutine("DispRecoverEnergyTime");
			eneTimeObj.GetComponent<UILabel>().text 	= "00:00:000";
			eneCountObj.GetComponent<UILabel>().text 	= Define.ENERGY_MAX.ToString();
			yield break;
		}

		// Holds the energy value shown last, so the count label is rewritten only when energy
		// changes.
		uint orgEnergy = cgdc.userData.energy;

		while(true)
		{
			yield return new WaitForSeconds(t);
			DateTime ndt 			= DateTime.Now;
			DateTime rdt 			= cgdc.userData.recvTime;

			// Full recovery is due at recvTime plus ENERGY_RECOVER_SEC for each missing unit. With
			// a maximum of 5, energy 3 and 300 s per unit, it is recvTime plus 600 s.
			int leftOverEne			= Define.ENERGY_MAX - (int)cgdc.userData.energy;
			TimeSpan tmpSec 		= new TimeSpan(0,0,0,Define.ENERGY_RECOVER_SEC * leftOverEne,0);
			DateTime nextFullRecTime= rdt + tmpSec;
			TimeSpan ts 			= nextFullRecTime.Subtract(ndt);

			// Shows minutes, seconds and milliseconds only. TimeSpan.Minutes is the 0 to 59 part,
			// so a wait of 1 h 5 min shows 05.
			eneTimeObj.GetComponent<UILabel>().text 	= ts.Minutes.ToString().PadLeft(2,'0') + ":" + ts.Seconds.ToString().PadLeft(2,'0') + ":" + ts.Milliseconds.ToString().PadLeft(3,'0');
			// エネルギーが変化したら表示を更新
			if(orgEnergy != cgdc.userData.energy)
			{
				eneCountObj.GetComponent<UILabel>().text 	= cgdc.userData.energy.ToString();
				orgEnergy = cgdc.userData.energy;
				if(cgdc.userData.energy >= Define.ENERGY_MAX)
				{
					// As at startup, yield break ends the run that this stop call does not.
					StopCoroutine("DispRecoverEnergyTime");
					eneTimeObj.GetComponent<UILabel>().text 	= "00:00:000";
					eneCountObj.GetComponent<UILabel>().text 	= Define.ENERGY_MAX.ToString();
					yield break;
				}
			}
		}
	}

	/// <summary>
	/// Called through Invoke one second after Start. It removes the BlackOutScreen sibling of
	/// rootView if there is one and does nothing otherwise.
	/// </summary>
	public void InvokeDeleteBlackOut()
	{
		if(rootView.transform.parent.gameObject.transform.FindChild("BlackOutScreen") != null)
		{
			Destroy(rootView.transform.parent.gameObject.transform.FindChild("BlackOutScreen").gameObject);
		}
	}
}
