/*
 * Moves this background layer left at speed units per second while the character view's moveFlg is
 * set, and snaps it back to the origin after one screen width. Init sets the speed and can replace
 * the character view found in Awake. Until Init runs, speed is 0 and the layer does not move.
 */
using UnityEngine;

public class MissionBackLayerView : MonoBehaviour {
	private MissionManageController mmc;
	private MissionCharacterView mcv;
	private int layerId;
	private float speedBase;
	private float speed;
	private GameObject childLayer1;
	private GameObject childLayer2;

	void Awake () {
		mmc = GameObject.Find ("MissionManageController").gameObject.GetComponent<MissionManageController> ();
		mcv = mmc.charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterView> ();
	}
	
	void Start () {		
		childLayer1 = gameObject.transform.FindChild ("Layer1").gameObject;
		childLayer2 = gameObject.transform.FindChild ("Layer2").gameObject;
	}

	void Update () {
		//キャラクターが動いているなら背景を右に流す
		if (mcv.moveFlg) {
			gameObject.transform.localPosition += Vector3.left * speed * Time.deltaTime;
			
			// The reset fires once x reaches -SCREEN_WIDTH_PIXEL. It also zeroes y and z, so any
			// other offset the layer had is lost.
			if(-Define.SCREEN_WIDTH_PIXEL >= gameObject.transform.localPosition.x){
				gameObject.transform.localPosition = new Vector3 (0, 0, 0);
			}
		} 
	}

	public void Init(int l, float sp, GameObject cObj){
		this.layerId = l;
		this.speed = sp;
		this.mcv = cObj.GetComponent<MissionCharacterView> ();
	}
}
