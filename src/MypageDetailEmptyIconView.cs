/*
 * Clicking an empty item slot asks MypageManageController to open the item-change screen and plays
 * the OK sound.
 */
using UnityEngine;
using IFacebook;
using LitJson;

public class MypageDetailEmptyIconView : MonoBehaviour {

	public MypageManageController mymc;

	//----------------------------
	//クリック
	//----------------------------
	void OnClick()
	{
		MypageManageController mymc			= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		mymc.CreateChgItemContents();
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);
	}
}
