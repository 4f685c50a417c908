/*
 * Builds popups from prefabs under Resources/Prefabs/Popup and attaches behaviour components to
 * fixed child paths inside them. Each path must exist in its prefab, since FindChild returning
 * null makes the .gameObject access throw. Components added here get Awake at once and Start
 * later, so fields set right after AddComponent are in place before Start.
 */
using UnityEngine;

/// <summary>
/// ポップアップをResourcesのプレハブから生成して名前を付ける
/// </summary>
public class CommonPopupFactory : MonoBehaviour {

	string prePath;

	/// <summary>
	/// Shared by every popup: loads, instantiates at (1,1,1) and names the clone objName.
	/// </summary>
	private GameObject Create(string prefabName, string objName)
	{
		prePath = "Prefabs/Popup/";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name = objName;
		return obj;
	}

	// アンケート
	public GameObject CreateAnalyzePopupView()
	{
		GameObject obj = Create("PopupAnalyze", "PopupAnalyze");
		// Contents1 through Contents3 each get the same button view.
		for (int i = 1; i <= 3; i++) {
			obj.transform.FindChild("Background/Contents" + i + "/Background").gameObject.AddComponent<MypageAnalyzeWhiteBtnView>();
		}
		return obj;
	}

	// 事前登録コード
	public GameObject CreatePreRegPopupView()
	{
		GameObject obj = Create("PopupPreReg", "PopupPreReg");
		for (int i = 1; i <= 3; i++) {
			obj.transform.FindChild("Background/Contents" + i + "/Background").gameObject.AddComponent<MypagePreRegWhiteBtnView>();
		}
		obj.transform.FindChild("BackgroundInput/GroupInput/CloseBtn").gameObject.AddComponent<MypagePreRegCloseModel>();
		return obj;
	}

	// ログインボーナス（ルーレット）
	public GameObject CreateLoginBonusPopupView()
	{
		GameObject obj = Create("PopupLoginBonus", "PopupLoginBonus");
		obj.transform.FindChild("Window/Cursor").gameObject.AddComponent<MypageLoginCursorView>();
		obj.transform.FindChild("LoginBonusManageController").gameObject.AddComponent<LoginBonusManageController>();
		return obj;
	}

	public GameObject CreateChgCharaNoticePopupView()
	{
		GameObject obj = Create("PopupChgCharaNotice", "PopupChgCharaNotice");
		// dur is set on the new component straight away, before its Start runs.
		obj.transform.FindChild("DetailContents/OkBtn").gameObject.AddComponent<MypageChgCharaNoticeBtnView>().dur = 0.15f;
		return obj;
	}

	public GameObject CreateConfigPopupView(string objName)
	{
		return Create("PopupMypageConfig", objName);
	}

	public GameObject CreateFreePbPopupView()
	{
		GameObject obj = Create("PopupFreePb", "PopupFreePb");
		obj.transform.FindChild("DetailContents/OkBtn").gameObject.AddComponent<MypageFreePbCloseModel>();
		return obj;
	}

	public GameObject CreateMissionPausePopupView(string objName)
	{
		return Create("PopupMissionPause", objName);
	}

	public GameObject CreatePresentPopupView()
	{
		return Create("PopupPresent", "PopupPresent");
	}

	public GameObject CreatePurchasePopupView()
	{
		GameObject obj = Create("PopupConfirmPurchase", "PopupConfirmPurchase");
		obj.transform.FindChild("DetailContents/OkBtn").gameObject.AddComponent<MypagePurchaseCloseModel>();
		return obj;
	}

	// リトライ（1:リタイア確認 2:クラッシュ）
	public GameObject CreateRetryView(int type)
	{
		// type picks the prefab, e.g. 2 loads PopupRetry_2, but the clone is always named
		// PopupRetry.
		GameObject obj = Create("PopupRetry_" + type, "PopupRetry");
		obj.transform.FindChild("Background/CloseBtn").gameObject.AddComponent<MissionRetryCloseModel>();
		// Only the type 1 prefab has a RetireBtn to wire up.
		if (type == 1) {
			// リタイア：閉じるボタンと同じくポップアップを消し、使わなかったアイテムを戻してマイページへ
			MissionManageController mmc = GameObject.Find("MissionManageController").GetComponent<MissionManageController>();
			SceneManageController sceneMng = GameObject.Find("SceneManageController").GetComponent<SceneManageController>();
			GameObject retire = obj.transform.FindChild("Background/RetireBtn").gameObject;
			retire.AddComponent<MissionRetryCloseModel>();
			// EventDelegate.Set replaces the button's existing onClick delegates, and
			// ExecPreBackMypage runs before the fade starts.
			EventDelegate.Set(retire.GetComponent<UIButton>().onClick, delegate {
				mmc.ExecPreBackMypage();
				sceneMng.BlackFadeOut(Define.SCENE_NO_MYPAGE);
			});
		}
		return obj;
	}

	public GameObject CreateTitleOtherPopupView()
	{
		GameObject obj = Create("PopupTitleOther", "PopupTitleOther");
		obj.transform.FindChild("DetailContents/CloseBtn").gameObject.AddComponent<MypageTitleOtherCloseModel>();
		return obj;
	}
}
