/*
 * Gives a button a white flash overlay on click; when the flash's alpha tween ends, it shrinks the
 * button's parent to zero and then destroys the grandparent. Start builds the overlay from
 * CommonButtonFactory and hooks the tween's finish to FinishedCallback, so OnClick only works
 * after Start has run, and dur sets the length of each flash.
 */
using UnityEngine;
using System.Collections;
using IFacebook;
using LitJson;

public class MypageChgCharaNoticeBtnView : MonoBehaviour {

	CommonButtonFactory cbf;
	GameObject whiteLayer;

	float _dur;
	public float dur {
		get { return _dur; }
		set { _dur = value; }
	}
	int _itemId;
	public int itemId {
		get { return _itemId; }
		set { _itemId = value; }
	}

	void Start()
	{
		cbf = GameObject.Find("CommonButtonFactory").gameObject.GetComponent<CommonButtonFactory>();
		whiteLayer = cbf.CreateButtonLayerWhite();
		whiteLayer.transform.SetParent(this.transform);
		whiteLayer.transform.localScale		= new Vector3(1.0f, 1.0f, 1.0f);
		whiteLayer.transform.localPosition	= new Vector3(0.0f, 0.0f, 0.0f);

		// EventDelegate.Set replaces any handlers already on the list, so FinishedCallback is the
		// only reaction to the overlay tween finishing.
		EventDelegate.Set(whiteLayer.GetComponent<TweenAlpha>().onFinished,		new EventDelegate.Callback(FinishedCallback));
	}

	//----------------------------
	//クリック
	//----------------------------
	void OnClick()
	{
		Debug.Log("click");
		ResizeLayer();
		whiteLayer.GetComponent<TweenAlpha>().enabled			= true;
		whiteLayer.GetComponent<TweenAlpha>().duration			= dur;
		whiteLayer.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	//----------------------------
	//白枠の拡大・縮小
	//----------------------------
	public void ResizeLayer()
	{
		UIRect backRect		= whiteLayer.GetComponent<UISprite>().GetComponent<UIRect>();

		backRect.SetRect(0.0f, 0.0f, 230.0f, 56.0f);

		whiteLayer.transform.localPosition	= new Vector3(0.0f, 0.0f, 0.0f);
	}

	public void FinishedCallback()
	{
		Hashtable ht = new Hashtable();
		ht.Add ("x", 0);
		ht.Add ("y", 0);
		ht.Add ("time", 0.15f);
		// The parent is scaled to zero over 0.15 s, and the grandparent is destroyed after 0.3 s,
		// which leaves the shrink time to finish first.
		GameObject sizingMask = gameObject.transform.parent.gameObject;
		iTween.ScaleTo(sizingMask, ht);

		Destroy(sizingMask.transform.parent.gameObject, 0.3f);
	}
}
