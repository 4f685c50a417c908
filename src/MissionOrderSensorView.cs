/*
 * Acts as a progress sensor inside a background section. On any trigger entry it reads the
 * parent's order id and asks the controller to build the next stage, so a section with order id 3
 * requests stage 4.
 */
using UnityEngine;

public class MissionOrderSensorView : MonoBehaviour 
{
		//デバッグ用変数
    	private MissionManageController mmc;
    	private Vector3 	currentPos;
    	private Vector3 	nextPos;

        void Awake()
        {
        	mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
        }
        void Start()
        {
        	
        }

        //進行センサ着弾時
	    void OnTriggerEnter2D(Collider2D c){
			//環境更新処理担当の座標に到達したときの処理
      		Debug.Log("collider:"+this.gameObject.transform.parent.gameObject.name);
			int nextID = this.gameObject.transform.parent.gameObject.GetComponent<MissionBgView>().orderId + 1;
			mmc.CreateNextMissionStage(nextID);
	    }
}
