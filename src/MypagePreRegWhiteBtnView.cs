/*
 * Choice button in the pre-registration popup, keyed by targetId. A click fades a white layer for
 * dur seconds; when the fade ends, the Background panel slides up to y 960. Once iTween finishes,
 * targetId 1 opens the code input panel and wires its OK and clear buttons, while any other id
 * destroys the popup and opens the login bonus popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Mypageの事前登録白ボタンクラス
/// </summary>
public class MypagePreRegWhiteBtnView : MonoBehaviour
{
	private MypageManageController mymc;
	private CommonButtonFactory cbf;
	private GameObject whiteLayer;
	private float _dur;
	public float dur
	{
		set {
			_dur = value;
		}
		
		get {
			return _dur;
		}
	}
	public GameObject rootObj;
	private int _targetId;
	public int targetId
	{
		set {
			_targetId = value;
		}

		get {
			return _targetId;
		}
	}

	void Start()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		cbf = GameObject.Find("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		this.whiteLayer = cbf.CreateButtonLayerWhite();
		this.whiteLayer.transform.parent = this.transform;
		this.whiteLayer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		this.whiteLayer.transform.localPosition = new Vector3(0.0f, -44.0f, 0.0f);
		EventDelegate.Set(whiteLayer.GetComponent<TweenAlpha>().onFinished, FinishedCallback);
	}
	
	void OnClick()
	{
		Debug.Log("click");
		this.ResizeLayer();
		this.whiteLayer.GetComponent<TweenAlpha>().enabled = true;
		this.whiteLayer.GetComponent<TweenAlpha>().duration = _dur;
		this.whiteLayer.GetComponent<TweenAlpha>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
	}

	/// <summary>
	/// 画像広げすぎだわよ。
	/// </summary>
	public void ResizeLayer()
	{
		UIRect rect = whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();
		// This layer is wider than the other buttons' 230 by 56, and it stays at y -44 to match
		// Start.
		rect.SetRect(0.0f, 0.0f, 938.0f, 68.0f);
		whiteLayer.transform.localPosition = new Vector3(0.0f, -44.0f, 0.0f);
	}

	/// <summary>
	/// コンテンツ終了のコールバック
	/// </summary>
	public void FinishedCallback()
	{
		Debug.Log("other_no:" + _targetId);
		CharacterGameDataController sgdmng = GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);

		// targetId 3 sets the serial flag straight away, without the input step.
		if (_targetId == 3) {
			sgdmng.etcData.serialFlg = true;
		}

		Hashtable args = new Hashtable();
		args.Add("islocal", true);
		args.Add("y", 960);
		args.Add("time", 0.2f);
		args.Add("oncomplete", "CompleteMovePreReg");
		args.Add("oncompletetarget", this.gameObject);
		args.Add("oncompleteparams", this.rootObj);
		// oncompleteparams passes rootObj, but CompleteMovePreReg only logs its name and works
		// from the rootObj field.
		args.Add("easetype", iTween.EaseType.easeInQuad);
		// Only the Background child moves, not rootObj itself, so other children stay in place.
		iTween.MoveTo(rootObj.transform.FindChild("Background").gameObject, args);
	}
	
	private void CompleteMovePreReg(GameObject obj)
	{
		Debug.Log(" move complete:" + obj.name);
		rootObj.gameObject.transform.FindChild("Background").gameObject.SetActive(false);
		// Only targetId 1 leads to the input panel; any other value ends the popup here.
		if (_targetId == 1) {
			rootObj.gameObject.transform.FindChild("BackgroundInput").gameObject.SetActive(true);
			GameObject prroot = rootObj.gameObject.transform.FindChild("BackgroundInput").gameObject;
			// The OK handler is added only once, so reopening the panel reuses the existing
			// component and just refreshes its settings.
			if(prroot.transform.FindChild("GroupInput/OkBtn").gameObject.GetComponent<MypagePreRegInputOkBtnView>() == null)
				prroot.transform.FindChild("GroupInput/OkBtn").gameObject.AddComponent<MypagePreRegInputOkBtnView>();
			prroot.transform.FindChild("GroupInput/OkBtn").gameObject.GetComponent<MypagePreRegInputOkBtnView>().dur = 0.15f;
			prroot.transform.FindChild("GroupInput/OkBtn").gameObject.GetComponent<MypagePreRegInputOkBtnView>().rootObj = rootObj;
			// inputObj is the InputBox: MypagePreRegInputOkBtnView reads the Input value under it,
			// and its parent holds TextWrong.
			prroot.transform.FindChild("GroupInput/OkBtn").gameObject.GetComponent<MypagePreRegInputOkBtnView>().inputObj = prroot.transform.FindChild("GroupInput/InputBox").gameObject;
			/* 入力クリアボタン制御 */
			UIButton btn2 = prroot.transform.FindChild("GroupInput/InputBox/Button").gameObject.GetComponent<UIButton>();
			// Set replaces any earlier handlers, so repeated opens leave a single DeleteInputValue
			// on the clear button.
			EventDelegate.Set(btn2.onClick, DeleteInputValue);
			Hashtable args2 = new Hashtable();
			args2.Add("islocal", true);
			args2.Add("y", 320);
			args2.Add("time", 0.2f);
			args2.Add("easetype", iTween.EaseType.easeInQuad);
			// Slides the input panel into view at local y 320.
			iTween.MoveTo(rootObj.transform.FindChild("BackgroundInput").gameObject, args2);
		}
		else {
			GameObject.Destroy(this.rootObj);
			this.mymc.CreateLoginBonusPopup();
		}
	}

	/// <summary>
	/// シリアル番号入力のクリアボタン接続時
	/// </summary>
	private void DeleteInputValue()
	{
		// Clears both the label text and the UIInput value; clearing only the label would leave
		// the old value for the OK button to read.
		GameObject input = rootObj.gameObject.transform.FindChild("BackgroundInput/GroupInput/InputBox/Input/Label").gameObject;
		input.GetComponent<UILabel>().text = string.Empty;
		input.transform.parent.GetComponent<UIInput>().value = string.Empty;
	}
}
