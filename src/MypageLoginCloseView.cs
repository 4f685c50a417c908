/*
 * Close button for a login popup. Start builds a white layer from CommonButtonFactory as a child
 * and hooks the end of its alpha tween. A click resizes the layer, runs the tween for dur seconds
 * and plays two sounds, and the end of the tween destroys the object passed to Init.
 */
using UnityEngine;

/// <summary>
/// Mypageログインの閉じるクラス
/// </summary>
public class MypageLoginCloseView : MonoBehaviour
{
	private CommonButtonFactory cbf;
	private GameObject whiteLayer;
	private GameObject _rootObj;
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

	/// <summary>
	/// Stores the object that FinishedCallback destroys when the fade ends.
	/// </summary>
	public void Init(GameObject obj)
	{
		_rootObj = obj;
	}
	
	void OnClick()
	{
		this.ResizeLayer();
		this.whiteLayer.GetComponent<TweenAlpha>().enabled = true;
		// The duration is read from dur on each click, so a value set after Start still applies.
		this.whiteLayer.GetComponent<TweenAlpha>().duration = _dur;
		this.whiteLayer.GetComponent<TweenAlpha>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);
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
		GameObject.Destroy(_rootObj);
	}
}
