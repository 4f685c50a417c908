/*
 * Drives one item icon in an item-selection list. Init copies the item's data, owned count and set
 * state, and OnClick toggles the icon between set and unset. Setting is refused, with a beep and a
 * message in the shared detail window, when none is owned, when a passive item shares its effect
 * with a set sibling or with the active hero's built-in passive, or when the counter has reached
 * its cap. The Title/Count label under rootObj holds the running tally of set items and is read
 * and rewritten on each toggle.
 */
using UnityEngine;
using IFacebook;
using LitJson;
using System;

public class MypageChgItemIconView : MonoBehaviour {

	public MypageManageController mymc;
	public CharacterGameDataController cgdc;
	public LoadXmlData loadXmlObj;

	GameObject _chgItemObj;

	int _itemId;
	public int itemId {
		get { return _itemId; }
		set { _itemId = value; }
	}

	int _itemType;
	int _effectId;
	public int effectId {
		get { return _effectId; }
		set { _effectId = value ; }
	}

	string _name;
	string _explanation;
	int _hasCount;
	[SerializeField]
	bool _isSet;
	public bool isSet {
		get { return _isSet;}
		set { _isSet = value; }
	}

	//--------------------------------------
	//起動
	//--------------------------------------
	void Awake()
	{
		mymc		= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		cgdc		= GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		loadXmlObj	= GameObject.Find("XmlDataController").gameObject.GetComponent<LoadXmlData>();
	}

	void Start () {
	
	}

	//--------------------------------------
	//初期化
	//--------------------------------------
	public void Init(CommonItemData ciData, CommonHasItemData hasData, CommonItemData setData, GameObject rootObj)
	{
		_isSet			= false;
		_itemId			= ciData.itemId;
		_explanation	= ciData.explanation;
		_name			= ciData.itemName;
		_itemType		= ciData.itemType;
		_effectId		= ciData.effectId;

		_chgItemObj		= rootObj;

		// With no ownership record, the method stops here: _hasCount keeps its current value and
		// the GrayOut and Count objects are not touched.
		if(hasData == null) return ;

		_hasCount		= hasData.hasCount;

		if(setData != null)
		{
			_isSet		= true;
			gameObject.transform.FindChild("GrayOut").gameObject.SetActive(false);
		}

		gameObject.transform.FindChild("Count").gameObject.GetComponent<UILabel>().text	= _hasCount.ToString();
	}

//---------------------------------------------
//クリック処理
//---------------------------------------------
void OnClick()
{
	Debug.Log("itemId:" + _itemId);
	GameObject detailTextObj		= _chgItemObj.transform.FindChild("BgWindow/DetailTextWindow").gameObject;
	GameObject countObj				= _chgItemObj.transform.FindChild("Title/Count").gameObject;

	detailTextObj.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text	= _name;

	// An active GrayOut overlay means the item is currently unset, so this branch tries to set it;
	// the else branch unsets it.
	if(gameObject.transform.FindChild("GrayOut").gameObject.activeSelf)
		{
			if(0 >= _hasCount)
			{
				detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= "このアイテムは持っていないようだ。\nアイテムショップを見てみよう。";
				SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_BEEP);
				return ;
			}

			if(_itemType == Define.ITEM_TYPE_PASSIVE)
			{
				bool existsSameEffect	= true;
				// Siblings are scanned for another selected item with the same effect.
				foreach(Transform t in gameObject.transform.parent.gameObject.transform)
				{
					// Skipping the matching itemId keeps the clicked icon from matching itself;
					// every child of the parent is expected to carry this component.
					if(_itemId == t.gameObject.GetComponent<MypageChgItemIconView>().itemId) continue;
					
					if(_effectId == t.gameObject.GetComponent<MypageChgItemIconView>().effectId)
					{
						if(t.gameObject.GetComponent<MypageChgItemIconView>().isSet)
						{
							existsSameEffect	= false;
							break;
						}
					}
				}
				if(existsSameEffect == false)
				{
					detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= "同じタイプのアイテムが、既に\n選択されているぞ！";
					SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_BEEP);
					return ;
				}

				// The title Count label is parsed as the number of items set so far, so its text
				// has to stay a plain integer or int.Parse throws.
				int num		= int.Parse(countObj.GetComponent<UILabel>().text);

				CommonHasCharacterData chcData		= cgdc.GetHasCharaDataActive();
				CommonCharacterData characterData	= loadXmlObj.GetCommonCharacterDataFromHeroId(chcData.heroId);
				CommonItemData itemData 			= loadXmlObj.GetCommonItemInfo(characterData.passive);

				// The null test lets a hero whose passive lookup yields nothing pass this check.
				if(itemData != null && itemData.effectId == _effectId)
				{
					detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= "このヒーローは同じタイプの\nアイテムを標準装備しているぞ。";
					SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_BEEP);
					return ;
				}

				// Passive items stop at five: a count of 4 passes and becomes 5, and a count of 5
				// is refused.
				if(num >= 5)
				{
					detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= "これ以上持ち込めない！\n必要なアイテムを厳選するんだ！";
					SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_BEEP);
					return ;
				}		

				_isSet			= true;	
				gameObject.transform.FindChild("GrayOut").gameObject.SetActive(false);
				num++;
				countObj.GetComponent<UILabel>().text	= String.Format(num.ToString());

				detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= _explanation;
			}
			else if(_itemType == Define.ITEM_TYPE_ACTIVE)
			{
				int num		= int.Parse(countObj.GetComponent<UILabel>().text);

				// This cap of 2 is tested against the same counter the passive branch raises, so,
				// for example, with two passive items set, no active item can be set.
				if(num >= 2)
				{
					detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= "これ以上持ち込めない！\n必要なアイテムを厳選するんだ！";
					SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_BEEP);
					return ;
				}
				_isSet			= true;
				gameObject.transform.FindChild("GrayOut").gameObject.SetActive(false);
				num++;
				countObj.GetComponent<UILabel>().text	= String.Format(num.ToString());	

				detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= _explanation;
			}
			// Reached after either successful set, and also by an item type that is neither
			// passive nor active, which changes no state.
			SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
		}
		else
		{
			_isSet			= false;
			gameObject.transform.FindChild("GrayOut").gameObject.SetActive(true);

			// Unsetting is never refused and decrements the counter with no lower bound.
			int num		= int.Parse(countObj.GetComponent<UILabel>().text);
			num--;
			countObj.GetComponent<UILabel>().text	= String.Format(num.ToString());
			detailTextObj.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text	= _explanation;
	
			SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
		}
	}
}
