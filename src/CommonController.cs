/*
 * Base for scene controllers: Awake finds three shared managers by object name, so subclasses
 * overriding Awake must call base.Awake.
 */
using UnityEngine;

/// <summary>
/// 各シーン管理クラスの基底：共通のマネージャーを取得する
/// </summary>
public class CommonController : MonoBehaviour {

	// 基本パーツの親
	public GameObject rootView;
	// ローディング表示
	public GameObject loading;

	protected SceneManageController sceneMng;
	protected SaveLoadManageController slMng;
	protected LoadXmlData loadXmlObj;

	protected virtual void Awake () {
		// GameObject.Find sees only active objects, so each named manager must exist and be active
		// before this Awake, or a NullReferenceException follows.
		sceneMng = GameObject.Find("SceneManageController").gameObject.GetComponent<SceneManageController>();
		slMng = GameObject.Find("SaveLoadManageController").gameObject.GetComponent<SaveLoadManageController>();
		loadXmlObj = GameObject.Find("XmlDataController").gameObject.GetComponent<LoadXmlData>();
	}
}
