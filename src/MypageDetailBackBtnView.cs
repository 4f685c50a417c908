/*
 * Closes the detail view: the back button slides the left and right detail panels off to opposite
 * sides and, once the left slide ends, destroys the object above the gray layer. Awake takes the
 * gray layer as this button's grandparent and finds both panels under it, so the hierarchy must
 * keep that shape.
 */
using UnityEngine;
using System.Collections;
using IFacebook;
using LitJson;

public class MypageDetailBackBtnView : MonoBehaviour {

	public MypageManageController mymc;
	GameObject grayLayer;

	GameObject leftDetail;
	GameObject rightDetail;

	//--------------------------------------
	//起動
	//--------------------------------------
	void Awake()
	{
		mymc		= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();

		grayLayer	= gameObject.transform.parent.gameObject.transform.parent.gameObject;
		leftDetail	= grayLayer.transform.FindChild("LeftDetail").gameObject;
		rightDetail	= grayLayer.transform.FindChild("RightDetail").gameObject;
	}

	//--------------------------------------
	//クリック処理
	//--------------------------------------
	void OnClick()
	{
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_NG);
		SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_OUT);

		Hashtable ht		= new Hashtable();
		ht.Add ("islocal",  true);
		ht.Add ("x",        -568);
		ht.Add ("time",     0.2f);
		ht.Add ("easetype", iTween.EaseType.easeInQuad);
		// Only the left tween calls back; its 0.2 s ends before the right panel's 0.3 s, so the
		// whole view is destroyed mid-slide.
		ht.Add ("oncomplete", "CompleteExecDetailMove");
		ht.Add ("oncompletetarget", gameObject);
		ht.Add ("oncompleteparams", gameObject);
		iTween.MoveTo(leftDetail, ht);

		Hashtable ht2		= new Hashtable();
		ht2.Add ("islocal",  true);
		ht2.Add ("x",        568);
		ht2.Add ("time",     0.3f);
		ht2.Add ("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(rightDetail, ht2);
	}

	void CompleteExecDetailMove(GameObject obj)
	{
		Destroy(grayLayer.transform.parent.gameObject);
	}
}
