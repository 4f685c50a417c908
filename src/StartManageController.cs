/*
 * Builds the game's persistent objects at launch by giving each manager and factory its own
 * GameObject, marked to survive scene loads, with that component added. A FixCamera object is
 * scaled so that a point N pixels from the origin sits at N × 2 / SCREEN_HEIGHT_PIXEL units. The
 * SceneManageController is made last, after every other object exists. It gets the analytics
 * component and starts a black fade into the title scene.
 */
using UnityEngine;

/// <summary>
/// 起動：常駐オブジェクトを作り、タイトル画面を開く
/// </summary>
public class StartManageController : MonoBehaviour {

	void Awake () {
		Create<SoundManager>("SoundManager");
		Create<CharacterGameDataController>("CharacterGameDataController");
		Create<LoadXmlData>("XmlDataController");
		Create<SaveLoadManageController>("SaveLoadManageController");
		Create<CommonSceneFactory>("CommonSceneFactory");
		Create<CommonPopupFactory>("CommonPopupFactory");
		Create<CommonEffectFactory>("CommonEffectFactory");
		Create<CommonFactory>("CommonFactory");
		Create<CommonButtonFactory>("CommonButtonFactory");
		Create<CommonCharaFactory>("CommonCharaFactory");
		Create<MypageFactory>("MypageFactory");
		Create<MissionStageFactory>("MissionStageFactory");
		Create<UnityAdsManager>("UnityAdsManager");
		// UIカメラ：画面の高さ640が2ユニットになる大きさ
		GameObject fixCamera = new GameObject("FixCamera");
		fixCamera.transform.localScale = new Vector3(2.0f / Define.SCREEN_HEIGHT_PIXEL, 2.0f / Define.SCREEN_HEIGHT_PIXEL, 2.0f / Define.SCREEN_HEIGHT_PIXEL);
		DontDestroyOnLoad(fixCamera);
		SceneManageController scm = Create<SceneManageController>("SceneManageController");
		scm.gameObject.AddComponent<GoogleAnalyticsV3>();
		scm.BlackFadeOut(Define.SCENE_NO_TITLE);
	}

	/// <summary>
	/// Each call makes a new object, so calling it twice gives two instances. Unity runs a
	/// component's Awake inside AddComponent, which is why SoundManager.Instance is already set
	/// when the next line runs.
	/// </summary>
	private T Create<T>(string objName) where T : Component
	{
		GameObject obj = new GameObject(objName);
		DontDestroyOnLoad(obj);
		return obj.AddComponent<T>();
	}
}
