/*
 * Start and stop button for a login-bonus roulette, driven by rouSt. Each click fades a white
 * layer for dur seconds. When the fade ends in state 1, it starts the rotation tween on the object
 * from Init, plays the looping sound and disables this collider; a second later it moves to state
 * 2 with a STOP! label. When the fade ends in state 2, it disables this collider, enables the
 * sibling Cursor collider and asks LoginBonusManageController to slow the roulette.
 */
using UnityEngine;

/// <summary>
/// Mypageログインのoボタンクラス
/// </summary>
public class MypageLoginOkBtnView : MonoBehaviour
{
	private CommonButtonFactory cbf;
	private GameObject whiteLayer;
	private GameObject _rorateObj;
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
	private int _rouSt;
	public int rouSt
	{
		set {
			_rouSt = value;
		}

		get {
			return _rouSt;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		cbf = GameObject.Find("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		this.whiteLayer = cbf.CreateButtonLayerWhite();
		this.whiteLayer.transform.parent = this.transform;
		this.whiteLayer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		this.whiteLayer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		EventDelegate.Set(whiteLayer.GetComponent<TweenAlpha>().onFinished, FinishedCallback);
	}

	public void Init(GameObject obj)
	{
		this._rorateObj = obj;
	}
	
	void OnClick()
	{
		this.ResizeLayer();
		this.whiteLayer.GetComponent<TweenAlpha>().enabled = true;
		this.whiteLayer.GetComponent<TweenAlpha>().duration = _dur;
		this.whiteLayer.GetComponent<TweenAlpha>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
	}
	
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
		LoginBonusManageController rt = GameObject.Find("LoginBonusManageController").gameObject.GetComponent<LoginBonusManageController>();
		// Any other rouSt value, including the default 0, does nothing when the fade ends.
		if (this._rouSt == 1) {
			this._rorateObj.GetComponent<TweenRotation>().enabled = true;
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			SoundManager.Instance.PlaySELoop(Define.SE_IDX_ROULETTE_LOOP);
			// The one-second delay blocks taps until InvokeFirstStep re-enables the collider.
			base.Invoke("InvokeFirstStep", 1f);
		}
		else if (this._rouSt == 2) {
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.transform.parent.gameObject.transform.FindChild("Cursor").gameObject.GetComponent<BoxCollider2D>().enabled = true;
			rt.DecelerateRoullete();
		}
	}

	/// <summary>
	/// This method is called by name through Invoke, so renaming it breaks the state 1 path.
	/// </summary>
	public void InvokeFirstStep()
	{
		this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
		this.gameObject.transform.FindChild("Text").gameObject.GetComponent<UILabel>().text = "STOP!";
		this._rouSt = 2;
	}
}
