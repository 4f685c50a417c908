/*
 * Swings a reticle back and forth around the original object while moveFlg is set, at the speed
 * given by that object's character view.
 */
using UnityEngine;

public class MissionReticleView : MonoBehaviour 
{
		//デバッグ用変数
		private MissionManageController mmc;
		
		//public変数
		public GameObject originalObj;
		public int speed;
		public bool moveFlg;
		
		//rotationに使用する変数
		private int rotateDirect;

        void Awake(){
	      mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
	      rotateDirect = 1;
	      moveFlg = true;
        }
    
        void Start()
        {
	  speed = originalObj.GetComponent<MissionCharacterView>().reticleSpeed;
        }
    
        void Update()
        {
	  if(moveFlg){
	      if(rotateDirect == 1){
		  transform.RotateAround(originalObj.transform.position, Vector3.forward, (speed*Time.deltaTime));
	      }else if(rotateDirect == -1){
		  transform.RotateAround(originalObj.transform.position, Vector3.back, (speed*Time.deltaTime));
	      }
	      
	      // Rotating forward from 0, the angle reaches 30 and the direction flips. Going back it
	      // wraps to 359 and flips again at 330, so the reticle sweeps about 30 degrees each side.
	      // Angles between 170 and 210, under 30 or over 330 keep the current direction.
	      if(30 <= (Mathf.CeilToInt(transform.eulerAngles.z)) ){
		  if(170 >= (Mathf.CeilToInt(transform.eulerAngles.z))){
		      rotateDirect = -1;
		  }
	      }
	      
	      if(330 >= (Mathf.CeilToInt(transform.eulerAngles.z))){
		  if(210 <= (Mathf.CeilToInt(transform.eulerAngles.z))){
		      rotateDirect = 1;
		  }
	      }
	  }
        }
}
