/*
 * Switches screens under FixCamera. BlackFadeOut starts a coroutine that fades in a black overlay
 * over 0.5 seconds, destroys the current scene objects, builds the requested one with
 * CommonSceneFactory and adds the matching controller. AddController then fills the controller's
 * public GameObject fields that are still null by looking their names up in scenePaths. The
 * overlay is removed except on the way to the mypage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 画面遷移：暗転して今のシーンを消し、次のシーンを組み立てる
/// </summary>
public class SceneManageController : MonoBehaviour {

	// 次に遊ぶミッション
	public int mIdPlan;
	// マイページで最初に開くページ
	public int defSelectPage = 1;

	private CommonSceneFactory csf;

	// シーン上のオブジェクト（エディタで設定していたpublicフィールド）
	private static readonly Dictionary<string, string> scenePaths = new Dictionary<string, string> {
		{ "headerContents", "Mypage/BackGround/Header/BackGround" },
		{ "loading", "Loading" },
		{ "charaView", "StageContents/CharaView" },
		{ "mainCamera", "MainCamera" },
		{ "backLayerCamera", "BackLayerCamera" },
		{ "stageContents", "StageContents" },
		{ "effectCamera", "EffectCamera" },
	};

	void Awake () {
		csf = GameObject.Find("CommonSceneFactory").gameObject.GetComponent<CommonSceneFactory>();
	}

	public void BlackFadeOut(int sceneNo)
	{
		// Started by name, so StopCoroutine with the same name can cancel a pending change.
		StartCoroutine("CoroutineChangeScene", sceneNo);
	}

	private IEnumerator CoroutineChangeScene(int sceneNo)
	{
		GameObject fixCamera = GameObject.Find("FixCamera");
		GameObject black = new GameObject("BlackOutScreen");
		black.transform.parent = fixCamera.transform;
		TweenAlpha ta = black.AddComponent<TweenAlpha>();
		ta.from = 0f;
		ta.to = 1f;
		ta.duration = 0.5f;
		ta.enabled = true;
		yield return new WaitForSeconds(0.5f);

		// 今のシーンを消す
		foreach (Transform t in fixCamera.transform) {
			// The name test also catches MissionUIScene, so it is cleared with the main scene.
			if (t.gameObject.name.EndsWith("Scene")) {
				Destroy(t.gameObject);
			}
		}
		// Destroy takes effect at the end of the frame, so waiting one frame keeps the old scene
		// from overlapping the new one.
		yield return null;

		GameObject scene;
		if (sceneNo == Define.SCENE_NO_MYPAGE) {
			scene = csf.CreateMypageScene();
			Place(scene, fixCamera);
			AddController<MypageManageController>(scene);
		} else if (sceneNo == Define.SCENE_NO_MISSION) {
			scene = csf.CreateMissionScene();
			Place(scene, fixCamera);
			Place(new GameObject("MissionUIScene"), fixCamera);
			AddController<MissionManageController>(scene);
		} else {
			scene = csf.CreateTitleScene();
			Place(scene, fixCamera);
			AddController<TitleManageController>(scene);
		}

		// マイページは自分で暗転を消す
		if (sceneNo != Define.SCENE_NO_MYPAGE) {
			Destroy(black);
		}
	}

	private void Place(GameObject obj, GameObject parent)
	{
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	private void AddController<T>(GameObject scene) where T : CommonController
	{
		// The controller must sit on a child named after its type, e.g. MypageManageController;
		// AddComponent runs its Awake before the fields below are filled.
		T ctrl = scene.transform.FindChild(typeof(T).Name).gameObject.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields()) {
			// GetFields returns public fields, inherited ones included, so
			// CommonController.loading is filled from the Loading child.
			if (f.FieldType == typeof(GameObject) && f.GetValue(ctrl) == null && scenePaths.ContainsKey(f.Name)) {
				// A listed path missing from the scene makes the .gameObject access throw
				// NullReferenceException.
				f.SetValue(ctrl, scene.transform.FindChild(scenePaths[f.Name]).gameObject);
			}
		}
		// ローディング表示は隠しておく
		ctrl.loading.SetActive(false);
	}
}
