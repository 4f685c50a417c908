/*
 * Builds a character from its id. With id 5, the path
 * Prefabs/Character/Character_005/Character_005 is loaded from Resources and instantiated at
 * (1,1,1), and the object is renamed CharacterSsObj whatever the id.
 */
using UnityEngine;

public class CommonCharaFactory : MonoBehaviour {
	
	private string prePath;

	//キャラクター生成
	public GameObject CreateCharacterView(int charaId){

		prePath = "Prefabs/Character/" 
			+"Character_" 
			+ string.Format ("{0:D3}", charaId) 
				+ "/";
		string prefabName = "Character_" 
			+ string.Format ("{0:D3}", charaId);
		GameObject rObj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
		                                          new Vector3(1f, 
		            										  1f, 
		            										  1f), 
		                                          Quaternion.identity);
		rObj.name = "CharacterSsObj";
		return rObj;
	}
	
}
