/*
 * Runs one map gimmick whose behaviour depends on gimmickType: wind zones that change the
 * character's speed or gravity scale, a warp entrance and exit, and walls that move or rotate.
 * Init prepares the effects for the type. The trigger callbacks then act on the object named
 * CharacterSsObj, and Update switches the wall tweens on and off. ChangeSsAnimation stores a step
 * number in _cbNo, and FinishAnimationCallBack reads it when the animation ends, so the two
 * together step through sequences such as the warp.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class MissionGimmickModel : MonoBehaviour {
	public MissionManageController mmc;
	public CommonFactory cf;
	public CommonEffectFactory cef;
	[SerializeField]
	private int _gimmickType;
	[SerializeField]
	private int _gimmickValue;
	/// <summary>
	/// False until Start. The interval-wind coroutine and the fade callbacks flip it, and only
	/// GIMMICK_TYPE_WIND checks it in OnTriggerStay2D.
	/// </summary>
	private bool _isValid = false;
	/// <summary>
	/// The step the next animation end performs: 1 and 2 alternate the wind fade, 11 finishes a
	/// warp, 20 loops the exit effect and 21 removes the exit. 0 and 10 do nothing.
	/// </summary>
	private int _cbNo = 0;
	private GameObject _charaObj;
	//鳥氎エフェクト
	Script_SpriteStudio_PartsRoot ssrootIcon1;
	Script_SpriteStudio_PartsRoot ssrootIcon2;
	
	public int gimmickType {
		get {
			return _gimmickType;
		}
		set {
			_gimmickType = value;
		}
	}

	public int gimmickValue {
		get {
			return _gimmickValue;
		}
		set {
			_gimmickValue = value;
		}
	}

	/// <summary>
	/// cef is looked up here because Init uses it and can be called right after instantiation,
	/// before Start. mmc and cf are only set once Start has run.
	/// </summary>
	private void Awake () {
		cef = GameObject.Find ("CommonEffectFactory").gameObject.GetComponent<CommonEffectFactory> ();
	}
	
	private void Start() {
		mmc = GameObject.Find ("MissionManageController").gameObject.GetComponent<MissionManageController> ();
		cf = GameObject.Find ("CommonFactory").gameObject.GetComponent<CommonFactory> ();
		this._isValid = true;
	}

	//ギミック初期化
	public void Init(int gType, int gValue) {
		this._gimmickType = gType;
		this._gimmickValue = gValue;

		// The effect prefab is chosen by the direction value as a string, stretched five times on
		// x and centred on the gimmick. Each direction gets its own rotation; any other value
		// keeps the prefab's rotation.
		if (this._gimmickType == Define.GIMMICK_TYPE_WIND || this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS || this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS_RANDOM) {
			//エフェクト生成
			GameObject windEffect = cef.CreateMissionWind (gValue.ToString());
			windEffect.transform.parent = gameObject.transform;
			windEffect.transform.localScale = new Vector3 (5, 1, 1);
			windEffect.transform.localPosition = new Vector3 (0, 0, 0);
			
			switch (gValue) {
			case Define.MISSION_DIRECT_TOP:
				windEffect.transform.localEulerAngles = new Vector3 (-90, 0, 0);
				break;
			case Define.MISSION_DIRECT_LEFT:
				windEffect.transform.localEulerAngles = new Vector3 (0, -90, -90);
				break;
			case Define.MISSION_DIRECT_RIGHT:
				windEffect.transform.localEulerAngles = new Vector3 (0, 90, 90);
				break;
			case Define.MISSION_DIRECT_BOTTOM:
				windEffect.transform.localEulerAngles = new Vector3 (90, 0, 0);
				break;
			}
			

			//表示用のアイコンのssroot
			if( null != gameObject.transform.FindChild ("GimmickWindIcon_1"))
			{
				// The icon children are optional, but when one exists its full nested path must
				// exist too.
				ssrootIcon1 = gameObject.transform.FindChild ("GimmickWindIcon_1/GimmickWindIcon/Gimmick_GaleCaution").gameObject.GetComponent <Script_SpriteStudio_PartsRoot>();
			}
			if( null != gameObject.transform.FindChild ("GimmickWindIcon_2"))
			{
				ssrootIcon2 = gameObject.transform.FindChild ("GimmickWindIcon_2/GimmickWindIcon/Gimmick_GaleCaution").gameObject.GetComponent <Script_SpriteStudio_PartsRoot>();
			}
			this._cbNo = 0;

		} else if (this._gimmickType == Define.GIMMICK_TYPE_WARP) {
			// 10 has no branch in FinishAnimationCallBack, so the entrance effect just plays until
			// InvokeWarpHole switches the step to 11.
			ssrootIcon1 = gameObject.transform.FindChild ("Warp/ItemEffect_3").gameObject.GetComponent <Script_SpriteStudio_PartsRoot>();
			ssrootIcon1.FunctionPlayEnd = new Library_SpriteStudio.FunctionCallBackPlayEnd (FinishAnimationCallBack);
			this._cbNo = 10; 
		} else if (this._gimmickType == Define.GIMMICK_TYPE_WARP_EXIT) {
			ssrootIcon1 = gameObject.transform.FindChild ("Warp/ItemEffect_3").gameObject.GetComponent <Script_SpriteStudio_PartsRoot>();
			ssrootIcon1.FunctionPlayEnd = new Library_SpriteStudio.FunctionCallBackPlayEnd (FinishAnimationCallBack);
			// When the exit effect's current animation ends, step 20 switches it to animation 1
			// with loop count -1 and step 0.
			this._cbNo = 20; 
		}
	}
	
	// Use this for ent_bonuser entering another rigidbody2D
	private void OnTriggerEnter2D(Collider2D c)
	{
		//キャラクターの場合のみ
		if ("CharacterSsObj" == c.gameObject.name) {
			// Plain wind lights the air and starts toggling it. The first toggle comes after a
			// zero wait, and _isValid is already true, so the light goes off again one frame
			// later. Each entry starts another coroutine, and all of them end when the exit
			// destroys this object.
			if (this._gimmickType == Define.GIMMICK_TYPE_WIND) {
				gameObject.transform.FindChild ("GimmickAirLight").gameObject.SetActive (true);
				StartCoroutine ("CoroutineStartIntervalWind", 1.0f);
			} else if (this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS) {
				gameObject.transform.FindChild ("GimmickAirLight").gameObject.SetActive (true);
			} else if (this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS_RANDOM) {
				StartCoroutine ("CoroutineStartRandomWind", 2.0f);
			} else if (this._gimmickType == Define.GIMMICK_TYPE_WARP) {
				Debug.Log ("warp enter");
				// Turning off the collider keeps the entrance from firing again while the
				// character is pulled in.
				this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				c.gameObject.GetComponent<MissionCharacterView> ().PauseCharaMove ();
				c.gameObject.GetComponent<MissionCharacterSpriteStudioView> ().PauseAnimation ();
				
				Transform itemsTmp = c.gameObject.transform;
				// Hides the character's boost particles, the child named boostparticles_ plus the
				// two-digit charaId; for example, charaId 3 gives boostparticles_03.
				foreach (Transform item in itemsTmp) {
					string partsName_move = "boostparticles_"+string.Format("{0:D2}",c.gameObject.GetComponent<MissionCharacterView>().charaId);
					if( item.gameObject.name != partsName_move ){continue;}
					
					GameObject BoostEffect = item.gameObject;
					//フレームアウト
					Debug.Log ("boost:"+BoostEffect.name);
					BoostEffect.SetActive (false);
					
				}
				
				// A white cover layer under FixCamera, at its origin, is removed after 5.5
				// seconds.
				GameObject blockLayer = cf.CreateBlockLayerWhite();
				blockLayer.transform.parent = GameObject.Find("FixCamera").gameObject.transform;
				blockLayer.transform.localScale = new Vector3(1, 1, 1);
				blockLayer.transform.localPosition = new Vector3(0,0,0);
				Destroy (blockLayer, 5.5f);
				
				Debug.Log ("chara distance:" + c.transform.position);
				Debug.Log ("warp distance:" + this.transform.position);
				// MoveBy takes an offset, so the gimmick position minus the character position
				// moves the character onto the warp centre in 1 second. For example, a warp at (2,
				// 1) and a character at (0.5, 1) give x 1.5 and y 0. InvokeWarpHole is scheduled
				// for the same 1 second.
				Hashtable args = new Hashtable();
				args.Add("x", this.transform.position.x - c.transform.position.x);
				args.Add("y", this.transform.position.y - c.transform.position.y );
				args.Add ("time", 1.0f);
				iTween.MoveBy (c.gameObject, args);
				_charaObj = c.gameObject;
				
				//フレームアウト
				Invoke("InvokeWarpHole", 1.0f);				
			} else if (this._gimmickType == Define.GIMMICK_TYPE_WARP_EXIT) {
				// At the exit, the Warp effect is shown and the boost particles hidden at the
				// entrance are turned back on.
				gameObject.transform.FindChild ("Warp").gameObject.SetActive (true);
				
				Transform itemsTmp = c.gameObject.transform;
				foreach (Transform item in itemsTmp) {
					string partsName_move = "boostparticles_"+string.Format("{0:D2}",c.gameObject.GetComponent<MissionCharacterView>().charaId);
					if( item.gameObject.name != partsName_move ){continue;}
					
					GameObject BoostEffect = item.gameObject;
					BoostEffect.SetActive (true);
					
				}
				
			}
		}
	}
	
	private void CompleteHandler(GameObject obj) {
		Debug.Log ("itween complete");
	}
	
	/// <summary>
	/// Shrinks the character and plays animation 2 with step 11. When that animation ends,
	/// WarpMission is called and this gimmick is destroyed.
	/// </summary>
	private void InvokeWarpHole() {
		_charaObj.GetComponent<MissionCharacterView> ().ScaleOutCharacter (0.5f);

		ChangeSsAnimation (2, 0, 11); 
	}

	private void OnTriggerStay2D(Collider2D c) {
		//キャラクターの場合のみ
		if ("CharacterSsObj" == c.gameObject.name) {			//風に当たってる時
			// Every value below is computed from baseGravity or rocketSpeed rather than the
			// current value, so repeated stay calls do not compound.
			if (this._gimmickType == Define.GIMMICK_TYPE_WIND || this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS || this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS_RANDOM) {
				//鳥氎使用中は無効
				if(c.gameObject.GetComponent<MissionCharacterView> ().ignoreWind){
					return;				
				}
				//氎の獲ずきず
				float baseGra = c.gameObject.GetComponent<MissionCharacterView> ().baseGravity;
				
				//鳥氎ボタンが無効の時
				if (this._isValid == false && this._gimmickType == Define.GIMMICK_TYPE_WIND) {
					// During plain wind's off phase, the character keeps its normal rocket speed
					// and its gravity is left alone.
					c.gameObject.GetComponent<MissionCharacterView> ().speed = c.gameObject.GetComponent<MissionCharacterView> ().rocketSpeed;
					return;
				}
				
				//進行方向
				switch (this._gimmickValue)
				{
				// The gravity scale is negative while the boost button is held and positive
				// otherwise. With baseGravity 1, upward wind gives 0.7 while falling and -1.3
				// while boosting.
				case Define.MISSION_DIRECT_TOP:
					//初期䞊昇風速
					if( 0 <= c.gameObject.GetComponent<Rigidbody2D>().gravityScale )
					{
						//䞊昇風速
						c.gameObject.GetComponent<Rigidbody2D> ().gravityScale = baseGra * 0.7f;
						//初期降䞋風速
					}
					else
					{
						//降䞋風速
						c.gameObject.GetComponent<Rigidbody2D> ().gravityScale = baseGra * 1.3f * -1;
					}
					break;
				// Left wind halves the forward speed; right wind adds half again.
				case Define.MISSION_DIRECT_LEFT:
					c.gameObject.GetComponent<MissionCharacterView> ().speed = c.gameObject.GetComponent<MissionCharacterView> ().rocketSpeed * 0.5f;
					break;
				case Define.MISSION_DIRECT_RIGHT:
					c.gameObject.GetComponent<MissionCharacterView> ().speed = c.gameObject.GetComponent<MissionCharacterView> ().rocketSpeed * 1.5f;
					break;
				// Downward wind is the reverse: with baseGravity 1 it gives 1.3 while falling and
				// -0.7 while boosting.
				case Define.MISSION_DIRECT_BOTTOM:
					//初期降䞋風速
					if( 0 <= c.gameObject.GetComponent<Rigidbody2D>().gravityScale )
					{
						//降䞋風速
						c.gameObject.GetComponent<Rigidbody2D> ().gravityScale = baseGra * 1.3f;
						//初期䞊昇風速
					}
					else
					{
						//䞊昇風速
						c.gameObject.GetComponent<Rigidbody2D> ().gravityScale = baseGra * 0.7f * -1;
					}
					break;
				}
			}
		}
	}

	private void OnTriggerExit2D(Collider2D c) {
		//キャラクターの場合のみ
		if ("CharacterSsObj" == c.gameObject.name) {			//風に離れた時
			//元のスピヌドに戻す
			if (this._gimmickType == Define.GIMMICK_TYPE_WIND || this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS || this._gimmickType == Define.GIMMICK_TYPE_WIND_ALWAYS_RANDOM) {
				// Leaving a wind zone restores rocketSpeed but leaves the gravity scale as it is,
				// and destroys the gimmick, so each zone acts only once.
				c.gameObject.GetComponent<MissionCharacterView> ().speed = c.gameObject.GetComponent<MissionCharacterView> ().rocketSpeed;
				Destroy (this.gameObject);

			} else if (this._gimmickType == Define.GIMMICK_TYPE_WARP_EXIT) {
				// The exit effect plays animation 2 with step 21, and the gimmick is destroyed
				// when that animation ends.
				ChangeSsAnimation(2,0,21);
			}

		}
	}
	
	
	// Update is called once per frame
	void Update()
	{	
		//回転床の時
		if (this._gimmickType == Define.GIMMICK_TYPE_MOVE_WALL) {	
			//停止ボタンが押されていないなら移動する
			if( mmc.mapPartsPause ){
				// Each wall tween runs only while mapPartsPause is true.
				gameObject.GetComponent<TweenPosition> ().enabled = true;
			}else{
				gameObject.GetComponent<TweenPosition> ().enabled = false;
			}
		} else if (this._gimmickType == Define.GIMMICK_TYPE_ROTATE_WALL) {
			//停止ボタンが押されていないなら回転する
			if( mmc.mapPartsPause ){
				gameObject.GetComponent<TweenRotation> ().enabled = true;
			}else{
				gameObject.GetComponent<TweenRotation> ().enabled = false;
			}
		}
	}

	//SpriteStudio用
	//アニメーション指定
	public void ChangeSsAnimation(int aniNo, int loopCnt, int cb){
		// Only ssrootIcon1 is driven, so Init must have set it. Unlike the character version, the
		// current animation is not stopped before playing.
		ssrootIcon1.AnimationNo = aniNo;
		ssrootIcon1.AnimationPlay (-1, -1, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
		ssrootIcon1.CountLoopRemain = loopCnt;
		this._cbNo = cb;
	}
	
	//SpriteStudio用
	//アニメーション終了時のコールバック
	public bool FinishAnimationCallBack(GameObject objCtl)
	{
		//フェードイン
		if (this._cbNo == 1) {
			// Fade-in ended: play the direction's wind animation (top 2, left 6, right 5, bottom
			// 3) with step 2, and turn the wind on.
			GameObject airObj = gameObject.transform.FindChild ("GimmickAirLight").gameObject;
			switch(this._gimmickValue){
			case Define.MISSION_DIRECT_TOP:
				ChangeSsAnimation(2,0,2);
				break;
			case Define.MISSION_DIRECT_LEFT:
				ChangeSsAnimation(6,0,2);
				break;
			case Define.MISSION_DIRECT_RIGHT:
				ChangeSsAnimation(5,0,2);
				break;
			case Define.MISSION_DIRECT_BOTTOM:
				ChangeSsAnimation(3,0,2);
				break;
			}

			this._isValid = true;
			airObj.SetActive (true);
		//フェードアウト
		} else if (this._cbNo == 2) {
			// Fade-out ended: play animation 0 with step 1 and turn the wind off, so steps 1 and 2
			// keep alternating.
			GameObject airObj = gameObject.transform.FindChild ("GimmickAirLight").gameObject;
			ChangeSsAnimation(0,0,1);
 			airObj.SetActive (false);
 			_isValid = false;
		//ワープ完成
		} else if (this._cbNo == 11) {
			// The Warp child's tag must be an integer string. It is parsed and passed to
			// WarpMission, and then the entrance is destroyed.
			mmc.WarpMission(int.Parse(gameObject.transform.FindChild ("Warp").gameObject.tag));
			Destroy (gameObject);
		//ワープ
		} else if (this._cbNo == 20) {
			ChangeSsAnimation(1,-1,0);
		//ループエフェクトフレームアウト
		} else if (this._cbNo == 21) {
			Destroy(gameObject);
		}
		return true;
	}

	//ギミック、風が通過し続けるなら無効
	IEnumerator CoroutineStartIntervalWind(float t)
	{	
		
		// Toggles the air light and _isValid, first after one frame and then every t seconds.
		GameObject airObj = gameObject.transform.FindChild ("GimmickAirLight").gameObject;
		float tmpSec = 0f;
		while (true) {
			yield return new WaitForSeconds (tmpSec);
			if(this._isValid){
				airObj.SetActive (false);
				this._isValid = false;
			}else{
				airObj.SetActive (true);
				this._isValid = true;
			}
			tmpSec = t;
		}
	}
	
	//ギミック、風がランダムに切り替わる
	IEnumerator CoroutineStartRandomWind(float t)
	{	
		
		// After one frame, the air is turned to 90 degrees on x and _gimmickValue becomes BOTTOM.
		// It then switches to TOP and back every t seconds, which changes the case OnTriggerStay2D
		// applies.
		GameObject airObj = gameObject.transform.FindChild ("GimmickAirLight").gameObject;
		airObj.SetActive (true);
		float tmpSec = 0f;
		//Trueなら昇降風、Falseならコヌンベゞ
		bool upFlg = true;
		while (true) {
			yield return new WaitForSeconds (tmpSec);
			if(upFlg){
				airObj.transform.localEulerAngles = new Vector3 (90, 0, 0);
				this._gimmickValue = Define.MISSION_DIRECT_BOTTOM;
				upFlg = false;
			}else{
				airObj.transform.localEulerAngles = new Vector3 (-90, 0, 0);
				this._gimmickValue = Define.MISSION_DIRECT_TOP;
				upFlg = true;
			}
			tmpSec = t;
		}

	}
}
