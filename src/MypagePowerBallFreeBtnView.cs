/*
 * Free power-ball button. On click it asks UnityAdsManager whether an ad is ready, and only then
 * shows a reward video and hides the header's GetPbFree marker.
 */
using UnityEngine;

/// <summary>
/// Mypagepowerボールのフリーボタンクラス
/// </summary>
public class MypagePowerBallFreeBtnView : MonoBehaviour
{
	private int _cbNo;
	private SaveLoadManageController slmng;
	private GameObject header;

	// Use this for initialization
	void Start()
	{
		this.slmng = GameObject.Find("SaveLoadManageController").gameObject.GetComponent<SaveLoadManageController>();
	}

	public void Init()
	{
		// Init must run before any click, since OnClick uses header.
		this.header = GameObject.Find("FixCamera/MypageScene/Mypage/BackGround/Header/BackGround").gameObject;
	}
	
	void OnClick()
	{
		UnityAdsManager uaMng = GameObject.Find("UnityAdsManager").gameObject.GetComponent<UnityAdsManager>();		
		if (uaMng.CheckAddReady()) {
			uaMng.ShowRewardVideoForPbFree(1);
			this.header.transform.FindChild("GetPbFree").gameObject.SetActive(false);
		}
	}
}
