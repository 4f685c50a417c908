/*
 * Reads the chosen sex and age from the analysis input form, swaps the input group for the
 * confirmation group, and sends both values to the page controller. Each sex and age button keeps
 * its own selection flag, so this button only needs to find the first flagged child under sexObj
 * and under ageObj.
 */
using UnityEngine;

/// <summary>
/// マイページ 分析に答えるポップアップ OKボタン
/// </summary>
public class MypageAnalyzeOkBtnView : MonoBehaviour
{
	private MypageManageController mymc;
	public GameObject sexObj;
	public GameObject ageObj;

	void Start ()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
	}

	private void OnClick()
	{
		//性別取得
		int sex = 1;

		foreach(Transform child in sexObj.transform)
		{
			if(child.gameObject.GetComponent<MypageAnalyzeSexBtnView>().setFlg)
			{
				sex = child.gameObject.GetComponent<MypageAnalyzeSexBtnView>().targetId;
				break;
			}

		}

		// This default is used when no age child is flagged. It is the same value the form setup
		// gives to the first age button.
		int age = (int)EnumMyPage.MYPAGE_10TH;
		foreach(Transform child in ageObj.transform)
		{
			if(child.gameObject.GetComponent<MypageAnalyzeAgeBtnView>().setFlg)
			{
				age = child.gameObject.GetComponent<MypageAnalyzeAgeBtnView>().targetId;
				break;
			}

		}

		// sexObj is GroupInput/GroupSex, so its parent is GroupInput. That parent's parent holds
		// GroupConfirm, and both confirm paths below are looked up from there.
		sexObj.transform.parent.gameObject.SetActive(false);
		sexObj.transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("GroupConfirm").gameObject.SetActive(true);
		sexObj.transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("GroupConfirm/OkBtn").gameObject.AddComponent<MypageAnalyzeConfBtnView>();
		sexObj.transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("GroupConfirm/OkBtn").gameObject.GetComponent<MypageAnalyzeConfBtnView>().dur = 0.2f;

		//分析情報送信
		mymc.HttpSetUserAnalyze(sex, age);
	}
}
