/*
 * When any collider enters this trigger, passes lockAction and the local position of this sensor's
 * parent to the main camera's ChangeCameraLock.
 */
using UnityEngine;

public class MissionCameraSensorView : MonoBehaviour {
	public MissionManageController mmc;
	private MissionMainCameraView mmcv;
	public int lockAction;
	// Use this for initialization
	void Awake () {
		if (null != GameObject.Find ("MissionManageController")) {
			mmc = GameObject.Find ("MissionManageController").gameObject.GetComponent<MissionManageController> ();	
		}
	}
	
	// Use this for ent_bonuser entering another rigidbody2D
	private void OnTriggerEnter2D(Collider2D c)
	{
		//キャラクターの位置をもらっておく
		Vector3 charaPos = gameObject.transform.parent.gameObject.transform.localPosition;
		// The camera view is fetched on every trigger, so mmc must have been found in Awake.
		mmcv = mmc.mainCamera.gameObject.GetComponent<MissionMainCameraView> ();
		mmcv.ChangeCameraLock (this.lockAction, charaPos);
	}
}
