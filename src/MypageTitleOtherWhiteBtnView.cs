/*
 * Gives a title-screen button a white flash followed by an external action. Start creates a white
 * layer child and hooks its tween's finish; a click replays the tween for dur seconds; when it
 * finishes, targetId picks terms, privacy policy or an inquiry mail. targetId and dur must be set
 * before the first click.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// タイトル画面その他ポップアップのボタン（1:利用規約 2:プライバシーポリシー 3:お問い合わせ）
/// </summary>
public class MypageTitleOtherWhiteBtnView : MonoBehaviour {

	private CommonButtonFactory cbf;
	private GameObject whiteLayer;

	private float _dur;
	public float dur
	{
		set { _dur = value; }
		get { return _dur; }
	}

	private int _targetId;
	public int targetId
	{
		set { _targetId = value; }
		get { return _targetId; }
	}

	void Start()
	{
		cbf = GameObject.Find("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		whiteLayer = cbf.CreateButtonLayerWhite();
		whiteLayer.transform.parent = this.transform;
		whiteLayer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		whiteLayer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		// EventDelegate.Set replaces any callbacks already on the tween.
		EventDelegate.Set(whiteLayer.GetComponent<TweenAlpha>().onFinished, FinishedCallback);
	}

	void OnClick()
	{
		whiteLayer.GetComponent<TweenAlpha>().enabled = true;
		whiteLayer.GetComponent<TweenAlpha>().duration = _dur;
		// Rewinds the tween so every click replays the whole flash.
		whiteLayer.GetComponent<TweenAlpha>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
	}

	public void FinishedCallback()
	{
		if (_targetId == 1) {
			Application.OpenURL(Define.SITE_URL + "terms.html");
		} else if (_targetId == 2) {
			Application.OpenURL(Define.SITE_URL + "privacy.html");
		} else if (_targetId == 3) {
			// The subject is URL-escaped as UTF-8 so it survives inside the mailto link; any
			// targetId other than 1 to 3 does nothing.
			Application.OpenURL("mailto:" + Define.INQUIRY_ADDRESS + "?subject=" + WWW.EscapeURL(Define.INQUIRY_SUBJECT, Encoding.UTF8));
		}
	}
}
