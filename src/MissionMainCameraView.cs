/*
 * Moves the main camera each frame toward a point 225 units right of the rescuer, with the
 * vertical axis held or freed by lockNum. After InitCameraSetting it first slides right at 700
 * units per second until that point falls behind it, then follows directly. ChangeCameraLock
 * switches the lock mode and its start point. ChangeCameraLockTween eases the height back to the
 * controller's fixed height in 10-unit steps, then returns to mode 0.
 */
using UnityEngine;
using System.Collections;

public class MissionMainCameraView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;
		
		//内部変数
		private GameObject charaObj;
		/// <summary>
		/// 0 holds the height, 2 holds it while the rescuer is below the start point, 8 holds it
		/// while above, 4 follows freely.
		/// </summary>
		public int lockNum;
		[SerializeField]
		private Vector3 _lockStartPos;//固定解除を見る起点の座標
		public bool cannonFlg;//カメラライン初回固定演出中かどうか

	    void Awake()
	    {
	        mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
	    }
    
	    void Start()
	    {
	        //初期化処理
	        InitCameraSetting();
	    }
    
	    void Update()
	    {
	        //カメラ追従のならわし
	        //キャラクタ追従させるオブジェクトの座標を追従する
	        Vector3 currentPos = mmc.rescuerObj.transform.localPosition;
		    currentPos.x += 225;
	        if(lockNum == 0){
	        	  //y固定
		        Vector3 currentCameraPos = this.transform.localPosition;
		        currentPos.y = currentCameraPos.y;
		      } else if(lockNum == 2){
		        // Mode 2 lets the camera only rise: while the rescuer is below the start height,
		        // the camera keeps its own height.
		        if(this._lockStartPos.y > currentPos.y){
		            Vector3 currentCameraPos = this.transform.localPosition;
		            currentPos.y = currentCameraPos.y;
		        }
		      } else if(lockNum == 8){
		        if(this._lockStartPos.y < currentPos.y){
		            Vector3 currentCameraPos = this.transform.localPosition;
		            currentPos.y = currentCameraPos.y;
		        }
		      } else if(lockNum == 4){
		      		//固定解除
		      }
	        // While sliding, the computed target is used only to test when it has fallen behind
	        // the camera.
	        if(cannonFlg){
				//初期ライン固定時はゆっくりとカメラが動く
				this.transform.localPosition += Vector3.right * 700 * Time.deltaTime;
				//カメラのロック解除
				if(currentPos.x < this.transform.localPosition.x){
					cannonFlg = false;
				}
			}else{
			    this.transform.localPosition = currentPos;
			}
	    }
    
	    //カメラ表示調整処理
	    public void InitCameraSetting()
	    {
	        //キャラクターオブジェクトへの参照を取得
	        charaObj = mmc.charaView.transform.FindChild("CharacterSsObj").gameObject;
	        this.cannonFlg = true;
	        this.lockNum = 0;
	    }
    
	    //カメラ位置初期化処理
	    public void InitCameraPosition(Vector3 initPos)
	    {
	        this.gameObject.transform.localPosition = initPos;
	    }
    
	    //lockNum 0:固定　lockNum 2:↑上昇時固定　lockNum 8:↓降下時固定　lockNum 4:固定解除
	    public void ChangeCameraLock(int lFlg, Vector3 pos)
	    {
	        this.lockNum = lFlg;
		    this._lockStartPos = pos;
			if(lockNum == 0){
			    // Mode 0 snaps the height to the controller's fixed camera height at once, keeping
			    // x.
			    this.transform.localPosition = new Vector3(this.transform.localPosition.x, mmc.camHeightFix, 0);
		    }
	    }
    
	    //tweenでカメラの座標を変更する
	    //commandが終了した時点で、ロック座標の位置に移動する処理
		public void ChangeCameraLockTween(Vector3 pos, float moveSec)
	    {
	        StartCoroutine("CoroutineCameraLock",moveSec);
	    }
    
	    /// <summary>
	    /// Steps every t seconds; from height 100 toward a fixed height of 130 it shows 100, 110,
	    /// 120, then on reaching 130 snaps there and sets mode 0.
	    /// </summary>
	    private IEnumerator CoroutineCameraLock(float t)
	    {
	        Vector3 currentPos = this.transform.localPosition;
	        //基準より下にいるときはカメラを上に、基準より上にいるときはカメラを下にカメラの位置を変更するループ
	        float currentY = currentPos.y;
	        if(currentY < mmc.camHeightFix){
	            while(true){
	            yield return new WaitForSeconds(t);
	            this.transform.localPosition = new Vector3(this.transform.localPosition.x, currentY, 0);
	            currentY += 10;
	            if(currentY >= mmc.camHeightFix){
	                lockNum = 0;
	                this.transform.localPosition = new Vector3(this.transform.localPosition.x, mmc.camHeightFix, 0);
	                StopCoroutine("CoroutineCameraLock");
	            }
	          }
	      }else{
	            while(true){
	            yield return new WaitForSeconds(t);
	            this.transform.localPosition = new Vector3(this.transform.localPosition.x, currentY, 0);
	            currentY -= 10;
	            if(currentY <= mmc.camHeightFix){
	                lockNum = 0;
	                this.transform.localPosition = new Vector3(this.transform.localPosition.x, mmc.camHeightFix, 0);
	                StopCoroutine("CoroutineCameraLock");
	            }
	          }
	      }
	}
}
