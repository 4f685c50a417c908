/*
 * Handles a white-flash button in the analysis popup and the popup changes that follow it. Start
 * builds a white layer, parents it under this button, and hooks the end of its alpha tween to
 * FinishedCallback. A click resizes the layer and replays the tween. FinishedCallback may set the
 * analyze flag, then slides the popup's Background out of view. CompleteMoveAnalyze then either
 * builds the input form with its button components or destroys the popup and asks the controller
 * for the next popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// マイページ 分析に答えるポップアップ 白ボタン
/// </summary>
public class MypageAnalyzeWhiteBtnView : MonoBehaviour
{
	private MypageManageController mymc;
	private CommonButtonFactory cbf;
	private GameObject whiteLayer;	//ボタンを押した時に出る白レイヤー
	public GameObject rootObj;

	private float _dur;	//白レイヤーの見せる時間
	public float dur
	{
		get { return _dur; }
		set { this._dur = value; }
	}

	private int _targetId;	//黄１黄２青の区別
	public int targetId
	{
		get { return _targetId; }
		set { this._targetId = value; }
	}

	void Start ()
	{
		// Both lookups need scene objects with exactly these names to exist when Start runs.
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		cbf = GameObject.Find("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		whiteLayer = cbf.CreateButtonLayerWhite();
		// By default SetParent keeps the world position, so scale and position are set again on
		// the next lines. This puts the layer at unit scale, 44 units below this button's origin.
		whiteLayer.transform.SetParent(this.transform);
		whiteLayer.transform.localScale = new Vector3(1f, 1f, 1f);
		whiteLayer.transform.localPosition = new Vector3(0f, -44f, 0f);
		// EventDelegate.Set replaces any handlers already in onFinished, so FinishedCallback
		// becomes the tween's only finish handler.
		EventDelegate.Set(whiteLayer.GetComponent<TweenAlpha>().onFinished, FinishedCallback);
	}

	private void OnClick()
	{
		Debug.Log("click");

		//白レイヤーの大きさ調整
		ResizeLayer();

		//白レイヤー出す処理
		whiteLayer.GetComponent<TweenAlpha>().enabled = true;
		// The duration comes from the dur property. An unassigned float field is 0.
		whiteLayer.GetComponent<TweenAlpha>().duration = _dur;
		// Rewinding the enabled tween makes every click replay the flash from the start.
		whiteLayer.GetComponent<TweenAlpha>().ResetToBeginning();

		//SE
		SoundManager.Instance.PlaySE((int)EnumSoundSE.SE_SYSTEM_01);
	}

	/// <summary>
	/// 白レイヤーの大きさの調整
	/// </summary>
	public void ResizeLayer()
	{
		var graphics = whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();
		// The layer is given a fixed 938 by 68 rect, and its position is then set back to the -44
		// offset used in Start.
		graphics.SetRect(0, 0, 938, 68);
		whiteLayer.transform.localPosition = new Vector3(0f, -44f, 0f);
	}

	/// <summary>
	/// 白レイヤーが出終わったあとのコールバック
	/// </summary>
	public void FinishedCallback()
	{
		Debug.Log("other_no:" + _targetId);

		CharacterGameDataController cgdc = GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();

		//SE
		SoundManager.Instance.PlaySE((int)EnumSoundSE.SE_SYSTEM_05);

		// Only the analyze id changes any state here. The parts and tutorial ids, and any other
		// id, go straight on to the shared closing animation.
		switch(_targetId)
		{
		case (int)EnumMyPage.MYPAGE_CHANGE_PARTS:
			break;

		case (int)EnumMyPage.MYPAGE_CHANGE_TUTORIAL:
			break;

		case (int)EnumMyPage.MYPAGE_CHANGE_ANALYZE:

			//分析フラグ切り替え
			cgdc.etcData.analyzeFlg = true;
			break;
		}

		//アニメーションしてポップアップを閉じる
		Hashtable args = new Hashtable();
		args.Add("islocal", true);
		args.Add("y", 960);
		args.Add("time", 0.2f);
		args.Add("oncomplete", "CompleteMoveAnalyze");
		args.Add("oncompletetarget", this.gameObject);
		args.Add("oncompleteparams", rootObj);
		args.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(rootObj.transform.FindChild("Background").gameObject, args);
	}

	/// <summary>
	/// ポップアップ閉じるアニメーションのコールバック
	/// </summary>
	private void CompleteMoveAnalyze(GameObject obj)
	{
		Debug.Log(" move complete:" + obj.name);

		//ポップアップの生成
		rootObj.gameObject.transform.FindChild("Background").gameObject.SetActive(false);
		// The parts id is the only one that opens the input form. Every other id destroys the
		// popup instead.
		if(_targetId == (int)EnumMyPage.MYPAGE_CHANGE_PARTS)
		{
			rootObj.gameObject.transform.FindChild("BackgroundInput").gameObject.SetActive(true);
			GameObject input = rootObj.gameObject.transform.FindChild("BackgroundInput").gameObject;

			//性別選択ボタン
			input.transform.FindChild("GroupInput/GroupSex/ButtonMan").gameObject.AddComponent<MypageAnalyzeSexBtnView>();
			input.transform.FindChild("GroupInput/GroupSex/ButtonMan").gameObject.GetComponent<MypageAnalyzeSexBtnView>().targetId = 0;
			input.transform.FindChild("GroupInput/GroupSex/ButtonMan").gameObject.GetComponent<MypageAnalyzeSexBtnView>().setFlg = true;
			input.transform.FindChild("GroupInput/GroupSex/ButtonMan").gameObject.GetComponent<MypageAnalyzeSexBtnView>().rootObj = input.transform.FindChild("GroupInput/GroupSex").gameObject;
			input.transform.FindChild("GroupInput/GroupSex/ButtonWoman").gameObject.AddComponent<MypageAnalyzeSexBtnView>();
			input.transform.FindChild("GroupInput/GroupSex/ButtonWoman").gameObject.GetComponent<MypageAnalyzeSexBtnView>().targetId = 1;
			input.transform.FindChild("GroupInput/GroupSex/ButtonWoman").gameObject.GetComponent<MypageAnalyzeSexBtnView>().setFlg = false;
			input.transform.FindChild("GroupInput/GroupSex/ButtonWoman").gameObject.GetComponent<MypageAnalyzeSexBtnView>().rootObj = input.transform.FindChild("GroupInput/GroupSex").gameObject;

			//年齢選択ボタン
			int count = (int)EnumMyPage.MYPAGE_10TH;
			bool defFlg = true;
			foreach(Transform child in input.transform.FindChild("GroupInput/GroupAge"))
			{
				input.transform.FindChild("GroupInput/GroupAge/Button"+count.ToString()).gameObject.AddComponent<MypageAnalyzeAgeBtnView>();
				input.transform.FindChild("GroupInput/GroupAge/Button"+count.ToString()).gameObject.GetComponent<MypageAnalyzeAgeBtnView>().targetId = count;
				input.transform.FindChild("GroupInput/GroupAge/Button"+count.ToString()).gameObject.GetComponent<MypageAnalyzeAgeBtnView>().setFlg = defFlg;
				input.transform.FindChild("GroupInput/GroupAge/Button"+count.ToString()).gameObject.GetComponent<MypageAnalyzeAgeBtnView>().rootObj = input.transform.FindChild("GroupInput/GroupAge").gameObject;
				count++;
				defFlg = false;
			}

			//okボタン
			input.transform.FindChild("GroupInput/OkBtn").gameObject.AddComponent<MypageAnalyzeOkBtnView>();
			input.transform.FindChild("GroupInput/OkBtn").gameObject.GetComponent<MypageAnalyzeOkBtnView>().sexObj = input.transform.FindChild("GroupInput/GroupSex").gameObject;
			input.transform.FindChild("GroupInput/OkBtn").gameObject.GetComponent<MypageAnalyzeOkBtnView>().ageObj = input.transform.FindChild("GroupInput/GroupAge").gameObject;

			//アニメーションして入力ポップアップを表示
			Hashtable args = new Hashtable();
			args.Add("islocal", true);
			args.Add("y", 320);
			args.Add("time", 0.2f);
			args.Add("easetype", iTween.EaseType.easeInQuad);
			// The input form slides to local y 320, and no completion callback is set.
			iTween.MoveTo(rootObj.transform.FindChild("BackgroundInput").gameObject, args);
		}
		else
		{
			// For every id except parts, the whole popup is destroyed before the controller
			// creates the follow-up popup.
			Destroy(rootObj);

			//分析完了ポップアップ生成
			mymc.CreatePreRegistPopup();
		}
	}
}
