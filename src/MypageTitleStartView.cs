/*
 * Starts the game on a title-screen tap: Init must receive the title root first, and the click
 * calls CheckAppVersion on its TitleManageController child.
 */
using UnityEngine;

/// <summary>
/// タイトル画面：タップでゲーム開始
/// </summary>
public class MypageTitleStartView : MonoBehaviour {

	private GameObject titleObj;
	private bool startFlg = false;

	public void Init(GameObject obj)
	{
		titleObj = obj;
	}

	void OnClick()
	{
		// 二重タップ防止
		if (startFlg) {
			return;
		}
		// Never cleared, so each instance acts on one click only.
		startFlg = true;
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
		titleObj.transform.FindChild("TitleManageController").gameObject.GetComponent<TitleManageController>().CheckAppVersion();
	}
}
