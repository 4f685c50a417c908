/*
 * Selects an item icon. A click clears all item cursors through MypageManageController, puts a new
 * cursor on this icon and shows the item's short text in the linked scroll view. Init must supply
 * the data first, and clicks are ignored while actFlg is true.
 */
using UnityEngine;
using IFacebook;
using LitJson;

public class MypageItemDispExplanationView : MonoBehaviour {

	public MypageManageController mymc;

	MypageItemExplanationScrollView _exLabel;
	public bool actFlg;
	CommonItemData _itemData;

	MypageFactory myf;

	//--------------------------------------
	//起動
	//--------------------------------------
	void Awake()
	{
		mymc		= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		myf			= GameObject.Find("MypageFactory").gameObject.GetComponent<MypageFactory>();
	}

	void Start () {
	
	}

	//--------------------------------------
	//初期化
	//--------------------------------------
	public void Init(CommonItemData cid, GameObject itemTextObj)
	{
		_itemData			= cid;
		actFlg				= false;
		_exLabel			= itemTextObj.transform.FindChild("Scroll View/Text").gameObject.GetComponent<MypageItemExplanationScrollView>();
	}

	//-------------------------------------------
	//クリック処理
	//-------------------------------------------
	void OnClick()
	{
		if(actFlg) return ;

		mymc.ReleaseAllItemCursor();
		GameObject itemCursor	= myf.CreateMypageItemCursor();
		// transform.parent keeps world values, so scale and position are reset afterwards to
		// centre the cursor at unit scale.
		itemCursor.transform.parent		= gameObject.transform;
		itemCursor.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		itemCursor.transform.localPosition	= new Vector3(0.0f, 0.0f, 0.0f);

		_exLabel.ChangeDispText(_itemData.simple);
	}
}
