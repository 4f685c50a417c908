/*
 * Runs the shop screens of the my-page scene. It builds the power-ball, character and item panels
 * from factory prefabs and fills them from master data (loadXmlObj) and the player's owned data
 * (cgdc), then slides each panel in with iTween. The detail methods create one confirm popup at a
 * time and keep it in confirmContents. The buy methods spend power balls, save, refresh the header
 * and the list row, and close that popup. Paid power-ball packs go through the Android billing
 * manager, then a server request whose callback grants the power balls and saves. _purchaseId and
 * the loading overlay keep a purchase from being sent twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnionAssets.FLE;

/// <summary>
/// rootView, loading, loadXmlObj and slMng are used here without being declared in this class, so
/// they are members inherited from CommonController.
/// </summary>
public class ShopManageController : CommonController 
{
	/// <summary>
	/// Assigned in Start from the scene hierarchy. Every shop panel built below is parented to it,
	/// so Start must run before any Create method.
	/// </summary>
	public GameObject topContents;
	/// <summary>
	/// Replaced by each call to CreateShopPowerBall. It holds the most recent power-ball panel.
	/// </summary>
	public GameObject selPowerContents;
	/// <summary>
	/// Set by CreateShopItem. CreateShopItemDetail and ExecBuyItem read it, so the item panel must
	/// exist before either is called.
	/// </summary>
	public GameObject selItemContents;
	/// <summary>
	/// Set by CreateShopCharacter. CreateShopCharaDetail parents its popup to it, and ExecBuyChara
	/// searches its icon list.
	/// </summary>
	public GameObject selCharaContents;
	/// <summary>
	/// The detail popup currently open. Because it is typed as GameObject, Unity's overloaded null
	/// comparison treats a destroyed popup as null, which is what lets the detail methods open a
	/// new one.
	/// </summary>
	public GameObject confirmContents;
	
	public CharacterGameDataController cgdc;
	private MypageManageController mymc;
	private CommonPopupFactory cpf;
	private MypageFactory myf;
	private GoogleAnalyticsV3 analytics;

	[SerializeField]
	private int _currentContents;

	/// <summary>
	/// SKU of the purchase whose server validation is in flight. Empty means none is in flight. It
	/// is set before the server call and cleared in SetPurchaseSuccessCallBack, so a repeated store
	/// event for the same SKU is dropped meanwhile.
	/// </summary>
	private string _purchaseId = string.Empty;
	
	/// <summary>
	/// Looks up the shared controllers by scene object name. Awake runs before any Start, so cgdc,
	/// myf and cpf are ready when Start and the shop methods use them. A missing object makes
	/// GameObject.Find return null, and the chained call then throws.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		cgdc = GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		myf = GameObject.Find("MypageFactory").gameObject.GetComponent<MypageFactory>();
		cpf = GameObject.Find("CommonPopupFactory").gameObject.GetComponent<CommonPopupFactory>();
	}
	
	private void Start () 
	{
		// Found in Start rather than Awake, so the lookup happens after every object's Awake has
		// run.
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		rootView = GameObject.Find("MypageScene").gameObject;
		_currentContents = Define.SHOP_CONTENTS_TOP;
		
		// The hierarchy path must match the scene exactly; FindChild returns null otherwise and
		// .gameObject throws.
		topContents = rootView.transform.FindChild("Mypage/BackGround/ShopContents").gameObject;
		
		// The listeners are registered before loadStore is called, so the billing setup event can
		// be received.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", onProductBoughtAndroid);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		
		// The public key comes from the plugin settings asset. loadStore uses it to open the
		// billing connection, whose completion raises the event handled by OnBillingConnected.
		string key = AndroidNativeSettings.Instance.base64EncodedPublicKey;
		Debug.Log("key:"+AndroidNativeSettings.Instance.base64EncodedPublicKey);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(key);
		
		analytics = GameObject.Find("SceneManageController").gameObject.GetComponent<GoogleAnalyticsV3>();
	}

	//パラメータの星表示を更新
	private void SetParamStar(GameObject paramObj, CommonCharacterData ccData)
	{
		// paramObj must contain these four children, each with a Stars holder. Each holder's
		// children are the star sprites, in hierarchy order.
		GameObject forwards 	= paramObj.transform.FindChild("Forwards/Stars").gameObject;
		GameObject fuels		= paramObj.transform.FindChild("Fuels/Stars").gameObject;
		GameObject upDowns		= paramObj.transform.FindChild("UpDowns/Stars").gameObject;
		GameObject reticles		= paramObj.transform.FindChild("Reticles/Stars").gameObject;
		
		//現在のキャラクターの各ステータスに合わせた星の数を取得
		int starF = CalculateParamStar((int)EnumCharaParam.ROCKET_SPEED, ccData);
		// Each parameter is mapped to a 1–5 count independently by CalculateParamStar.
		int starL = CalculateParamStar((int)EnumCharaParam.FUEL_MAX, ccData);
		int starU = CalculateParamStar((int)EnumCharaParam.GRAVITY, ccData);
		int starR = CalculateParamStar((int)EnumCharaParam.R_SPEED, ccData);
		
		//初期化
		foreach(Transform child in forwards.transform)
		    child.gameObject.SetActive(false);
		// All stars are hidden first so that stars left on from an earlier character do not stay
		// visible.
		foreach(Transform child in fuels.transform)
		    child.gameObject.SetActive(false);
		foreach(Transform child in upDowns.transform)
		    child.gameObject.SetActive(false);
		foreach(Transform child in reticles.transform)
		    child.gameObject.SetActive(false);
		    
		// c counts the stars shown so far. The loop stops once c reaches the target. For example,
		// starF = 3 with five children shows children 0, 1 and 2, then breaks when c == 3.
		int c;
		c = 0;
		foreach(Transform child in forwards.transform)
		{
			if(starF <= c) break;
			c++;
		    child.gameObject.SetActive(true);
		}
		c = 0;
		foreach(Transform child in fuels.transform)
		{
			if(starL <= c) break;
			c++;
		    child.gameObject.SetActive(true);
		}
		c = 0;
		foreach(Transform child in upDowns.transform)
		{
			if(starU <= c) break;
			c++;
		    child.gameObject.SetActive(true);
		}
		c = 0;
		foreach(Transform child in reticles.transform)
		{
			if(starR <= c) break;
			c++;
		    child.gameObject.SetActive(true);
		}
	}
	
	/*
	 *各ステータスの値から星で表現する数を算出
	 */
	private int CalculateParamStar(int kind, CommonCharacterData ccData)
	{
		// Defaults to 1, so a kind outside the four handled cases yields one star.
		int star = 1;
		
		// Each case compares the stat against five ascending thresholds and takes the first level
		// it does not exceed. Values above the level-5 threshold are capped at 5. For example, a
		// rocketSpeed above LV2 but at or below LV3 gives 3.
		switch(kind)
		{
			case (int)EnumCharaParam.ROCKET_SPEED: //加速力
				if(ccData.rocketSpeed <= Define.CHARACTER_MOVE_SPEED_LV1) 		star = 1;
				else if(ccData.rocketSpeed <= Define.CHARACTER_MOVE_SPEED_LV2) star = 2;
				else if(ccData.rocketSpeed <= Define.CHARACTER_MOVE_SPEED_LV3) star = 3;
				else if(ccData.rocketSpeed <= Define.CHARACTER_MOVE_SPEED_LV4) star = 4;
				else if(ccData.rocketSpeed <= Define.CHARACTER_MOVE_SPEED_LV5) star = 5;
				else star = 5;
				break;
			case (int)EnumCharaParam.FUEL_MAX: //浮遊力
				if(ccData.fuelMax <= Define.CHARACTER_FUEL_LV1) 			star = 1;
				else if(ccData.fuelMax <= Define.CHARACTER_FUEL_LV2) 		star = 2;
				else if(ccData.fuelMax <= Define.CHARACTER_FUEL_LV3) 		star = 3;
				else if(ccData.fuelMax <= Define.CHARACTER_FUEL_LV4) 		star = 4;
				else if(ccData.fuelMax <= Define.CHARACTER_FUEL_LV5) 		star = 5;
				else star = 5;
				break;
			case (int)EnumCharaParam.GRAVITY: //上昇力
				if(ccData.gravity <= Define.CHARACTER_GRAVITY_LV1) 			star = 1;
				else if(ccData.gravity <= Define.CHARACTER_GRAVITY_LV2) 		star = 2;
				else if(ccData.gravity <= Define.CHARACTER_GRAVITY_LV3) 		star = 3;
				else if(ccData.gravity <= Define.CHARACTER_GRAVITY_LV4) 		star = 4;
				else if(ccData.gravity <= Define.CHARACTER_GRAVITY_LV5) 		star = 5;
				else star = 5;
				break;
			case (int)EnumCharaParam.R_SPEED: //照準力
				if(ccData.rSpeed <= Define.CHARACTER_RETICLE_SPEED_LV1)	 			star = 1;
				else if(ccData.rSpeed <= Define.CHARACTER_RETICLE_SPEED_LV2) 		star = 2;
				else if(ccData.rSpeed <= Define.CHARACTER_RETICLE_SPEED_LV3) 		star = 3;
				else if(ccData.rSpeed <= Define.CHARACTER_RETICLE_SPEED_LV4) 		star = 4;
				else if(ccData.rSpeed <= Define.CHARACTER_RETICLE_SPEED_LV5) 		star = 5;
				else star = 5;
				break;
		}
		return star;
	}
	
	//パワーボール購入画面から元に戻る
	public void RecreateShopTop()
	{
		// Returns to the top panel. TopContents is reactivated and tweened to local y -30 over 0.2
		// s, the same end position the sub-panels slide to.
		_currentContents = Define.SHOP_CONTENTS_TOP;
		topContents.transform.FindChild("TopContents").gameObject.SetActive(true);
		
		//SE
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);
		
		Hashtable ht = new Hashtable();
		ht.Add("islocal", true);
		ht.Add("y", -30);
		ht.Add("time", 0.2f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(topContents.transform.FindChild("TopContents").gameObject, ht);
	}

	//パワーボール購入画面を生成
	public void CreateShopPowerBall()
	{
		// The panel is spawned at local y 960 and tweened to -30 below, which makes it slide in
		// from above.
		_currentContents = Define.SHOP_CONTENTS_PB;
		selPowerContents = myf.CreateShopPbContents();
		selPowerContents.transform.parent = topContents.transform;
		selPowerContents.transform.localScale = new Vector3(1, 1, 1);
		selPowerContents.transform.localPosition = new Vector3(0, 960, 0);
		
		//iconList内のアイテムを順に配置していく
		GameObject iconList = selPowerContents.transform.FindChild("PbList/IconList").gameObject;
		// The prefab has fixed slots named ShopPbListObj_<shopId>. A pack with no matching slot is
		// skipped, and slots with no pack keep their prefab state.
		foreach(CommonPowerBallData pbData in cgdc.pbData)
		{
			GameObject parentObj = null;
			// FindChild returns a Transform, and Unity's implicit bool conversion makes this an
			// existence test.
			if(iconList.transform.FindChild("ShopPbListObj_" + pbData.shopId.ToString()))
			{
				parentObj = iconList.transform.FindChild("ShopPbListObj_" + pbData.shopId.ToString()).gameObject;
			}
			else
			{
				continue;
			}
			
			Debug.Log("product_id:"+pbData.productId.ToString());
			
			parentObj.SetActive(true);
			//料金
			parentObj.transform.FindChild("TextPrice").gameObject.GetComponent<UILabel>().text = pbData.yen.ToString();
			//個数
			parentObj.transform.FindChild("ItemName").gameObject.GetComponent<UILabel>().text = pbData.powerball.ToString() + " PowerBall";
			//ボタンイベント設定
			parentObj.gameObject.AddComponent<CommonBtnWhiteView>();
			parentObj.gameObject.GetComponent<CommonBtnWhiteView>().cbNo = Define.BTN_CB_SELECT_SHOP_PB;
			parentObj.gameObject.GetComponent<CommonBtnWhiteView>().dur = 0.2f;
			// The button carries the store product id in cmnStr, the value ExecPurchaseApp passes
			// to the billing manager.
			parentObj.gameObject.GetComponent<CommonBtnWhiteView>().cmnStr = pbData.productId;
		}
		
		Hashtable ht = new Hashtable();
		ht.Add("islocal", true);
		ht.Add("y", -30);
		ht.Add("time", 0.2f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(selPowerContents, ht);
	}

	//キャラクターショップを生成
	public void CreateShopCharacter()
	{
		Debug.Log("contents_item:");
		_currentContents = Define.SHOP_CONTENTS_CHARA;
		selCharaContents = myf.CreateShopCharaContents();
		selCharaContents.transform.parent = topContents.transform;
		selCharaContents.transform.localScale = new Vector3(1, 1, 1);
		selCharaContents.transform.localPosition = new Vector3(0, 960, 0);
		
		//キャラクター画像登録
		GameObject iconList = selCharaContents.transform.FindChild("CharaList/IconList").gameObject;

		// Each list child's tag must hold a hero id as a decimal integer. int.Parse throws on any
		// other tag.
		foreach(Transform childTrans in iconList.transform)
		{
			int charaId = int.Parse(childTrans.gameObject.tag);
			CommonCharacterData ccd = loadXmlObj.GetCommonCharacterDataFromHeroId(charaId);
			
			//itemListからアイコンを描画
			CommonHasCharacterData hasData = cgdc.GetHasCharaData(ccd.heroId);
			// Owned characters show the Join badge and have the price and power-ball symbol
			// hidden. Unowned ones get the price text, while PbSymbol keeps its prefab state.
			if(hasData != null && ccd.heroId == hasData.heroId)
			{
				//所持済の場合、パワーボールと値段表記を画像に変更
				
				childTrans.gameObject.transform.FindChild("Join").gameObject.SetActive(true);
				childTrans.gameObject.transform.FindChild("PbSymbol").gameObject.SetActive(false);
				childTrans.gameObject.transform.FindChild("TextPrice").gameObject.SetActive(false);
			}
			else
			{
				//未所持の場合、"売り切れ"の参加キャラ画像を非表示にしておく
				childTrans.gameObject.transform.FindChild("Join").gameObject.SetActive(false);
				childTrans.gameObject.transform.FindChild("TextPrice").gameObject.GetComponent<UILabel>().text = ccd.price.ToString();
			}

			// Every entry gets a button, owned or not. Ownership is handled later in
			// CreateShopCharaDetail.
			childTrans.gameObject.AddComponent<CommonBtnWhiteView>();
			childTrans.gameObject.GetComponent<CommonBtnWhiteView>().cbNo = Define.BTN_CB_SELECT_SHOP_CHARA;
			childTrans.gameObject.GetComponent<CommonBtnWhiteView>().dur = 0.2f;
		}
		
		Hashtable ht = new Hashtable();
		ht.Add("islocal", true);
		ht.Add("y", -30);
		ht.Add("time", 0.2f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(selCharaContents, ht);
	}

	//アイテムショップを生成
	public void CreateShopItem()
	{
		Debug.Log("contents_item:");
		_currentContents = Define.SHOP_CONTENTS_ITEM;
		selItemContents = myf.CreateShopItemContents();
		selItemContents.transform.parent = topContents.transform;
		selItemContents.transform.localScale = new Vector3(1, 1, 1);
		selItemContents.transform.localPosition = new Vector3(0, 960, 0);

		//アクティブスキルアイテム群
		GameObject activeList = selItemContents.transform.FindChild("ActiveList/IconList").gameObject;
		Dictionary<int, CommonItemData> cidAllActive = loadXmlObj.GetCommonItemInfoList(Define.ITEM_TYPE_ACTIVE);
		
		// Rows start at local y 80 and step down 130 each, so the first three sit at 80, -50 and
		// -180.
		float 		yPos 	= 80f;
		
		foreach (KeyValuePair<int, CommonItemData> idData in cidAllActive)
		{
			GameObject itemObj 		= myf.CreateShopItemIcon(idData.Value.itemId);
			itemObj.transform.parent 	= activeList.transform;
			itemObj.transform.localScale = new Vector3(1, 1, 1);
			itemObj.transform.localPosition = new Vector3(0, yPos, 0);
			// The tag is how ExecBuyItem finds this row after a purchase. Unity only accepts tags
			// defined in the project's tag list, so every item id must exist there.
			itemObj.tag = idData.Value.itemId.ToString();
			
			//アイコン
			GameObject atlas 		= Resources.Load("Atlas/" + idData.Value.atlasName, typeof(GameObject)) as GameObject;
			// The atlas prefab is loaded from Resources/Atlas/<atlasName>. If it is missing, Load
			// returns null and GetComponent throws.
			itemObj.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().atlas = atlas.GetComponent<UIAtlas>();
			itemObj.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + idData.Value.itemId.ToString();
			//アイテム名
			itemObj.transform.FindChild("ItemName").gameObject.GetComponent<UILabel>().text = idData.Value.itemName.ToString();
			itemObj.transform.FindChild("ItemName").gameObject.GetComponent<UILabel>().fontSize = 19;
			//1パック何個で売っているか
			itemObj.transform.FindChild("ItemSetCount").gameObject.SetActive(false);//非表示
			//値段
			itemObj.transform.FindChild("TextPrice").gameObject.GetComponent<UILabel>().text = idData.Value.price.ToString();
			//現在の所持数
			CommonHasItemData hasData = cgdc.GetHasItemDataByItemId(idData.Value.itemId);
			// With no owned record the count shows "0", so ExecBuyItem can always parse this label
			// as an integer.
			if(hasData != null)
				itemObj.transform.FindChild("TextHasCount").gameObject.GetComponent<UILabel>().text = hasData.hasCount.ToString();
			else
				itemObj.transform.FindChild("TextHasCount").gameObject.GetComponent<UILabel>().text = "0";
				
			//ボタンイベント設定
			itemObj.AddComponent<CommonBtnWhiteView>();
			itemObj.GetComponent<CommonBtnWhiteView>().cbNo = Define.BTN_CB_SELECT_SHOP_ITEM;
			itemObj.GetComponent<CommonBtnWhiteView>().dur = 0.2f;
			
			// Moves the next row down by one row height.
			yPos -= 130f;
		}
		
		
		
		//パッシブスキルアイテム群
		GameObject passiveList = selItemContents.transform.FindChild("PassiveList/IconList").gameObject;
		Dictionary<int, CommonItemData> cidAllPassive = loadXmlObj.GetCommonItemInfoList(Define.ITEM_TYPE_PASSIVE);
		
		// Reset so the passive column starts at the same height as the active one.
		yPos 	= 80f;
		
		foreach (KeyValuePair<int, CommonItemData> idData in cidAllPassive)
		{
			GameObject itemObj 		= myf.CreateShopItemIcon(idData.Value.itemId);
			itemObj.transform.parent 	= passiveList.transform;
			itemObj.transform.localScale = new Vector3(1, 1, 1);
			itemObj.transform.localPosition = new Vector3(0, yPos, 0);
			itemObj.tag = idData.Value.itemId.ToString();
			
			//アイコン
			GameObject atlas 		= Resources.Load("Atlas/" + idData.Value.atlasName, typeof(GameObject)) as GameObject;
			itemObj.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().atlas = atlas.GetComponent<UIAtlas>();
			itemObj.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + idData.Value.itemId.ToString();
			//アイテム名
			itemObj.transform.FindChild("ItemName").gameObject.GetComponent<UILabel>().text = idData.Value.itemName.ToString();
			//1パック何個で売っているか
			itemObj.transform.FindChild("ItemSetCount").gameObject.SetActive(false);//非表示
			//値段
			itemObj.transform.FindChild("TextPrice").gameObject.GetComponent<UILabel>().text = idData.Value.price.ToString();
			//現在の所持数
			CommonHasItemData hasData = cgdc.GetHasItemDataByItemId(idData.Value.itemId);
			if(hasData != null)
				itemObj.transform.FindChild("TextHasCount").gameObject.GetComponent<UILabel>().text = hasData.hasCount.ToString();
			else
				itemObj.transform.FindChild("TextHasCount").gameObject.GetComponent<UILabel>().text = "0";
				
			//ボタンイベント設定
			itemObj.AddComponent<CommonBtnWhiteView>();
			itemObj.GetComponent<CommonBtnWhiteView>().cbNo = Define.BTN_CB_SELECT_SHOP_ITEM;
			itemObj.GetComponent<CommonBtnWhiteView>().dur = 0.2f;
			
			// Moves the next passive row down. The passive loop matches the active one except that
			// the name label keeps its prefab font size.
			yPos -= 130f;
		}
		
		Hashtable ht = new Hashtable();
		ht.Add("islocal", true);
		ht.Add("y", -30);
		ht.Add("time", 0.2f);
		ht.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(selItemContents, ht);
	}
	
	//キャラ詳細ポップアップ生成
	//Character
	public void CreateShopCharaDetail(int cId)
	{
		// Only one detail popup can be open. Taps while one exists, or before a destroyed one
		// counts as null, are ignored.
		if(null != confirmContents)
		{
			return;
		}
		
		// Parented under the character panel, so CreateShopCharacter must have run first.
		confirmContents = myf.CreateShopConfirmChara();
		confirmContents.transform.parent = selCharaContents.transform;
		confirmContents.transform.localScale = new Vector3(1, 1, 1);
		confirmContents.transform.localPosition = new Vector3(0, 0, 0);
		GameObject detailCont = confirmContents.transform.FindChild("DetailContents").gameObject;
		//最初は0倍サイズ
		detailCont.GetComponent<TweenScale>().ResetToBeginning();
		
		//各ボタンをタップしたらキャラクターの詳細表示。選択キャラクター表示は画像表示
		CommonCharacterData ccd = loadXmlObj.GetCommonCharacterDataFromHeroId(cId);
        // The character view is the same prefab used elsewhere. Its physics components are removed
        // below, and Destroy takes effect at the end of the frame.
        CommonCharaFactory ccf = GameObject.Find("CommonCharaFactory").gameObject.GetComponent<CommonCharaFactory>();
        GameObject jp = ccf.CreateCharacterView(ccd.heroId);
        jp.transform.parent = detailCont.transform.FindChild("CharaView").gameObject.transform;
        jp.transform.localScale = new Vector3(1, 1, 1);
        jp.transform.localPosition = new Vector3(0, 0, 0);
        
        //ステータス表示のため、2dcolliderとrigidbodyを削除する
        Destroy(jp.GetComponent<BoxCollider2D>());
        Destroy(jp.GetComponent<Rigidbody2D>());
        SetParamStar(detailCont.transform.FindChild("Params").gameObject, ccd);
        
		//タイトル
		detailCont.transform.FindChild("CharaTitle").gameObject.GetComponent<UILabel>().text = ccd.heroName.ToString();
		//詳細
		detailCont.transform.FindChild("TextDetail").gameObject.GetComponent<UILabel>().text = ccd.shopText.ToString();
		//値段
		detailCont.transform.FindChild("TextPlace").gameObject.GetComponent<UILabel>().text = ccd.price.ToString();
		//現在の所持数
		CommonHasCharacterData hasData = cgdc.GetHasCharaData(ccd.heroId);
		// There are three outcomes: already owned, affordable, or short of power balls. Only the
		// affordable branch attaches the buy handler and hides the gray overlay. For example,
		// price 300 with 250 power balls falls to the last branch.
		if(hasData != null)
		{
			//購入不可
			detailCont.transform.FindChild("TextConfirm").gameObject.GetComponent<UILabel>().text = "既に購入済です";
			detailCont.transform.FindChild("OkBtn/Gray").gameObject.SetActive(true);
		}
		else if(ccd.price <= cgdc.userData.powerBall)
		{
			detailCont.transform.FindChild("TextConfirm").gameObject.GetComponent<UILabel>().text = "このキャラクターを購入しますか？";
			//ボタンイベント設定
			detailCont.transform.FindChild("OkBtn").gameObject.AddComponent<MypageShopBuyCharaBtnView>();
			detailCont.transform.FindChild("OkBtn").gameObject.GetComponent<MypageShopBuyCharaBtnView>().dur = 0.2f;
			detailCont.transform.FindChild("OkBtn").gameObject.GetComponent<MypageShopBuyCharaBtnView>().targetId = ccd.heroId;
			detailCont.transform.FindChild("OkBtn/Gray").gameObject.SetActive(false);
		}
		else
		{
			//パワーボール不足のため、購入不可
			detailCont.transform.FindChild("TextConfirm").gameObject.GetComponent<UILabel>().text = "パワーボールが不足しています";
			detailCont.transform.FindChild("OkBtn/Gray").gameObject.SetActive(true);
		}
	}
	
	//アイテム詳細
	//Item
	public void CreateShopItemDetail(int iId)
	{
		// Same single-popup guard as the character detail.
		if(null != confirmContents)
		{
			return;
		}
		
		// Parented under the item panel, so CreateShopItem must have run first.
		confirmContents = myf.CreateShopConfirm();
		confirmContents.transform.parent = selItemContents.transform;
		confirmContents.transform.localScale = new Vector3(1, 1, 1);
		confirmContents.transform.localPosition = new Vector3(0, 0, 0);
		GameObject detailCont = confirmContents.transform.FindChild("DetailContents").gameObject;
		//最初は0倍サイズ
		detailCont.GetComponent<TweenScale>().ResetToBeginning();
		
		//各ボタンをタップしたらアイテムの詳細表示
		CommonItemData cid = loadXmlObj.GetCommonItemInfo(iId);
		
		Debug.Log("item_atlas:"+cid.atlasName);
		// Same Resources lookup as the list icons; a missing atlas makes the next line throw.
		GameObject atlas 		= Resources.Load("Atlas/" + cid.atlasName, typeof(GameObject)) as GameObject;
		detailCont.transform.FindChild("TitleIcon").gameObject.GetComponent<UISprite>().atlas = atlas.GetComponent<UIAtlas>();
		detailCont.transform.FindChild("TitleIcon").gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + cid.itemId.ToString();
		
		//タイトル+詳細
		detailCont.transform.FindChild("TextDetail").gameObject.GetComponent<UILabel>().text = cid.itemName.ToString() + "\n";
		// The name and the explanation share one label, separated by a newline.
		detailCont.transform.FindChild("TextDetail").gameObject.GetComponent<UILabel>().text += cid.explanation.ToString();
		//値段
		detailCont.transform.FindChild("TextPlace").gameObject.GetComponent<UILabel>().text = cid.price.ToString();
		//現在の所持数
		CommonHasItemData hasData = cgdc.GetHasItemDataByItemId(cid.itemId);
		if(hasData != null)
			detailCont.transform.FindChild("TextHasCount").gameObject.GetComponent<UILabel>().text = hasData.hasCount.ToString() + "個所持";
		else
			detailCont.transform.FindChild("TextHasCount").gameObject.GetComponent<UILabel>().text = "0個所持";
		
		// Purchases are refused in this popup once the owned count reaches 99. For example, 98
		// owned can still buy if affordable, while 99 cannot.
		int maxHasItemPice = 99;
		
		// The cap check comes before the price check, so a full stack shows the full message even
		// when the player could afford it.
		if(null != hasData && maxHasItemPice <= hasData.hasCount)
		{
			//購入不可
			detailCont.transform.FindChild("TextConfirm").gameObject.GetComponent<UILabel>().text = "所持数が一杯です";
			detailCont.transform.FindChild("OkBtn/Gray").gameObject.SetActive(true);
		}
		else if(cid.price <= cgdc.userData.powerBall)
		{
			detailCont.transform.FindChild("TextConfirm").gameObject.GetComponent<UILabel>().text = "このアイテムを購入しますか？";
			//ボタンイベント設定
			detailCont.transform.FindChild("OkBtn").gameObject.AddComponent<MypageShopBuyItemBtnView>();
			detailCont.transform.FindChild("OkBtn").gameObject.GetComponent<MypageShopBuyItemBtnView>().dur = 0.2f;
			detailCont.transform.FindChild("OkBtn").gameObject.GetComponent<MypageShopBuyItemBtnView>().itemId = cid.itemId;
			detailCont.transform.FindChild("OkBtn/Gray").gameObject.SetActive(false);
		}
		else
		{
			//パワーボール不足のため、購入不可
			detailCont.transform.FindChild("TextConfirm").gameObject.GetComponent<UILabel>().text = "パワーボールが不足しています";
			detailCont.transform.FindChild("OkBtn/Gray").gameObject.SetActive(true);
		}
	}
	
	//キャラクター購入
	public void ExecBuyChara(int cId, GameObject obj)
	{
		//まず、必要パワーボール数分を保有しているかを確認
		CommonCharacterData ccd = loadXmlObj.GetCommonCharacterDataFromHeroId(cId);
		// Affordability is checked again at purchase time instead of relying on the state the
		// popup showed.
		if(ccd.price > cgdc.userData.powerBall)
		{
			return;
		}
		
		//所持データに加える
		if(null == cgdc.GetHasCharaData(ccd.heroId))
		{
			// A newly bought character is recorded with active = false. Buying one already owned
			// returns before anything is charged.
			CommonHasCharacterData hasData = new CommonHasCharacterData();
			hasData.active = false;
			hasData.heroId = ccd.heroId;
			cgdc.SetHasCharaData(ccd.heroId, hasData);
		}
		else
		{
			return;
		}
		
		//パワーボールを差し引く
		cgdc.userData.SubPowerBall(ccd.price);
		//データ保存
		slMng.SaveAllData();
		//マイページ背景のパワーボール表示を更新
		mymc.InitHeader();
		
		//表示更新
		GameObject iconList = selCharaContents.transform.FindChild("CharaList/IconList").gameObject;
		// Finds the row whose tag equals the bought hero id and switches it to the owned look,
		// matching what CreateShopCharacter shows for owned characters.
		foreach(Transform childTrans in iconList.transform)
		{
			int hItemId = int.Parse(childTrans.gameObject.tag);
			//購入済みキャラの表示更新（"Join"表示に変更）
			if(hItemId == cId)
			{
				childTrans.gameObject.transform.FindChild("Join").gameObject.SetActive(true);
				childTrans.gameObject.transform.FindChild("PbSymbol").gameObject.SetActive(false);
				childTrans.gameObject.transform.FindChild("TextPrice").gameObject.SetActive(false);
				break;
			}
		}
		
		//Analytics送信
		analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Buy")
			.SetEventAction("Character")
			.SetEventLabel("Chara_" + ccd.heroId.ToString())
			.SetEventValue(1));
		
		//詳細ポップアップを閉じる
		CloseDetailPopup(obj.transform.parent.gameObject);
	}
	
	//アイテム購入
	public void ExecBuyItem(int itemId, GameObject obj)
	{
		//まず、必要パワーボール数分を保有しているかを確認
		CommonItemData cid = loadXmlObj.GetCommonItemInfo(itemId);
		// Same price re-check as ExecBuyChara. If the player is short, nothing is changed.
		if(cid.price > cgdc.userData.powerBall)
		{
			return;
		}

		//所持データに加える
		if(null == cgdc.GetHasItemDataByItemId(itemId))
		{
			// The first purchase creates a record with a count of 1. Later purchases add 1 to the
			// existing record.
			CommonHasItemData hasData = new CommonHasItemData();
			hasData.itemId = cid.itemId;
			hasData.itemType = cid.itemType;
			hasData.hasCount = 1;
			cgdc.SetHasItemData(itemId, hasData);
		}
		else
		{
			cgdc.IncreaseHasItemData(itemId, 1);
		}
		
		//パワーボールを差し引く
		cgdc.userData.SubPowerBall(cid.price);
		//データ保存
		slMng.SaveAllData();
		//マイページ背景のパワーボール表示を更新
		mymc.InitHeader();
		
		//表示更新
		GameObject iconList = null;
		// The item type picks which column to update. Any type other than active is treated as
		// passive.
		if(cid.itemType == Define.ITEM_TYPE_ACTIVE)//アクティブスキル
		{
			iconList = selItemContents.transform.FindChild("ActiveList/IconList").gameObject;
		}
		else//パッシブスキル
		{
			iconList = selItemContents.transform.FindChild("PassiveList/IconList").gameObject;
		}
		
		foreach(Transform childTrans in iconList.transform)
		{
			int hItemId = int.Parse(childTrans.gameObject.tag);
			//購入したアイテムの所持数表示を更新
			if(hItemId == itemId)
			{
				// The row count is incremented from its displayed text rather than re-read from
				// cgdc. This relies on the label holding an integer, which CreateShopItem
				// guarantees.
				int txtCount = int.Parse(childTrans.transform.FindChild("TextHasCount").GetComponent<UILabel>().text);
				txtCount++;
				childTrans.transform.FindChild("TextHasCount").GetComponent<UILabel>().text = txtCount.ToString();
				break;
			}
		}
		
		//SE
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);
		
		//Analytics送信
		analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Buy")
			.SetEventAction("Item")
			.SetEventLabel("Item_" + itemId.ToString())
			.SetEventValue(1));
		
		//詳細ポップアップを閉じる
		CloseDetailPopup(obj.transform.parent.gameObject);
	}
	
	//ポップアップを閉じる
	public void CloseDetailPopup(GameObject obj)
	{
		// Always closes the popup stored in confirmContents, whatever obj is.
		GameObject detailCont = confirmContents.transform.FindChild("DetailContents").gameObject;
		
		Hashtable ht = new Hashtable();
		ht.Add("x", 0);
		ht.Add("y", 0);
		ht.Add("time", 0.15f);
		// Scales DetailContents to zero in x and y over 0.15 s. The object is destroyed after 0.3
		// s, once the shrink has finished.
		iTween.ScaleTo(detailCont, ht);
		Destroy(obj, 0.3f);
	}

	//購入処理
	//Application
	public void ExecPurchaseApp(string productId)
	{
		// The loading overlay also acts as a lock. While it is shown, a second purchase request is
		// ignored, and the billing result handlers clear it.
		if(loading.activeSelf)
		{
			return;
		}
		
		loading.SetActive(true);
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(productId);
	}
	

	//android処理
	public void onProductBoughtAndroid(CEvent e)
	{
		// The overlay is cleared for every billing result. A failed result does nothing else.
		loading.SetActive(false);
		
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess)
		{
			GooglePurchaseTemplate purchase = result.purchase;
			// Consuming the SKU lets the same power-ball pack be bought again. This call is made
			// before the duplicate check below.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(result.purchase.SKU);
			
			// A second success event for the SKU already awaiting server validation is dropped.
			// _purchaseId is cleared only when the server replies.
			if(_purchaseId == purchase.SKU)
			{
				//二重送信防止のため処理しない
				return;
			}
			_purchaseId = purchase.SKU;
			
			///サーバへpurchaseIdを送信。バリデートする
			Client.GetInstance().SetAppPurchaseDataAndroid(purchase.SKU ,purchase.orderId, purchase.signature, purchase.originalJson, SetPurchaseSuccessCallBack);
		}
	}
	
	/// <summary>
	/// Registered for the consume event in Start, but it does nothing.
	/// </summary>
	private static void OnProductConsumed(CEvent e)
	{
	}
	
	/// <summary>
	/// Registered for the billing setup event in Start, but it does nothing.
	/// </summary>
	private static void OnBillingConnected(CEvent e)
	{
	}
	//iOS処理
	private static void OnStoreKitInitComplete(ISN_Result result)
	{
	}
	
	/// <summary>
	/// Handles StoreKit transaction results. Only Purchased contacts the server, and it leaves the
	/// overlay on until the reply. The other states clear the overlay.
	/// </summary>
	private void OnTransactionComplete(IOSStoreKitResponse response)
	{
		Debug.Log("purchase state:" + response.state);
		
		switch(response.state) {
			case InAppPurchaseState.Purchased:
				// Same duplicate guard as the Android path, keyed on the product identifier.
				if(_purchaseId == response.productIdentifier)
				{
					//二重送信防止のため処理しない
					return;
				}
				_purchaseId = response.productIdentifier;
				
				// The receipt is sent for server validation, and the reply goes to the same
				// callback as Android.
				Client.GetInstance().SetAppPurchaseDataIOS(response.productIdentifier ,response.receipt, SetPurchaseSuccessCallBack);
				break;
			case InAppPurchaseState.Restored:
				//Restore Button Click
				loading.SetActive(false);
				break;
			case InAppPurchaseState.Deferred:
				//Ask to buy Button Click
				loading.SetActive(false);
				break;
			case InAppPurchaseState.Failed:
				//購入失敗
				loading.SetActive(false);
				break;
		}
	}

	//購入成功のコールバック処理
	private void SetPurchaseSuccessCallBack(IDictionary response)
	{
		// The lock and the in-flight SKU are cleared for every reply, OK or not, so a later
		// purchase of the same pack is not mistaken for a duplicate.
		loading.SetActive(false);
		_purchaseId = string.Empty;
		
		// Only a status of "OK" grants anything. Any other status ends here, after the reset
		// above.
		string status = response["status"].ToString();
		if("OK" == status)
		{
			//購入成功
			
			//すでに確認ポップアップが生成済みの場合は処理しない
			if(null != GameObject.Find("PopupConfirmPurchase"))
			{
				return;
			}
			
			// The popup is parented under the object named ShopPowerBallContents, found by name,
			// so the power-ball panel must be in the scene.
			GameObject co = cpf.CreatePurchasePopupView();
			co.transform.parent = GameObject.Find("ShopPowerBallContents").gameObject.transform;
			co.transform.localScale = new Vector3(1, 1, 1);
			co.transform.localPosition = new Vector3(0, 0, 0);
			
			//購入成功確認テキスト
			co.transform.FindChild("DetailContents/TextConfirm").gameObject.GetComponent<UILabel>().text = "パワーボールを" + response["powerball"].ToString() + "個獲得しました\nご購入ありがとうございました";
			
			//パワーボール付与
			int getPb = int.Parse(response["powerball"].ToString());
			cgdc.userData.PlusPowerBall((uint)getPb);
			// The header label is written directly here, whereas the buy methods call InitHeader.
			mymc.headerContents.transform.FindChild("PbLabel").gameObject.GetComponent<UILabel>().text = cgdc.userData.powerBall.ToString();
			//データ保存
			slMng.SaveUserData();
			
			//Analytics送信
			analytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Purchase")
				.SetEventAction("PowerBall")
				.SetEventLabel("power_" + getPb.ToString())
				.SetEventValue(1));
		}
	}
}
