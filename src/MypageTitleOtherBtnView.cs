/*
 * Title screen button that plays a scale tween and the OK sound on click. Once the tween finishes,
 * it has TitleManageController open its other popup, so the popup waits for the tween rather than
 * the click.
 */
using UnityEngine;

/// <summary>
/// Mypageタイトルのその他表示ボタン
/// </summary>
public class MypageTitleOtherBtnView : MonoBehaviour
{
	/// <summary>
	/// 生成時処理
	/// </summary>
	void Start()
	{
		EventDelegate.Set(gameObject.GetComponent<TweenScale>().onFinished, FinishedCallback);
	}
	
	/// <summary>
	/// クリック時処理
	/// </summary>
	void OnClick()
	{
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
	}

	/// <summary>
	/// コールバック時処理
	/// </summary>
	public void FinishedCallback()
	{
		TitleManageController tmc = GameObject.Find("TitleManageController").gameObject.GetComponent<TitleManageController>();
		tmc.CreateOtherPopup();
	}
}
