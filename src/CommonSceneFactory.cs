/*
 * Builds the title, my-page and mission screens by loading a prefab from Resources under
 * Prefabs/Scenes. Each one is instantiated at (1, 1, 1) with no rotation, and the new root object
 * is returned to the caller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonSceneFactory : MonoBehaviour {

  private string prePath;

  public GameObject CreateMissionScene()
  {
    prePath = "Prefabs/Scenes/";
    string prefabNm = "SceneMission";
    GameObject res =
      (GameObject)Instantiate(Resources.Load(prePath + prefabNm), new Vector3(1, 1, 1), Quaternion.identity);
    // Renaming replaces Unity's default "(Clone)" suffix with a fixed name.
    res.name = "MissionMainScene";
    return res;
  }

  public GameObject CreateMypageScene()
  {
    prePath = "Prefabs/Scenes/";
    string prefabNm = "SceneMypage";
    GameObject res =
      (GameObject)Instantiate(Resources.Load(prePath + prefabNm), new Vector3(1, 1, 1), Quaternion.identity);
    res.name = "MypageScene";
    return res;
  }

  public GameObject CreateTitleScene()
  {
    prePath = "Prefabs/Scenes/";
    string prefabNm = "SceneTitle";
    GameObject res =
      (GameObject)Instantiate(Resources.Load(prePath + prefabNm), new Vector3(1, 1, 1), Quaternion.identity);
    res.name = "TitleScene";
    return res;
  }
}
