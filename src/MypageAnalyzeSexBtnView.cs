/*
 * Makes the sex buttons of the analysis form act as a radio group. A click walks every sibling
 * under rootObj, marks the child whose targetId matches this button's as flagged with an "on"
 * background, and marks every other child unflagged with an "off" background. The OK button later
 * reads these flags.
 */
using UnityEngine;

/// <summary>
/// マイページ 分析に答えるポップアップ 性別ボタン
/// </summary>
public class MypageAnalyzeSexBtnView : MonoBehaviour
{
	private MypageManageController mymc;
	public GameObject rootObj;

	private int _targetId;
	public int targetId
	{
		get { return _targetId; }
		set { this._targetId = value; }
	}

	private bool _setFlg;
	public bool setFlg
	{
		get { return _setFlg; }
		set { this._setFlg = value; }
	}

	void Start ()
	{
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
	}

	private void OnClick()
	{
		foreach(Transform child in rootObj.transform)
		{
			// Matching is by id, so the clicked button itself passes this test and ends up on.
			if(child.gameObject.GetComponent<MypageAnalyzeSexBtnView>().targetId == _targetId)
			{
				child.gameObject.GetComponent<MypageAnalyzeSexBtnView>().setFlg = true;
				child.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "button_on";
			}
			else
			{
				child.gameObject.GetComponent<MypageAnalyzeSexBtnView>().setFlg = false;
				child.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = "button_off";
			}
		}
	}
}
