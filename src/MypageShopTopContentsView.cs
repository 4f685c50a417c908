/*
 * Shop top tile. A click scales this button and records its grandparent as the contents object.
 * When the scale tween ends, the group above that object slides up to y 960, then it is hidden and
 * the shop builds the item, character or power ball list chosen by the contents object's tag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Mypageショップのトップコンテンツクラス
/// </summary>
public class MypageShopTopContentsView : MonoBehaviour
{
	private GameObject _contentsObj;

	// Use this for initialization
	void Start()
	{
		EventDelegate.Set(gameObject.GetComponent<TweenScale>().onFinished, FinishedCallback);
	}
	
	void OnClick()
	{
		// _contentsObj is set on click and read by both callbacks, so it must be set before either
		// callback runs.
		this._contentsObj = this.gameObject.transform.parent.gameObject.transform.parent.gameObject;
		this.gameObject.GetComponent<TweenScale>().enabled = true;
		this.gameObject.GetComponent<TweenScale>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
	}

	public void FinishedCallback()
	{
		GameObject topGrp = this._contentsObj.transform.parent.gameObject;

		Hashtable args = new Hashtable();
		args.Add("islocal", true);
		args.Add("y", 960);
		args.Add("time", 0.2f);
		args.Add("easetype", iTween.EaseType.easeInQuad);
		args.Add("oncomplete", "CompleteMoveOutCallBack");
		args.Add("oncompletetarget", this.gameObject);
		args.Add("oncompleteparams", topGrp);
		iTween.MoveTo(topGrp, args);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);
	}

	public void CompleteMoveOutCallBack(GameObject tObj)
	{
		GameObject topGrp = this._contentsObj.transform.parent.gameObject;
		topGrp.SetActive(false);
		ShopManageController smcc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
		// The tag must be an integer string, since int.Parse throws otherwise; a number that
		// matches no SHOP_CONTENTS value builds nothing but still plays the sound.
		int tgNo = int.Parse(this._contentsObj.tag);
	 	if (tgNo == Define.SHOP_CONTENTS_ITEM) {
			smcc.CreateShopItem();
		}
		else if (tgNo == Define.SHOP_CONTENTS_CHARA) {
			smcc.CreateShopCharacter();
		}
		else if (tgNo == Define.SHOP_CONTENTS_PB) {
			smcc.CreateShopPowerBall();
		}
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);
	}
}
