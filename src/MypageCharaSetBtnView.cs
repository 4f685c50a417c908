/*
 * Plays a scale tween when the set button is clicked. When the tween finishes, it reads charaId
 * from the sibling CharaCursor's cursor view and has the page controller make that character the
 * one in use.
 */
using UnityEngine;

/// <summary>
/// マイページ キャラ選択画面 セットボタン
/// </summary>
public class MypageCharaSetBtnView : MonoBehaviour
{
	void Start ()
	{
		EventDelegate.Set(gameObject.GetComponent<TweenScale>().onFinished, FinishedCallback);
	}

	private void OnClick()
	{
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenScale>().ResetToBeginning();

		//SE
		SoundManager.Instance.PlaySE((int)EnumSoundSE.SE_SYSTEM_01);
	}

	public void FinishedCallback()
	{
		MypageManageController mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		//該当キャラ情報
		int setId = transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("CharaCursor").GetComponent<MypageCharaCursorView>().charaId;

		//現在使用中キャラを決定
		mymc.ExecChangeUseChara(setId);
	}
}
