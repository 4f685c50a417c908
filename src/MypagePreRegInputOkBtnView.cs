/*
 * OK button on a pre-registration code input. A click fades a white layer for dur seconds, and
 * when the fade ends FinishedCallback compares the input with a fixed code. A match sets the
 * serial flag, adds an inactive character entry if none exists, swaps the input group for the
 * confirm group wired with MypagePreRegConfOkView, saves, and notifies Client. A mismatch shows
 * TextWrong.
 */
using UnityEngine;

/// <summary>
/// Mypageの事前登録入力のOkボタンクラス
/// </summary>
public class MypagePreRegInputOkBtnView : MonoBehaviour
{
	private MypageManageController mymc;
	private SaveLoadManageController slmng;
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
	/// <summary>
	/// Both fields are assigned from outside after the component is added, as
	/// MypagePreRegWhiteBtnView does, and FinishedCallback needs both.
	/// </summary>
	public GameObject rootObj;
	public GameObject inputObj;

	void Start()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		slmng = GameObject.Find("SaveLoadManageController").gameObject.GetComponent<SaveLoadManageController>();
		cbf = GameObject.Find("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		this.whiteLayer = cbf.CreateButtonLayerWhite();
		this.whiteLayer.transform.parent = this.transform;
		this.whiteLayer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// Start places the layer at y -44, but ResizeLayer moves it to 0 on every click.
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
	}

	/// <summary>
	/// 画像広げすぎだわよ。
	/// </summary>
	public void ResizeLayer()
	{
		UIRect rect = whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();
		rect.SetRect(0.0f, 0.0f, 230.0f, 56.0f);
		whiteLayer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// コンテンツ終了のコールバック
	/// </summary>
	public void FinishedCallback()
	{
		CharacterGameDataController sgdmng = GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		string inputStr = this.inputObj.transform.FindChild("Input").GetComponent<UIInput>().value;
		// The comparison is exact and case-sensitive, so surrounding spaces or other casing take
		// the mismatch path.
		if (inputStr.Equals("ResQ")) {
			sgdmng.etcData.serialFlg = true;

			/* 
			 * 紐付けされてない場合はレスQを付加し、アクティブフラグを無効化 */
			CommonHasCharacterData mChar = new CommonHasCharacterData();
			mChar.heroId = 2;
			mChar.active = false;
			// The entry is added only when none exists for that id, so an entry already held is
			// left untouched.
			if (sgdmng.GetHasCharaData(mChar.heroId) == null) {
				sgdmng.SetHasCharaData(mChar.heroId, mChar);
			}
			
			rootObj.gameObject.transform.FindChild("BackgroundInput/GroupInput").gameObject.SetActive(false);
			rootObj.gameObject.transform.FindChild("BackgroundInput/GroupConfirm").gameObject.SetActive(true);
			// The confirm OK button gets its click handler here, then is told which panel to slide
			// away and which root to destroy.
			rootObj.gameObject.transform.FindChild("BackgroundInput/GroupConfirm/OkBtn").gameObject.AddComponent<MypagePreRegConfOkView>();
			rootObj.gameObject.transform.FindChild("BackgroundInput/GroupConfirm/OkBtn").gameObject.GetComponent<MypagePreRegConfOkView>().moveObj = rootObj.gameObject.transform.FindChild("BackgroundInput").gameObject;
			rootObj.gameObject.transform.FindChild("BackgroundInput/GroupConfirm/OkBtn").gameObject.GetComponent<MypagePreRegConfOkView>().rootObj = this.rootObj;
			// Saving comes after the flag and character changes, so both persist before Client is
			// notified.
			slmng.SaveAllData();
			Client.GetInstance().SetAnswerPreReg();			
		}
		else {
			this.inputObj.transform.parent.gameObject.transform.FindChild("TextWrong").gameObject.SetActive(true);
		}
	}
}
