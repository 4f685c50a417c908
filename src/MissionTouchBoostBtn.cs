/*
 * Turns boost-button presses into character actions according to the mission status. Start binds
 * the object named CharacterSsObj through InitBoostBtn, which also enables the button, and then
 * copies that object's base gravity. When the button is disabled, a press event only stops fuel
 * use. In the ready state a press launches the character, in the normal state pressing and
 * releasing switch boosting on and off, and in the clear state any press event stops fuel use.
 */
using UnityEngine;
using LitJson;

public class MissionTouchBoostBtn : MonoBehaviour {
	public GameObject rescuerObj;
	private MissionManageController mmc;
	private MissionCharacterView mcv;
	//陜腕的物理指そ
	private Rigidbody2D rescuerRigid;
	[SerializeField]
	private bool _validity;
	private float _baseGravity;
	private int _boostSoundIdx;
	
	public bool validity {
		get {
			return _validity;
		}
		set {
			_validity = value;
		}
	}
	
	public float baseGravity {
		get {
			return _baseGravity;
		}
		set {
			_baseGravity = value;
		}
	}
	
	public int boostSoundIdx {
		get {
			return _boostSoundIdx;
		}
		set {
			_boostSoundIdx = value;
		}
	}
	
	private void Awake () {
		mmc = GameObject.Find ("MissionManageController").gameObject.GetComponent<MissionManageController> ();
	}
	
	// Use this for initialization
	void Start () {
		// InitBoostBtn has to run first, because it sets mcv, which baseGravity is read from.
		InitBoostBtn (GameObject.Find ("CharacterSsObj").gameObject);
		baseGravity = mcv.baseGravity;
	}
	
	//ボタン押されたら
	private void OnPress(bool isDown)
	{	
		if (this._validity) {
			Debug.Log ("press mst:"+mmc.missionStatus);
			//スタンバイなら打ち䞊げる
			if (Define.MISSION_STATUS_TYPE_READY == mmc.missionStatus) {
				if (isDown) {
					mcv.CatapultChara ();
				}
				//ミッション開始時　由めの風に乗っお飛ぶ
			} else if (Define.MISSION_STATUS_TYPE_NORMAL == mmc.missionStatus) {
				// On press: clear the item statuses and resume movement. With fuel left, flip
				// gravity to minus baseGravity, play the up animation with step 4 (chained to
				// KEEP_UP), start fuel use and loop a boost sound. On release: restore
				// baseGravity, play the down animation with step 6 (chained to KEEP_DOWN), and
				// stop fuel use and the stored sound.
				if (isDown) {
					mcv.actItemStatus = 0;
					mcv.pasItemStatus = 0;
					//再開
					mcv.ResumeCharaMove (mmc.missionStatus);
					//鳥氎がガス欠の時ぱアニメ
					if (0 >= mcv.charaFuel) {
						// With no fuel, only the empty animation plays; gravity, fuel and sound
						// are left unchanged.
						rescuerObj.GetComponent<MissionCharacterSpriteStudioView> ().ChangeCharaAnimation (Define.CHARACTER_ANIMATION_EMPTY, -1, 0);
					} else {
						//重力をマむナス䞊下逆転を生むために重力を上向きにする。MissionStatus == 2時に、bgobjの座暙調敎を行うため、その蚭定
						rescuerRigid.gravityScale = baseGravity * -1;
						//鳥氎
						rescuerObj.GetComponent<MissionCharacterSpriteStudioView> ().ChangeCharaAnimation (Define.CHARACTER_ANIMATION_UP, 0, 4); 
						//鳥氎ガス量を消費する  
						mcv.StartUseFuel ();
						//ゲヌムで䜿われるのは1人だからここでだけ泚意する 
						switch (rescuerObj.GetComponent<MissionCharacterView>().charaId ) {
						// The index is kept so the release stops the same loop. For example,
						// charaId 3 uses SE_IDX_BOOST_IGLOO, and ids other than 2, 3 and 6 use the
						// normal sound.
						case 2:
							this._boostSoundIdx = Define.SE_IDX_BOOST_SILVER;
							break;
						case 3:
							this._boostSoundIdx = Define.SE_IDX_BOOST_IGLOO;
							break;
						case 6:
							this._boostSoundIdx = Define.SE_IDX_BOOST_PSYCHO;
							break;
						default:
							this._boostSoundIdx = Define.SE_IDX_BOOST_NORMAL;
							break;
						}
						SoundManager.Instance.PlaySELoop (this._boostSoundIdx);
					}
					//離したらおちるモヌド
				} else {
					//重力をリセット
					rescuerRigid.gravityScale = baseGravity;
					//瞄めー
					rescuerObj.GetComponent<MissionCharacterSpriteStudioView> ().ChangeCharaAnimation (Define.CHARACTER_ANIMATION_DOWN, 0, 6); 
					//鳥氎ガス量消費終了
					mcv.StopUseFuel ();
					//鳥氎SE止める
					SoundManager.Instance.StopSETarget (this._boostSoundIdx);
				}
				//コンテニュヌ立ち絵移動から
			} else if (Define.MISSION_STATUS_TYPE_CLEAR == mmc.missionStatus) {
				mcv.StopUseFuel ();
			}
			//鳥氎ボタンが無効でGUI押したら
		} else {
			mcv.StopUseFuel ();
		}
	}
	
	//スプラむト初期からの読み蟌み
	public void InitBoostBtn(GameObject charaObj){
		Debug.Log ("Boost");
		this.rescuerObj = charaObj;
		this.rescuerRigid = rescuerObj.GetComponent<Rigidbody2D> ();
		mcv = rescuerObj.GetComponent<MissionCharacterView> ();
		this._validity = true;
	}
}
