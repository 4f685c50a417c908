/*
 * Makes this camera follow the CharacterSsObj found under its View child by copying that object's
 * full local position every frame.
 */
using UnityEngine;

public class MissionSsCameraView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;
		
		//内部変数
		private GameObject targetCharaObj;

	    void Awake()
	    {
		targetCharaObj = transform.FindChild("View/CharacterSsObj").gameObject;
	    }
    
	    void Update()
	    {
		//カメラ追従のならわし
		//キャラクタ追従させるオブジェクトの座標を適用する
		Vector3 currentPos = targetCharaObj.transform.localPosition;
		currentPos.x = targetCharaObj.transform.localPosition.x;
	      transform.localPosition = currentPos;
	    }
}
