/*
 * Gives a button a white overlay that fades on click and then runs the button's action. Start gets
 * the overlay from CommonButtonFactory, parents it under this button and hooks FinishedCallback to
 * the overlay's alpha tween. Whoever creates the button must set cbNo and dur first. On click,
 * ResizeLayer sizes the overlay for the button type, the fade runs for dur seconds, and when it
 * ends FinishedCallback switches on the same cbNo to open detail screens, use an item or start a
 * purchase.
 */
using UnityEngine;


public class CommonBtnWhiteView : MonoBehaviour {

	private CommonButtonFactory cbf;
	private GameObject whiteLayer;

	private int _cmnNo;
	private string _cmnStr;
	private int _cbNo;
	private float _dur;

	//ポップアップ生成時のcmn_no設定　ポインタ入力
	public int cmnNo{
		set{_cmnNo = value;}
		get{return _cmnNo;}
	}

	//ポップアップ生成時のString（IAP） 設定　ポインタ入力
	public string cmnStr{
		set{_cmnStr = value;}
		get{return _cmnStr;}
	}

	//ポップアップ生成時のcb_no設定　ポインタ入力
	public int cbNo{
		set{_cbNo = value;}
		get{return _cbNo;}
	}

	//ポップアップ生成時のwhitelayerサイズ調整時間　ポインタ入力
	public float dur{
		set{_dur = value;}
		get{return _dur;}
	}

	// Use this for initialization
	void Start () {
		cbf = GameObject.Find("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		whiteLayer = cbf.CreateButtonLayerWhite();
		// SetParent keeps the world position by default, so scale and position are reset to line
		// the overlay up with the button.
		whiteLayer.transform.SetParent(transform);
		whiteLayer.transform.localScale = new Vector3(1f,1f,1f);
		whiteLayer.transform.localPosition = new Vector3(0f,0f,0f);
		//白レイヤーのアルファTweener終了後コールバック処理を登録
		EventDelegate.Set(whiteLayer.GetComponent<TweenAlpha>().onFinished,FinishedCallback);
	}
	
	void OnClick(){
		Debug.Log("click");
		//アサインされたサイズ数値で白レイヤーのサイズ調整
		ResizeLayer();
		//白レイヤーのアルファTweener実行
		whiteLayer.GetComponent<TweenAlpha>().enabled = true;
		//ボタンに設定されたアルファTweeenerの時間調整（CB_NO毎）
		whiteLayer.GetComponent<TweenAlpha>().duration = _dur;
		// The duration is set before the restart, so the replay uses the value for this button
		// type.
		whiteLayer.GetComponent<TweenAlpha>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);

	}

	/// <summary>
	/// Only the listed types change the overlay; other cbNo values keep the prefab's size. A
	/// mission button, for example, gets a 140 by 57 overlay raised 5 units.
	/// </summary>
	public void ResizeLayer(){
		if(_cbNo == Define.BTN_CB_SELECT_MISSION){
			Debug.Log("name:"+whiteLayer.name);
			UIRect rect = whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();
			rect.SetRect(0, 0, 140, 57); 
			whiteLayer.transform.localPosition = new Vector3(0f,5f,0f);
		}else if(_cbNo == Define.BTN_CB_SELECT_CHARACTER){
			UIRect rect = whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();
			rect.SetRect(0, 0, 130, 116); 
			whiteLayer.transform.localPosition = new Vector3(0f,0f,0f);
		}else if(_cbNo == Define.BTN_CB_SELECT_EQUIP_ITEM){
			UIRect rect = whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();
			rect.SetRect(0, 0, 176, 94); 
			whiteLayer.transform.localPosition = new Vector3(0f,0f,0f);
		}else if (_cbNo == Define.BTN_CB_SELECT_SHOP_ITEM || 
		          _cbNo == Define.BTN_CB_SELECT_SHOP_CHARA ||
		          _cbNo == Define.BTN_CB_SELECT_SHOP_PB){
			UIRect rect = whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();
			rect.SetRect(0, 0, 363, 125); 
			whiteLayer.transform.localPosition = new Vector3(0f,0f,0f);
		}
	}

	
	/// <summary>
	/// Finisheds the callback.
	/// </summary>
	public void FinishedCallback(){
		//ボタン押下処理、親に設定したボタン番号で判定する。
		//ミッション画面　カスタマイズボタン押下
		if(_cbNo == Define.BTN_CB_USE_ITEM){
			// Removing this component and the overlay first makes an item button stop responding
			// after one use; the tag is still read below in the same frame.
			Destroy (whiteLayer.transform.parent.gameObject.GetComponent<CommonBtnWhiteView>());
			Destroy (whiteLayer.gameObject);
			//ミッションマネージャー生成
			MissionManageController mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
			// 使用ボタンを押下したアクティブアイテムIDを引数にキャラとアイテムの画像を変更する
			mmc.UseActiveItem(int.Parse(gameObject.tag));
		//マイページ画面　詳細ボタン押下
		}else if(_cbNo == Define.BTN_CB_SELECT_MISSION){
			//マイページマネージャー生成
			MypageManageController mpmc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
			// Passes the icon's mId plus one, so mId 0 becomes 1.
			mpmc.CreateDetailContents(gameObject.GetComponent<MypageSelectMissionIconView>().mId+1);
		}else if(_cbNo == Define.BTN_CB_SELECT_CHARACTER){
			//マイページマネージャー生成
			MypageManageController mpmc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
			mpmc.CreateChgCharaContents();
		}else if(_cbNo == Define.BTN_CB_SELECT_EQUIP_ITEM){
			Debug.Log("finish");
			//マイページマネージャー生成
			MypageManageController mpmc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
			mpmc.CreateChgItemContents();
		}else if(_cbNo == Define.BTN_CB_SELECT_SHOP_ITEM){
			//ショップマネージャー生成
			ShopManageController shpmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
			// The button's tag carries the item id as digits.
			int itemId = int.Parse(gameObject.tag);
			//アイテムの詳細情報を画面表示し、詳細を見る処理を記載
			shpmc.CreateShopItemDetail(itemId);
		}else if(_cbNo == Define.BTN_CB_SELECT_SHOP_CHARA){
			//ショップマネージャー生成
			ShopManageController shpmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
			int charaId = int.Parse(gameObject.tag);
			shpmc.CreateShopCharaDetail(charaId);
		}else if(_cbNo == Define.BTN_CB_SELECT_SHOP_PB){
			//ショップマネージャー生成
			ShopManageController shpmc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
			//ポインタの商品IDにてIAP対象のデータを取得
			Debug.Log("product_id:"+_cmnStr);
			//app内課金処理呼び出し
			shpmc.ExecPurchaseApp(_cmnStr);
		}
	}
}
