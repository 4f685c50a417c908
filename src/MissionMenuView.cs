/*
 * At start, gives the BoostButton child its touch handler and points that handler at the object
 * named CharacterSsObj.
 */
using UnityEngine;

public class MissionMenuView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;

	    void Awake()
	    {
	        mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
	    }

      void Start(){
	  //開始時にブースターボタンのスクリプトを導入する
	  transform.FindChild("BoostButton").gameObject.AddComponent<MissionTouchBoostBtn>();
	  transform.FindChild("BoostButton").gameObject.GetComponent<MissionTouchBoostBtn>().rescuerObj = GameObject.Find("CharacterSsObj").gameObject;
	      }

}
