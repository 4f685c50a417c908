/*
 * Builds Mypage screen objects by loading prefabs from Resources and instantiating them; each
 * method picks a prefab name and then names the new object. Most prefabs come from
 * Prefabs/Mypage/, and mission parts come from Prefabs/MissionStage/. Every object is created at
 * world position (1, 1, 1) with no rotation and no parent, and placement is left to the caller.
 * Only the gimmick-icon builder changes more than the name, choosing a sprite and a turn for each
 * gimmick id.
 */
using UnityEngine;
using IFacebook;
using LitJson;

public class MypageFactory : MonoBehaviour {

	/// <summary>
	/// prePath is reassigned at the start of every method, so it carries nothing from one call to
	/// the next.
	/// </summary>
	string prePath;

	//-----------------------------------
	//マイページ：ミッション選択画面を生成
	//-----------------------------------
	public GameObject CreateMypageSelectContents(string objName)
	{
		prePath = "Prefabs/Mypage/";
		
		string objStr 		= "SelectMissionContents";
		
		// The cast assumes the loaded asset is a GameObject; if the path finds no asset,
		// Resources.Load returns null and Instantiate throws.
		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		// Unlike the other builders, this one names the object with the caller's string rather
		// than the prefab's name.
		obj.name 			= objName;
		
		return obj;
	}

	//-----------------------------------
	//マイページ：詳細ウインドウを生成
	//-----------------------------------
	public GameObject CreateMypageDetailContents()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "DetailContents";

		// Each builder below repeats this load, instantiate and rename pattern, and only the
		// prefab name differs.
		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateMypageChgCharaContents()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ChgCharaContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateMypageChgItemContents()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ChgItemContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateShopContents()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ShopContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		// Keeping the prefab name lets other code find the object by name; MypageConfigBtnView
		// checks GameObject.Find("ShopContents") to decide whether to re-enable the shop button.
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateShopPbContents()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ShopPowerBallContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateShopCharaContents()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ShopCharacterContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateShopItemContents()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ShopItemContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateShopItemIcon(int itemId)
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ShopItemListObj";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		// The item id is appended so several list rows keep distinct names; for example, id 12
		// gives ShopItemListObj_12.
		obj.name 			= objStr + "_" + itemId;
		
		return obj;
	}

	public GameObject CreateShopConfirm()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ShopConfirmContents";

		// Differs from CreateShopConfirmChara only in the prefab it loads.
		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	public GameObject CreateShopConfirmChara()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ShopConfirmContentsChara";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	//------------------------------
	//ギミックアイコン生成
	//------------------------------
	public GameObject CreateMypageGimmickIcon(int gId)
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "GimmickIcon";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		// The id is appended with no separator, so gId 3 gives GimmickIcon3.
		obj.name 			= objStr + gId;

		// Ids 1–2, 3–4 and 5–6 each share a sprite and differ only by a 180-degree turn; id 10 and
		// any id outside 1–12 keep the prefab's own sprite.
		switch(gId)
		{
		case 1:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_air_often";
			// A half turn about Y mirrors the icon left to right, so ids 1 and 2 face opposite
			// ways.
			obj.transform.localEulerAngles	= new Vector3(0.0f, 180.0f, 0.0f);
			break;
		case 2:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_air_often";
			break;
		case 3:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_air_follow_endless";
			obj.transform.localEulerAngles	= new Vector3(0.0f, 180.0f, 0.0f);
			break;
		case 4:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_air_follow_endless";
			break;
		case 5:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_air_down";
			break;
		case 6:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_air_down";
			// A half turn about X mirrors the icon top to bottom, unlike the Y turns used for ids
			// 1 and 3.
			obj.transform.localEulerAngles	= new Vector3(180.0f, 0.0f, 0.0f);
			break;
		case 7:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_air_updown";
			break;
		case 8:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_moveobject";
			break;
		case 9:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_hugearea";
			break;
		case 10:
			break;
		case 11:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_warphole";
			break;
		case 12:
			obj.GetComponent<UISprite>().spriteName	= "gimmickicon_allornothing";
			break;
		}
		
		return obj;
	}

	//----------------------------
	//ミニロケット部品を生成(手書き)
	//----------------------------
	public GameObject CreateMypageMissionParts(int mId)
	{
		prePath = "Prefabs/MissionStage/";

		// mId 3 loads Prefabs/MissionStage/Mission_3, so every mission id needs a prefab of that
		// name.
		string objStr 		= "Mission_" + mId;
		
		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;

		return obj;
	}
	
	//--------------------------------
	//アイテムカーソル生成
	//--------------------------------
	public GameObject CreateMypageItemCursor()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "ItemIconCursor";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	//----------------------------
	//マイページ：キャラアイコン入れ替え選択画面を生成
	//----------------------------
	public GameObject CreateMypageChgCharaIcon(int cId)
	{
		prePath = "Prefabs/Mypage/";
		
		string objStr 		= "ChgCharaIcon";
		
		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		// The literal prefix matches objStr; for example, cId 2 gives ChgCharaIcon_2.
		obj.name 			= "ChgCharaIcon_" + cId;
		
		return obj;
	}

	//----------------------------
	//マイページ：ログインボーナス詳細を生成
	//----------------------------
	public GameObject CreateMypageLoginConfirm()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "LoginBonusConfirmContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	//----------------------------
	//マイページ：ヘルプ画面を生成
	//----------------------------
	public GameObject CreateMypageHelp()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "HelpContents";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

	//----------------------------
	//マイページ：ミッション面移動を生成
	//----------------------------
	public GameObject CreateMypageMissionPager()
	{
		prePath = "Prefabs/Mypage/";
		string objStr 		= "MissionPager";

		GameObject obj	= (GameObject)Instantiate(Resources.Load(prePath+objStr),
		                                         	new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name 			= objStr;
		
		return obj;
	}

}
