/*
 * Instantiates effect prefabs from Resources/Prefabs/Effect at (1,1,1) with no rotation and
 * renames each clone. The two result effects are parented to the effect camera of the active
 * MissionManageController, so that object must be present when they are made.
 */
using UnityEngine;

/// <summary>
/// エフェクトをResourcesのプレハブから生成して名前を付ける
/// </summary>
public class CommonEffectFactory : MonoBehaviour {

	/// <summary>
	/// Reassigned in every method before use.
	/// </summary>
	string prePath;

	public GameObject CreateMissionResultFireWorks()
	{
		prePath = "Prefabs/Effect/";
		string objStr = "ResultFireWorks";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.transform.parent = GameObject.Find("MissionManageController").GetComponent<MissionManageController>().effectCamera.transform;
		obj.name = objStr;
		return obj;
	}

	public GameObject CreateMissionResultStar(int starNo)
	{
		prePath = "Prefabs/Effect/";
		string objStr = "ResultStar";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.transform.parent = GameObject.Find("MissionManageController").GetComponent<MissionManageController>().effectCamera.transform;
		// The suffix gives each star its own name, e.g. starNo 2 gives ResultStar_2.
		obj.name = objStr + "_" + starNo;
		return obj;
	}

	// 風向き（2,4,6,8）ごとの風エフェクト
	public GameObject CreateMissionWind(string direct)
	{
		prePath = "Prefabs/Effect/";
		string objStr = "MissionWind";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		// Left without a parent; the caller places it, and the suffix only names it.
		obj.name = objStr + "_" + direct;
		return obj;
	}
}
