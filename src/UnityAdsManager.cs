/*
 * Initializes Unity Ads once with the game's id and shows the rewarded-video placement for two
 * rewards. Each Show passes a callback that acts only when the result is Finished, so skipped or
 * failed views give nothing. The retry reward finds the mission controller by name, removes its
 * PopupRetry child and restarts from the item checkpoint. The free-ball reward asks the
 * MypageManageController for a popup granting count balls.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 動画広告（リトライ時のコンティニュー、無料パワーボール）
/// </summary>
public class UnityAdsManager : MonoBehaviour {

	void Awake()
	{
		Advertisement.Initialize(Define.UNITY_ADS_ID);
	}

	public bool CheckAddReady()
	{
		return Advertisement.IsReady();
	}

	// リトライポップアップの広告：見終わったらチェックポイントから再開
	public void ShowRewardVideo()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = result => {
			if (result != ShowResult.Finished) {
				return;
			}
			MissionManageController mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
			Destroy(mmc.missionUI.transform.FindChild("PopupRetry").gameObject);
			mmc.RetryMission(Define.MISSION_RETRY_TYPE_RESTART_ITEM_CHECK);
		};
		Advertisement.Show("rewardedVideo", options);
	}

	// 無料パワーボール：見終わったら付与
	public void ShowRewardVideoForPbFree(int count)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = result => {
			if (result == ShowResult.Finished) {
				GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>().CreateGetFreePbPopup(count);
			}
		};
		Advertisement.Show("rewardedVideo", options);
	}
}
