/*
 * Plays an item's SpriteStudio effect and, each time a playback ends, runs the next step for that
 * item, chosen by the effect id from Init and the callback number _cbNo. For the return-point item
 * the steps chain. Callback 0 shrinks the character and, 0.5 s later, InvokeAnimationChange plays
 * animation 2 with callback 1, which retries the mission. Callbacks 2 and 3 do the same while
 * growing the character, and end by destroying the effect. Start must run before any animation
 * call, since it sets ssroot and hooks the end callback.
 */
using UnityEngine;

public class MissionItemEffectSsView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;
		
		//内部変数
		private MissionStageFactory msf;
		private GameObject _charaObj;
		/// <summary>
		/// Set by Init for the two gather-medal effects and the invincible effect, so Update keeps
		/// copying the parent's local position each frame.
		/// </summary>
		private bool _updateFlg;
		[SerializeField]
		private int _cbNo;
		/// <summary>
		/// Chooses which animation InvokeAnimationChange starts: 0 for the shrink path, 1 for the
		/// grow path.
		/// </summary>
		private int _invokeId;
		private int _effectId;
		private float _effectValue;
		private Script_SpriteStudio_PartsRoot ssroot;//エフェクトSS
	
	    void Start()
	    {
		GameObject linkSsObj = null;
		// Ends holding the last child, which must carry the SpriteStudio root.
		foreach(Transform child in transform)
		{
		    linkSsObj = child.gameObject;
		}
		ssroot = linkSsObj.GetComponent<Script_SpriteStudio_PartsRoot>();
		//エフェクト終了コールバックの設定
		ssroot.FunctionPlayEnd = FinishAnimationCallBack;
		
		mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
	    }
	
	    void Update()
	    {	
		if(_updateFlg){
				gameObject.transform.localPosition = gameObject.transform.parent.transform.localPosition;
		}
	    }

		/// <summary>
		/// Stores the effect id, its numeric value (the retry argument for the return-point item),
		/// the first callback number and the character the effect acts on.
		/// </summary>
		public void Init(int effectId, float effectValue, int cb, GameObject cObj){
			_effectId = effectId;
			_effectValue = effectValue;
			_cbNo = cb;
			_charaObj = cObj;
			
			if(_effectId == Define.ITEM_ACT_EFFECT_GATHER_MEDAL || _effectId == Define.ITEM_ACT_EFFECT_INVINCIBLE || _effectId == Define.ITEM_PAS_EFFECT_GATHER_MEDAL){
					_updateFlg = true;
			}else{
					_updateFlg = false;
			}
		}

		//キャラクター再生アニメーション変更
		public void ChangeCharaAnimation(int aniNo, int loopCnt, int cb){
			ssroot.AnimationNo = aniNo;
			// The current play is stopped before restarting with the new number; the callback
			// number stored below is what FinishAnimationCallBack branches on when this play ends.
			ssroot.AnimationStop();
			//アニメーション変更	
			ssroot.AnimationPlay(-1, -1, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			ssroot.CountLoopRemain = loopCnt;
			_cbNo = cb;
		}

		//アニメーション終了処理
		public bool FinishAnimationCallBack(GameObject objCtl){
	  		//ホッパー使用時の処理
	  		if(_effectId == Define.ITEM_ACT_EFFECT_RETURN_POINT){
				if(_cbNo == 0){
						float tim = 0.5f;
						//縮小用アニメーション変更
						ChangeCharaAnimation(1, -1, 0);
						//縮小
						_charaObj.GetComponent<MissionCharacterView>().ScaleOutCharacter(tim);
						//アニメーション変更用invoke処理
						_invokeId = 0;
						Invoke("InvokeAnimationChange",tim);
				}else if(_cbNo == 1){
						// Example: an effect value of 3.0 retries with 3, then the parent holding
						// this effect is destroyed.
						mmc.RetryMission((int)_effectValue);
						Destroy(this.gameObject.transform.parent.gameObject);
				}else if(_cbNo == 2){
						float tim = 0.5f;
						//拡大
						ChangeCharaAnimation(1, -1, 0);
						_charaObj.GetComponent<MissionCharacterView>().ScaleInCharacter(tim);
						//アニメーション変更用invoke処理
						_invokeId = 1;
						Invoke("InvokeAnimationChange", tim);
				}else if(_cbNo == 3){
						Destroy(this.gameObject.transform.parent.gameObject);
				}
	  		}
	  		
				
				//双眼鏡使用時の処理
				if(_effectId == Define.ITEM_ACT_EFFECT_GATHER_MEDAL){
			  		if(_cbNo == 10){
								Destroy(this.gameObject.transform.parent.gameObject);
			  		}			
				}
				
				//スラスター使用時の処理
				if(_effectId == Define.ITEM_PAS_EFFECT_BOUND){
			  		// Thruster end: makes the boost button touchable again and restores the
			  		// character's gravity to its base value before removing the effect.
			  		if(_cbNo == 20){
			  				//ブースターボタン再タッチ可能状態に
			  				GameObject boostBtnObj = GameObject.Find("FixCamera").transform.FindChild("MissionUIScene/MenuObject/BoostButton").gameObject;
			  				boostBtnObj.GetComponent<MissionTouchBoostBtn>().validity = true;
			  				//キャラの重力を元に戻す
			  				_charaObj.GetComponent<Rigidbody2D>().gravityScale = _charaObj.GetComponent<MissionCharacterView>().baseGravity;
			  				Destroy(this.gameObject.transform.parent.gameObject);
			  		}			
				}
				
				return true;
		}

		//キャラ再生アニメーション（拡大・縮小）を変更する
		//アニメーションを途中再生にすると縮小時のプレイエンドコールバック処理が呼ばれないため
		private void InvokeAnimationChange(){
			if(_invokeId == 0){
					ChangeCharaAnimation(2, 0, 1);
			}else if(_invokeId == 1){
					ChangeCharaAnimation(2, 0, 3);
			}
		}

		//エフェクト再生をポーズする
		public void PauseAnimation(){
		    ssroot.AnimationPause(true);
		}

		//エフェクト再生を再開する
		public void ResumeAnimation(){
		    ssroot.AnimationPause(false);
		}

}
