/*
 * Loads the ButtonLayerWhite prefab from Resources under Prefabs/Button, instantiates it at
 * (1,1,1) with no rotation, and names it; callers reparent it and reset its placement.
 */
using UnityEngine;

public class CommonButtonFactory : MonoBehaviour {
	
	private string prePath;

	public GameObject CreateButtonLayerWhite(){
		prePath = "Prefabs/Button/";
		string prefabName = "ButtonLayerWhite";
		GameObject rObj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
		                                          new Vector3(1f, 
		            										  1f, 
		                                                      1f), Quaternion.identity);
		rObj.name = "ButtonLayerWhite";
		return rObj;
	}
	
}
