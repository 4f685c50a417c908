/*
 * Runs a login-bonus roulette on the my-page scene. On start it hands the rotating item ring to
 * the OK button's view and begins cycling four neon colour groups. DecelerateRoullete lengthens
 * the ring's rotation tween step by step. When the tween stops, AdjustItemIcon snaps the ring to
 * the nearest 30-degree slot, and the snap tween's finish callback StopRoullete grants the item
 * under the cursor. Granting updates the shared character data, shows a confirmation window under
 * this object's parent, saves all data and reports the receipt to the client.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginBonusManageController : CommonController
{
	/// <summary>
	/// Looked up in Awake, so it is set before any Start method runs, while the other references
	/// below are filled in Start.
	/// </summary>
	public CharacterGameDataController cgdc;
	private MypageManageController mymc;
	private GoogleAnalyticsV3 analytics;
	private MypageFactory myf;
	private GameObject neonsObj;
	private GameObject iconsObj;
	private GameObject okBtn;
	private GameObject cursorObj;
	
	public LoginBonusManageController ()
	{}
	
	protected override void Awake ()
	{
		base.Awake();
		cgdc = GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
	}
	
	private void Start ()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		myf = GameObject.Find("MypageFactory").gameObject.GetComponent<MypageFactory>();
		
		rootView = GameObject.Find("MypageScene").gameObject;
		// Neons, ItemRotate, Cursor and OkBtn are looked up under the Window child of this
		// object's parent. FindChild returns null for a missing path, and the trailing .gameObject
		// then throws.
		neonsObj = gameObject.transform.parent.gameObject.transform.FindChild("Window/Neons").gameObject;
		iconsObj = gameObject.transform.parent.gameObject.transform.FindChild("Window/ItemRotate").gameObject;
		cursorObj = gameObject.transform.parent.gameObject.transform.FindChild("Window/Cursor").gameObject;
		okBtn = gameObject.transform.parent.gameObject.transform.FindChild("Window/OkBtn").gameObject;
		// The view's dur and rouSt are assigned before Init receives the ring, so both values are
		// already in place when Init runs.
		okBtn.AddComponent<MypageLoginOkBtnView>();
		okBtn.GetComponent<MypageLoginOkBtnView>().dur = 0.15f;
		okBtn.GetComponent<MypageLoginOkBtnView>().rouSt = 1;
		okBtn.GetComponent<MypageLoginOkBtnView>().Init(iconsObj);
		
		// With the half-second wait, each tick lights the next of the four neon colour groups.
		StartCoroutine("CoroutineNeonTurnOnOff", 0.5f);
		
		analytics = GameObject.Find("SceneManageController").gameObject.GetComponent<GoogleAnalyticsV3>();
	}

	public void DecelerateRoullete ()
	{
		// Every 0.1 seconds, 0.1 is added to the ring tween's duration, which slows the spin.
		StartCoroutine("CoroutineDecelerateRoullete", 0.1f);
	}

	private void AdjustItemIcon()
	{
		// localEulerAngles.z comes back in the range 0 to 360. Each band below covers 30 degrees
		// centred on a multiple of 30, so for example 100 falls in (75,105] and snaps to 90.
		float nowRot = iconsObj.transform.localEulerAngles.z;
		float adjustRot = 0;
		
		Debug.Log("rot:" + nowRot);
		Debug.Log("adjust:" + adjustRot);
		
		// Angles above 345 match no band and leave adjustRot at 0, which is the same slot as 360.
		if(-15f < nowRot && 15f >= nowRot) {
			adjustRot = 0f;
		} else if(15f < nowRot && 45f >= nowRot) {
			adjustRot = 30f;
		} else if(45f < nowRot && 75f >= nowRot) {
			adjustRot = 60f;
		} else if(75f < nowRot && 105f >= nowRot) {
			adjustRot = 90f;
		} else if(105f < nowRot && 135f >= nowRot) {
			adjustRot = 120f;
		} else if(135f < nowRot && 165f >= nowRot) {
			adjustRot = 150f;
		} else if(165f < nowRot && 195f >= nowRot) {
			adjustRot = 180f;
		} else if(195f < nowRot && 225f >= nowRot) {
			adjustRot = 210f;
		} else if(225f < nowRot && 255f >= nowRot) {
			adjustRot = 240f;
		} else if(255f < nowRot && 285f >= nowRot) {
			adjustRot = 270f;
		} else if(285f < nowRot && 315f >= nowRot) {
			adjustRot = 300f;
		} else if(315f < nowRot && 345f >= nowRot) {
			adjustRot = 330f;
		}
		
		// The tween plays once for 0.5 seconds toward the snapped angle. Set replaces any earlier
		// onFinished delegate, so StopRoullete runs once the ring settles.
		TweenRotation tr = iconsObj.GetComponent<TweenRotation>();
		tr.style = UITweener.Style.Once;
		tr.duration = 0.5f;
		tr.to.z = adjustRot;
		tr.enabled = true;
        EventDelegate.Set(tr.onFinished, new EventDelegate.Callback(StopRoullete));
	}
	
	private void StopRoullete()
	{
		// The cursor view holds the item the ring stopped on, and its three fields are read only
		// after the snap tween has finished.
		int itemId = cursorObj.GetComponent<MypageLoginCursorView>().itemId;
		int itemType = cursorObj.GetComponent<MypageLoginCursorView>().itemType; 
		int cnt = cursorObj.GetComponent<MypageLoginCursorView>().cnt;
		
		string atlasName = string.Empty;
		string spriteName = string.Empty;
		string assetName = string.Empty;
		
		Debug.Log("id:" + itemId + " type:" + itemType + "count:" + cnt);
		
		//サウンド停止
		SoundManager.Instance.StopSE();
		
		// Every bonus adds one power ball whatever the item type. A power-ball prize then adds cnt
		// more, so cnt 5 gives 6 in total.
		cgdc.userData.PlusPowerBall(1);
		mymc.InitHeader();
		
		// パワーボールの場合は書き換え
		if(itemType == 3) {
			// Type 3 is handled as power balls, with cnt as the amount. itemId is overwritten with
			// cnt, so the client call at the end receives the amount.
			cgdc.userData.PlusPowerBall((uint)cnt);
			mymc.InitHeader();
			
			atlasName = "CommonAtlas_01";
			spriteName = "icon_powerball";
			assetName = "Power Ball";
			itemId = cnt;
			
			// GA送信
			analytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Login")
				.SetEventAction("PowerBall")
				.SetEventLabel("pb_" + cnt)
				.SetEventValue(1));
		} else {
			// Item info is read through loadXmlObj. The owned-item record is created with cnt if
			// none exists for this id, and otherwise increased by cnt.
			CommonItemData citData = loadXmlObj.GetCommonItemInfo(itemId);
			
			if(cgdc.GetHasItemDataByItemId(itemId) == null) {
				CommonHasItemData tmpData = new CommonHasItemData();
				tmpData.itemId = itemId;
				tmpData.itemType = itemType;
				tmpData.hasCount = cnt;
				cgdc.SetHasItemData(itemId, tmpData);
			} else {
				cgdc.IncreaseHasItemData(itemId, cnt);
			}
			
			atlasName = citData.atlasName;
			spriteName = "item_icon_" + citData.itemId;
			assetName = citData.itemName;
			
			// GA送信
			analytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Login")
				.SetEventAction("Item")
				.SetEventLabel("Item_" + citData.itemId)
				.SetEventValue(1));
		}
		
		// 獲得アイテムの確認表示
		GameObject getConfirm = myf.CreateMypageLoginConfirm();
		// The window is placed under the same parent as this controller, with unit scale and zero
		// local position.
		getConfirm.transform.parent = gameObject.transform.parent.gameObject.transform;
		getConfirm.transform.localScale = new Vector3(1f, 1f, 1f);
		getConfirm.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);
		
		GameObject dcObj = getConfirm.transform.FindChild("DetailContents").gameObject;
		
		// The atlas prefab is loaded from Resources/Atlas by name. For an unknown name
		// Resources.Load returns null, and the GetComponent call on the next line then throws.
		GameObject atlasObj = Resources.Load ("Atlas/" + atlasName, typeof(GameObject)) as GameObject;
		dcObj.transform.FindChild("TitleIcon").gameObject.GetComponent<UISprite> ().atlas = atlasObj.GetComponent<UIAtlas> ();
		dcObj.transform.FindChild("TitleIcon").gameObject.GetComponent<UISprite> ().spriteName = spriteName;
		dcObj.transform.FindChild("TextTitle").gameObject.GetComponent<UILabel>().text = assetName;
		dcObj.transform.FindChild("TextCount").gameObject.GetComponent<UILabel>().text = cnt + "個";
		// The close view's Init receives this object's parent rather than the confirmation window.
		dcObj.transform.FindChild("OkBtn").gameObject.AddComponent<MypageLoginCloseView>();
		dcObj.transform.FindChild("OkBtn").gameObject.GetComponent<MypageLoginCloseView>().Init(gameObject.transform.parent.gameObject);
	
		// loginFlg is set before SaveAllData, so the flag is included in the save.
		cgdc.etcData.loginFlg = true;
	
		slMng.SaveAllData ();
		
		// Called last, after the local save. For power balls itemId holds the amount.
		Client.GetInstance().SetLoginBonusReceived(itemType, itemId);
	}
	
	private IEnumerator CoroutineDecelerateRoullete (float t)
	{
		// The loop starts from the tween's current duration and ends once it reaches 3. Starting
		// from 1.0, that takes about 20 steps, or 2 seconds.
		TweenRotation tr = iconsObj.GetComponent<TweenRotation>();
		
		while(true) {
			yield return new WaitForSeconds(t);
			
			tr.duration += 0.1f;
			// At 3 the spin tween is disabled, and the ring is handed to AdjustItemIcon for the
			// snap.
			if(3 <= tr.duration) {
				tr.enabled = false;
				AdjustItemIcon();
				StopCoroutine("CoroutineDecelerateRoullete");
			}
		}
	}

	private IEnumerator CoroutineNeonTurnOnOff (float t)
	{
		// strTim steps through 0, 0.5, 1 and 1.5, then wraps to 0, so each group lights once every
		// two seconds. Sums of 0.5 are exact in float, so the equality tests match.
		float strTim = 0f;
		
		while(true) {
			yield return new WaitForSeconds(t);
			
			if(strTim == 0f) {
				// 黄色ネオン
				foreach(Transform chi in neonsObj.transform) {
					// Every child of Neons needs a tag that parses as an integer, or int.Parse
					// throws and ends the coroutine. The tag value selects the colour group.
					if(int.Parse(chi.gameObject.tag) == 1) {
						TweenAlpha ta = chi.gameObject.transform.FindChild("On").gameObject.GetComponent<TweenAlpha>();
						ta.enabled = true;
						// ResetToBeginning restarts the fade on the child's On object from its
						// first frame.
						ta.ResetToBeginning();
					}
				}
			} else if(strTim == 0.5f) {
				// 水色ネオン
				foreach(Transform chi in neonsObj.transform) {
					if(int.Parse(chi.gameObject.tag) == 2) {
						TweenAlpha ta = chi.gameObject.transform.FindChild("On").gameObject.GetComponent<TweenAlpha>();
						ta.enabled = true;
						ta.ResetToBeginning();
					}
				}
			} else if(strTim == 1f) {
				// 緑ネオン
				foreach(Transform chi in neonsObj.transform) {
					if(int.Parse(chi.gameObject.tag) == 3) {
						TweenAlpha ta = chi.gameObject.transform.FindChild("On").gameObject.GetComponent<TweenAlpha>();
						ta.enabled = true;
						ta.ResetToBeginning();
					}
				}
			} else if(strTim == 1.5f) {
				// 赤ネオン
				foreach(Transform chi in neonsObj.transform) {
					if(int.Parse(chi.gameObject.tag) == 4) {
						TweenAlpha ta = chi.gameObject.transform.FindChild("On").gameObject.GetComponent<TweenAlpha>();
						ta.enabled = true;
						ta.ResetToBeginning();
					}
				}
			}
			
			if(1.5f <= strTim) {
				strTim = 0f;
			} else {
				strTim += 0.5f;
			}
		}
	}
}
