/*
 * Keeps a screen background's mission id, order id and direction, all set through Init, and uses
 * the direction to place an order sensor. SetOrderSensor takes a new sensor from the stage
 * factory, then sizes, turns and positions it for the direction. It then parents the sensor under
 * this background without keeping its world position, so the local values set here end up relative
 * to the background.
 */
using UnityEngine;

public class MissionBgView : MonoBehaviour {
	public MissionManageController mmc;
	private MissionStageFactory msf;
	public int missionId;
	public int orderId;
	//キャラの逆向き（どちらに飛んでくるか注文センサで判定したら指定されたとおりの位置にファクトリを置く）
	public int direction;

	void Awake () {
		mmc = GameObject.Find ("MissionManageController").gameObject.GetComponent<MissionManageController> ();
		msf = GameObject.Find ("MissionStageFactory").gameObject.GetComponent<MissionStageFactory> ();
	}


	void Start () {
	}
  
	//注文番号と逆方向を取得　画面を表す背景クラス
	public void Init(int m, int o, int d){
		missionId = m;
		orderId = o;
		direction = d;
	}
	
	//注文番号と逆方向。どちら下から読み取ったかを画面クラスに渡す
	public void SetOrderSensor(){
		//画面に進行方向にセンサーを配置
		GameObject factorySencorPos = msf.CreateMissionSencorView ();
		//進行方向によってセンサーの位置を変える
		if (this.direction == Define.MISSION_DIRECT_RIGHT) {
			// Right: a thin 20x640 sprite turned 90 degrees, with a wider 1280x60 collider, placed
			// at x 640.
			factorySencorPos.GetComponent <UISprite>().height = 20;
			factorySencorPos.GetComponent <UISprite>().width = 640;
			factorySencorPos.transform.eulerAngles = new Vector3 (0, 0, 90);
			factorySencorPos.GetComponent <BoxCollider2D>().size = new Vector2(1280f, 60f);
			factorySencorPos.transform.localPosition = new Vector3 (640f, 0f, 0f); 			

		//logic8は下から
		} else if (this.direction == Define.MISSION_DIRECT_BOTTOM) {
			// Bottom and top keep the prefab's size and are only turned and moved to y -320 or
			// 320. Any other direction leaves the prefab's rotation and position as they are.
			factorySencorPos.transform.eulerAngles = new Vector3 (0, 0, 90);
			factorySencorPos.transform.localPosition = new Vector3 (0f, -320f, 0f); 
		//logic2は上から
		} else if (this.direction == Define.MISSION_DIRECT_TOP) {
			factorySencorPos.transform.eulerAngles = new Vector3 (0, 0, 90);
			factorySencorPos.transform.localPosition = new Vector3 (0f, 320f, 0f); 
		}
		factorySencorPos.transform.localScale = new Vector3 (1, 1, 1); 
		//背景の子に設置する
		factorySencorPos.transform.SetParent (this.gameObject.transform, false);
	}

}
