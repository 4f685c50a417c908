/*
 * On click this button plays a scale tween and the OK sound. When the tween finishes, its callback
 * finds MypageManageController by scene name and asks it to apply the changed item set. Start must
 * register that callback before any click.
 */
using UnityEngine;

/*=============================================================*/
/* クラス説明
/*	マイページのアイテムセットボタンクラス						
/*=============================================================*/
public class MypageItemSetBtnView : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		EventDelegate.Set(gameObject.GetComponent<TweenScale>().onFinished, FinishedCallback);
	}
	
	void OnClick()
	{
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
	}

	public void FinishedCallback()
	{
		MypageManageController c = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		c.ExecChangeSetItem();
	}
}
