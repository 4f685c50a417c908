/*
 * Runs the character selection scroll list on the my page. On Start it fills the icon slots from
 * the held-character data. It then shows the active character's name, text, passive item and
 * parameter stars, and scrolls so that character's slot is in view. Each icon sprite's tag holds a
 * hero id as text, with "0" for an empty slot. The cursor view reads these tags and calls
 * ChangedCursoringChara, and selectCid tracks which character the text window shows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マイページ キャラ選択表示用ScrollView
/// </summary>
public class MypageCharaSelectScrollView : MonoBehaviour
{
	#region constant numbers
	/// <summary>
	/// These are the position and clip offset for the first slot. The hard-coded cases in
	/// InitScrollPosition shift y by multiples of 162, the icon height, and shift the clip offset
	/// the opposite way.
	/// </summary>
	private const float fstPositionY = 690f;
	private const float fstOffsetY = -745f;
	private const float iconHeight = 162f;
	#endregion

	private MypageManageController mymc;
	private UIScrollView sView;
	private LoadXmlData xmlData;
	/// <summary>
	/// Hero id shown in the text window. It is set from the active character at start, by
	/// ChangedCursoringChara, and by the cursor view when the cursor leaves a collider.
	/// </summary>
	public int selectCid;

	private MypageFactory myf;

	void Awake ()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		myf = GameObject.Find("MypageFactory").gameObject.GetComponent<MypageFactory>();
		xmlData = GameObject.Find("XmlDataController").gameObject.GetComponent<LoadXmlData>();
	}

	// Use this for initialization
	void Start ()
	{
		// InitScrollPosition reads the sprite tags that InitDispCharaInfo writes, so the init
		// calls below must keep this order.
		sView = gameObject.GetComponent<UIScrollView>();
		sView.onDragFinished = DragFinishedCallBack;

		InitDispCharaInfo();

		InitCharaExplanation();

		InitScrollPosition();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// キャラクター情報の初期化
	/// </summary>
	private void InitDispCharaInfo()
	{
		GameObject tempHsObj = gameObject.transform.FindChild("WrapContents").gameObject;

		//一度、全デフォルトアイコンで埋める
		foreach(Transform child in tempHsObj.transform)
		{
			child.transform.FindChild("Sprite").gameObject.tag = "0";
			child.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>().spriteName = "charaicon_00";
		}

		// Slots named CharaWindow_1 upward are filled in the dictionary's enumeration order. There
		// must be one named slot for each held character.
		int count = 1;
		foreach(KeyValuePair<int, CommonHasCharacterData> idx in mymc.cgdc.hasCharaData)
		{
			GameObject temp = tempHsObj.transform.FindChild("CharaWindow_" + count.ToString() + "/Sprite").gameObject;
			temp.tag = idx.Value.heroId.ToString();
			// D2 pads the id to two digits; hero 3 gives charaicon_03.
			temp.GetComponent<UISprite>().spriteName = "charaicon_" + string.Format("{0:D2}", idx.Value.heroId);

			count++;
		}
	}

	/// <summary>
	/// キャラクター説明文の初期化
	/// </summary>
	private void InitCharaExplanation()
	{
		Debug.Log("Init chara explanation");
		// Two levels above the scroll view is the container whose HorizontalLine holds the text
		// window, set button, thumbnail and cursor. ChangedCursoringChara and DragStartedCallBack
		// use the same path.
		GameObject objCommon = transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("HorizontalLine/CharacterTextWindow").gameObject;
		GameObject GBtn = transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("HorizontalLine/SetBtnBg/Sprite").gameObject;
		CommonHasCharacterData tempHcd = mymc.cgdc.GetHasCharaDataActive();
		// With selectCid set to the active hero, ChangedCursoringChara ignores the cursor while it
		// rests on that same character.
		selectCid = tempHcd.heroId;

		GBtn.GetComponent<UISprite>().color = Color.white;
		GBtn.GetComponent<BoxCollider2D>().enabled = true;
		objCommon.transform.FindChild("TextContents").gameObject.SetActive(true);
		objCommon.transform.FindChild("TextContentsYet").gameObject.SetActive(false);

		CommonCharacterData tempCcd = xmlData.GetCommonCharacterDataFromHeroId(tempHcd.heroId);
		objCommon.transform.FindChild("TextContents/Name").gameObject.GetComponent<UILabel>().text = tempCcd.heroName;
		objCommon.transform.FindChild("TextContents/Explanation").gameObject.GetComponent<UILabel>().text = tempCcd.explanation;

		GameObject objThum = objCommon.transform.parent.gameObject.transform.FindChild("CharaThumbnail").gameObject;
		objThum.GetComponent<UISprite>().spriteName = "charathumbnail_" + string.Format("{0:D2}", tempCcd.heroId);
		// While this tween stays enabled, ChangedCursoringChara swaps only the thumbnail sprite
		// and skips the text refresh.
		objThum.GetComponent<TweenPosition>().enabled = true;
		objThum.GetComponent<TweenPosition>().ResetToBeginning();

		// A passive of 0 means no special item, so the label reads none and the icon is hidden.
		// Otherwise the item's atlas is loaded by name from Resources/Atlas, and the icon sprite
		// is item_icon_ plus the item id.
		if(tempCcd.passive != 0)
		{
			CommonItemData tempCid = xmlData.GetCommonItemInfo(tempCcd.passive);
			objCommon.transform.FindChild("TextContents/Passive").gameObject.GetComponent<UILabel>().text = "特殊効果：      " + tempCid.itemName;
			objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.SetActive(true);
			GameObject atlasObj = Resources.Load("Atlas/" + tempCid.atlasName,  typeof(GameObject)) as GameObject ;
			objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.GetComponent<UISprite>().atlas = atlasObj.GetComponent<UIAtlas>();
			objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + tempCid.itemId.ToString();

			//パラメータ★
			SetParamStar(objCommon, tempCcd);
		}
		else
		{
			objCommon.transform.FindChild("TextContents/Passive").gameObject.GetComponent<UILabel>().text = "特殊効果：    なし";
			objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.SetActive(false);

			//パラメータ★
			SetParamStar(objCommon, tempCcd);
		}
	}

	/// <summary>
	/// スクロールバーの初期位置の初期化
	/// </summary>
	private void InitScrollPosition()
	{
		GameObject tempHsObj = gameObject.transform.FindChild("WrapContents").gameObject;
		CommonHasCharacterData tempHcd = mymc.cgdc.GetHasCharaDataActive();
		// The slot object's own tag is separate from its Sprite's hero tag and selects a position
		// case from 1 to 6. If no slot shows the active hero, "1" is used. A tag outside 1 to 6
		// leaves the scroll view where it is.
		string targetTag = "1";
		foreach(Transform child in tempHsObj.transform)
		{
			if(tempHcd.heroId == int.Parse(child.gameObject.transform.FindChild("Sprite").gameObject.tag))
			{
				//init position -> set tag target
				targetTag = child.gameObject.tag;
				break;
			}
		}
		Debug.Log("target tag:" + targetTag);

		// In every case the local y plus the clip offset y is -55 (690 - 745), so the clip region
		// makes up for the panel's move. For example, case 2 is one icon lower: 690 + 162 = 852
		// and -745 - 162 = -907.
		switch(int.Parse(targetTag))
		{
		case 1: //init position
			sView.transform.localPosition = new Vector3(-440, fstPositionY);
			gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, fstOffsetY);
			break;
		case 2: //1つ下
			sView.transform.localPosition = new Vector3(-440, 852f);
			gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, -907f);
			break;
		case 3: //2つ下
			sView.transform.localPosition = new Vector3(-440, 1014f);
			gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, -1069f);
			break;
		case 4: //3つ下
			sView.transform.localPosition = new Vector3(-440, 1176f);
			gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, -1231f);
			break;
		case 5: //1つ上
			sView.transform.localPosition = new Vector3(-440, 366f);
			gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, -421f);
			break;
		case 6: //2つ上
			sView.transform.localPosition = new Vector3(-440, 528f);
			gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, -583f);
			break;
		}
	}

	/// <summary>
	/// キャラアイコンの位置補正（スクロールした結果、ぴったり位置に合わせるため）
	/// </summary>
	private void AdjustCharaIcon()
	{
	}

	/// <summary>
	/// パラメータ種別ごとのスター個数算出（1～5）
	/// </summary>
	/// <returns>The param star.</returns>
	/// <param name="kind">Parameter kind.</param>
	/// <param name="ccData">Character data.</param>
	private int CalculateParamStar(int kind, CommonCharacterData ccData)
	{
		// An unknown kind returns 1. Within a kind, levels are checked from 1 upward and the first
		// threshold at or above the value wins. A value above the level 5 threshold still gets 5,
		// so the result is always 1 to 5.
		int returnNum = 1;
		switch(kind)
		{
		case (int)EnumCharaParam.ROCKET_SPEED:	//速さ倍率
			if(Define.CHARACTER_MOVE_SPEED_LV1 >= ccData.rocketSpeed)
			{
				returnNum = 1;
			}
			else if(Define.CHARACTER_MOVE_SPEED_LV2 >= ccData.rocketSpeed)
			{
				returnNum = 2;
			}
			else if(Define.CHARACTER_MOVE_SPEED_LV3 >= ccData.rocketSpeed)
			{
				returnNum = 3;
			}
			else if(Define.CHARACTER_MOVE_SPEED_LV4 >= ccData.rocketSpeed)
			{
				returnNum = 4;
			}
			else if(Define.CHARACTER_MOVE_SPEED_LV5 >= ccData.rocketSpeed)
			{
				returnNum = 5;
			}
			else
			{
				returnNum = 5;
			}
			break;

		case (int)EnumCharaParam.FUEL_MAX:	//燃料倍率
			if(Define.CHARACTER_FUEL_LV1 >= ccData.fuelMax)
			{
				returnNum = 1;
			}
			else if(Define.CHARACTER_FUEL_LV2 >= ccData.fuelMax)
			{
				returnNum = 2;
			}
			else if(Define.CHARACTER_FUEL_LV3 >= ccData.fuelMax)
			{
				returnNum = 3;
			}
			else if(Define.CHARACTER_FUEL_LV4 >= ccData.fuelMax)
			{
				returnNum = 4;
			}
			else if(Define.CHARACTER_FUEL_LV5 >= ccData.fuelMax)
			{
				returnNum = 5;
			}
			else
			{
				returnNum = 5;
			}
			break;

		case (int)EnumCharaParam.GRAVITY:	//重さ倍率
			if(Define.CHARACTER_GRAVITY_LV1 >= ccData.gravity)
			{
				returnNum = 1;
			}
			else if(Define.CHARACTER_GRAVITY_LV2 >= ccData.gravity)
			{
				returnNum = 2;
			}
			else if(Define.CHARACTER_GRAVITY_LV3 >= ccData.gravity)
			{
				returnNum = 3;
			}
			else if(Define.CHARACTER_GRAVITY_LV4 >= ccData.gravity)
			{
				returnNum = 4;
			}
			else if(Define.CHARACTER_GRAVITY_LV5 >= ccData.gravity)
			{
				returnNum = 5;
			}
			else
			{
				returnNum = 5;
			}
			break;

		case (int)EnumCharaParam.R_SPEED:	//カーソル倍率
			if(Define.CHARACTER_RETICLE_SPEED_LV1 >= ccData.rSpeed)
			{
				returnNum = 1;
			}
			else if(Define.CHARACTER_RETICLE_SPEED_LV2 >= ccData.rSpeed)
			{
				returnNum = 2;
			}
			else if(Define.CHARACTER_RETICLE_SPEED_LV3 >= ccData.rSpeed)
			{
				returnNum = 3;
			}
			else if(Define.CHARACTER_RETICLE_SPEED_LV4 >= ccData.rSpeed)
			{
				returnNum = 4;
			}
			else if(Define.CHARACTER_RETICLE_SPEED_LV5 >= ccData.rSpeed)
			{
				returnNum = 5;
			}
			else
			{
				returnNum = 5;
			}
			break;
		}

		return returnNum;
	}

	/// <summary>
	/// パラメータ★の表示
	/// </summary>
	/// <param name="exContents">Explanation contents object.</param>
	/// <param name="ccData">Character data.</param>
	private void SetParamStar(GameObject exContents, CommonCharacterData ccData)
	{
		GameObject objForwards = exContents.transform.FindChild("TextContents/Params/Forwards/Stars").gameObject;
		GameObject objFuels = exContents.transform.FindChild("TextContents/Params/Fuels/Stars").gameObject;
		GameObject objUpDowns = exContents.transform.FindChild("TextContents/Params/UpDowns/Stars").gameObject;
		GameObject objReticles = exContents.transform.FindChild("TextContents/Params/Reticles/Stars").gameObject;

		int fowardCount = CalculateParamStar((int)EnumCharaParam.ROCKET_SPEED, ccData);
		int fuelCount = CalculateParamStar((int)EnumCharaParam.FUEL_MAX, ccData);
		int upDownCount = CalculateParamStar((int)EnumCharaParam.GRAVITY, ccData);
		int reticleCount = CalculateParamStar((int)EnumCharaParam.R_SPEED, ccData);

		// All stars are hidden first, so stars lit for the previously shown character do not carry
		// over.
		foreach(Transform child in objForwards.transform)
		{
			child.gameObject.SetActive(false);
		}
		foreach(Transform child in objFuels.transform)
		{
			child.gameObject.SetActive(false);
		}
		foreach(Transform child in objUpDowns.transform)
		{
			child.gameObject.SetActive(false);
		}
		foreach(Transform child in objReticles.transform)
		{
			child.gameObject.SetActive(false);
		}

		// The first count children are turned on in child order, then the loop stops. A count of 3
		// lights the first three; with fewer children, all of them light.
		int count = 0;
		foreach(Transform child in objForwards.transform)
		{
			if(fowardCount > count)
			{
				count++;
				child.gameObject.SetActive(true);
			}
			else
			{
				break;
			}
		}

		count = 0;
		foreach(Transform child in objFuels.transform)
		{
			if(fuelCount > count)
			{
				count++;
				child.gameObject.SetActive(true);
			}
			else
			{
				break;
			}
		}

		count = 0;
		foreach(Transform child in objUpDowns.transform)
		{
			if(upDownCount > count)
			{
				count++;
				child.gameObject.SetActive(true);
			}
			else
			{
				break;
			}
		}

		count = 0;
		foreach(Transform child in objReticles.transform)
		{
			if(reticleCount > count)
			{
				count++;
				child.gameObject.SetActive(true);
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// カーソル中キャラクターの表示切り替え
	/// </summary>
	/// <param name="cId">Character id.</param>
	public void ChangedCursoringChara(int cId)
	{
		// Staying on the character already shown does nothing. This keeps the per-frame
		// OnTriggerStay2D calls from redrawing the window.
		if(cId == selectCid)
		{
			return;
		}

		GameObject objThum = transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("HorizontalLine/CharaThumbnail").gameObject;
		objThum.GetComponent<UISprite>().spriteName = "charathumbnail_" + string.Format("{0:D2}", cId);
		// While the thumbnail tween is running, only the sprite changes and the text panel stays
		// as it is. selectCid is set only after this return, so a later call for the same cId
		// fills in the details.
		if(objThum.GetComponent<TweenPosition>().enabled)
		{
			return;
		}
		selectCid = cId;
		objThum.GetComponent<TweenPosition>().enabled = true;
		objThum.GetComponent<TweenPosition>().ResetToBeginning();

		// Id 0 is the empty-slot tag written by InitDispCharaInfo. For it the set button is greyed
		// out and its collider disabled, and a random message replaces the character details.
		GameObject objCommon = transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("HorizontalLine/CharacterTextWindow").gameObject;		GameObject GBtn = transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("HorizontalLine/SetBtnBg/Sprite").gameObject;
		if(cId == 0)
		{
			GBtn.GetComponent<UISprite>().color = Color.gray;
			GBtn.GetComponent<BoxCollider2D>().enabled = false;
			objCommon.transform.FindChild("TextContents").gameObject.SetActive(false);
			objCommon.transform.FindChild("TextContentsYet").gameObject.SetActive(true);
			//ランダムメッセージの指定
			int rand = Random.Range(1, 14);
			string randMsg = xmlData.GetRandomCharaMsg(rand);
			if(randMsg == null)
			{
				return;
			}
			objCommon.transform.FindChild("TextContentsYet/Explanation").gameObject.GetComponent<UILabel>().text = randMsg;
		}
		else
		{
			GBtn.GetComponent<UISprite>().color = Color.white;
			GBtn.GetComponent<BoxCollider2D>().enabled = true;
			objCommon.transform.FindChild("TextContents").gameObject.SetActive(true);
			objCommon.transform.FindChild("TextContentsYet").gameObject.SetActive(false);

			CommonCharacterData tempCcd = xmlData.GetCommonCharacterDataFromHeroId(cId);
			objCommon.transform.FindChild("TextContents/Name").gameObject.GetComponent<UILabel>().text = tempCcd.heroName;
			objCommon.transform.FindChild("TextContents/Explanation").gameObject.GetComponent<UILabel>().text = tempCcd.explanation;

			if(tempCcd.passive != 0)
			{
				CommonItemData tempCid = xmlData.GetCommonItemInfo(tempCcd.passive);
				objCommon.transform.FindChild("TextContents/Passive").gameObject.GetComponent<UILabel>().text = "特殊効果：      " + tempCid.itemName;
				objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.SetActive(true);
				GameObject atlasObj = Resources.Load("Atlas/" + tempCid.atlasName,  typeof(GameObject)) as GameObject ;
				objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.GetComponent<UISprite>().atlas = atlasObj.GetComponent<UIAtlas>();
				objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.GetComponent<UISprite>().spriteName = "item_icon_" + tempCid.itemId.ToString();
			}
			else
			{
				objCommon.transform.FindChild("TextContents/Passive").gameObject.GetComponent<UILabel>().text = "特殊効果：    なし";
				objCommon.transform.FindChild("TextContents/Passive/Sprite").gameObject.SetActive(false);
			}

			//パラメータ★
			SetParamStar(objCommon, tempCcd);
		}
	}

	/// <summary>
	/// ドラッグ開始時のカーソルコライダー有効化
	/// </summary>
	public void DragStartedCallBack()
	{
		// This is the only place in the class that touches the cursor collider, and it only ever
		// enables it.
		GameObject objCursor = transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("HorizontalLine/CharaCursor").gameObject;
		if(!objCursor.GetComponent<BoxCollider2D>().enabled)
		{
			objCursor.GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	/// <summary>
	/// Start registers this as onDragFinished, and its body is empty.
	/// </summary>
	public void DragFinishedCallBack()
	{
	}

	public void DragStoppedMoveCallBack()
	{
		Debug.Log("ccccc");
	}

	public void DragMomentMoveCallBack()
	{
		Debug.Log("ddddd");
	}
}
