/*
 * Buy button for a shop item. Start adds a white layer from CommonButtonFactory and hooks the end
 * of its alpha tween. A click resizes and replays that fade for dur seconds with the OK sound, and
 * when the fade ends ShopManageController.ExecBuyItem receives itemId and this button's parent.
 */
using UnityEngine;

/// <summary>
/// Mypageショップのアイテム購入ボタンクラス
/// </summary>
public class MypageShopBuyItemBtnView : MonoBehaviour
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
	/// itemId must be set before the fade ends; it defaults to 0 and is passed on as is.
	/// </summary>
	private int _itemId;
	public int itemId
	{
		set {
			_itemId = value;
		}

		get {
			return _itemId;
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
		// ShopManageController is found by scene name at each purchase, so it must exist while
		// this button is in use.
		sc.ExecBuyItem(this._itemId, this.gameObject.transform.parent.gameObject);
	}
}
