/*
 * Instantiates shared mission prefabs from Resources/Prefabs/Common at (1,1,1) with no rotation
 * and renames each clone; none are parented here, so callers place them.
 */
using UnityEngine;

/// <summary>
/// ミッションの共通パーツをResourcesのプレハブから生成して名前を付ける
/// </summary>
public class CommonFactory : MonoBehaviour {

	/// <summary>
	/// Reassigned in every method before use.
	/// </summary>
	string prePath;

	// 画面を白く光らせるレイヤー
	public GameObject CreateBlockLayerWhite()
	{
		prePath = "Prefabs/Common/";
		string objStr = "BlockLayerWhite";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name = objStr;
		return obj;
	}

	// 風の注意アイコン（1:左 2:右）
	public GameObject CreateMissionWindIcon(int idx)
	{
		prePath = "Prefabs/Common/";
		string objStr = "GimmickWindIcon";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		// idx only changes the name, e.g. GimmickWindIcon_2; the same prefab is used.
		obj.name = "GimmickWindIcon_" + idx;
		return obj;
	}

	public GameObject CreateMissionMedalIcon()
	{
		prePath = "Prefabs/Common/";
		string objStr = "MissionMedal";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name = objStr;
		return obj;
	}

	// 要救助者（ステージごと）
	public GameObject CreateMissionPeople(int stageId)
	{
		prePath = "Prefabs/Common/";
		// The prefab depends on the stage, e.g. stageId 3 loads MissionPeople_3, but the clone is
		// always renamed MissionPeople so lookups by name work on every stage.
		string objStr = "MissionPeople_" + stageId;
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + objStr),
		                                         new Vector3(1.0f,1.0f,1.0f), Quaternion.identity);
		obj.name = "MissionPeople";
		return obj;
	}
}
