/*
 * A mission-start button. A click plays a bounce tween and a sound, and when the tween finishes,
 * MypageManageController.ExecGoToMission receives the id stored by Init, so Init must run before
 * the tween ends.
 */
using UnityEngine;
using IFacebook;
using LitJson;

public class MypageGoToMissionBtnView : MonoBehaviour {

	public MypageManageController mymc;
	int _missionId;


	void Awake()
	{
		mymc		= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();

		EventDelegate.Set(gameObject.GetComponent<TweenScale>().onFinished,		new EventDelegate.Callback(FinishedCallback));
	}

	void OnClick()
	{
		gameObject.GetComponent<TweenScale>().enabled				= true;
		gameObject.GetComponent<TweenScale>().ResetToBeginning();

		SoundManager.Instance.PlaySE(Define.SE_IDX_ITEM_DASH);
	}

	public void Init(int mId)
	{
		_missionId				= mId;
	}

	public void FinishedCallback()
	{
		MypageManageController mymc			= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		mymc.ExecGoToMission(_missionId);
	}
}
