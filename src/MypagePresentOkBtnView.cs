/*
 * OK button for a present popup. Start adds a white layer from CommonButtonFactory as a child and
 * hooks the end of its alpha tween. A click resizes the layer and replays the fade for dur
 * seconds, and when the fade ends targetObj is destroyed.
 */
using UnityEngine;

/// <summary>
/// Mypageプレゼントのokボタンクラス
/// </summary>
public class MypagePresentOkBtnView : MonoBehaviour
{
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
	/// targetObj must be set from outside before the fade ends, because this class never assigns
	/// it.
	/// </summary>
	private GameObject _targetObj;
	public GameObject targetObj
	{
		set {
			_targetObj = value;
		}
		
		get {
			return _targetObj;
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
		// Each click resets the layer to 230 by 56 at the local origin before the fade starts.
		rect.SetRect(0.0f, 0.0f, 230.0f, 56.0f);
		whiteLayer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	/// <summary>
	/// コンテンツ終了のコールバック
	/// </summary>
	public void FinishedCallback()
	{
		GameObject.Destroy(this.targetObj);
	}
}
