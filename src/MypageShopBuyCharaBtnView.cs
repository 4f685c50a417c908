/*
 * Buy button for a shop character. Start adds a white layer from CommonButtonFactory and hooks the
 * end of its alpha tween. A click resizes and replays that fade for dur seconds with two sounds,
 * and when the fade ends ShopManageController.ExecBuyChara receives targetId and this button's
 * parent.
 */
using UnityEngine;

/// <summary>
/// Mypageショップのキャラ購入ボタンクラス
/// </summary>
public class MypageShopBuyCharaBtnView : MonoBehaviour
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
	/// targetId must be set before the fade ends, since FinishedCallback passes it unchecked; it
	/// defaults to 0.
	/// </summary>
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
		ShopManageController sc = GameObject.Find("ShopManageController").gameObject.GetComponent<ShopManageController>();
		// The purchase runs when the fade ends, not on the click itself, and the parent object is
		// passed along with the id.
		sc.ExecBuyChara(this._targetId, this.gameObject.transform.parent.gameObject);
	}
}
