/*
 * Runs a shared button whose action waits for a scale tween to finish. Start caches the popup
 * factory and character data, takes the parent as rootObj and reads a numeric tagNo from the
 * parent's tag, or from the button's own tag when the parent is untagged. Start also hooks
 * FinishedCallback to the tween on the parent if it has a TweenScale, and otherwise to the tween
 * on the button. OnClick restarts that same tween and plays the OK sound. FinishedCallback then
 * switches on tagNo to retry, pause, toggle sound, open the retire or config windows, or move
 * between mypage screens, so Start must run before any click.
 */
using UnityEngine;

public class CommonBtnView : MonoBehaviour {

	private CharacterGameDataController cgdc;
	private CommonPopupFactory cpf;

	private GameObject rootObj;

	/// <summary>
	/// Any inspector value is replaced in Start by the number parsed from a tag.
	/// </summary>
	[SerializeField]
	private int tagNo;

	// Use this for initialization
	void Start () {
		//ゲームデータファクトリー取得し、ポインタを代入
		cpf = GameObject.Find("CommonPopupFactory").gameObject.GetComponent<CommonPopupFactory>();
		cgdc= GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		//ボタンのスクリプト生成時に親オブジェクトと自オブジェクトを取得
		rootObj = gameObject.transform.parent.gameObject;
		// Tags must hold digits, because int.Parse throws otherwise; with the parent "Untagged"
		// and the button tagged "3", tagNo becomes 3.
		if("Untagged" == rootObj.gameObject.tag ){
			tagNo = int.Parse(this.gameObject.tag);
		}else{
			tagNo = int.Parse(rootObj.gameObject.tag);
		}
		//ボタンに設定されたタグのスケールTweener終了後コールバック処理を登録
		if(null != rootObj.GetComponent<TweenScale>()){
			// The tween chosen here must match the one OnClick plays, or the callback never fires.
			EventDelegate.Set(rootObj.GetComponent<TweenScale>().onFinished,FinishedCallback);
		}else{
			EventDelegate.Set(gameObject.GetComponent<TweenScale>().onFinished,FinishedCallback);
		}
	}
	
	void OnClick(){

		Debug.Log("click");
		//ボタンに設定されたタグのスケールTweener実行
		if(null != rootObj.GetComponent<TweenScale>()){
			rootObj.GetComponent<TweenScale>().enabled = true;
			// ResetToBeginning replays the tween from its start, so each repeated click runs the
			// full animation and its callback again.
			rootObj.GetComponent<TweenScale>().ResetToBeginning();
		}else{
			gameObject.GetComponent<TweenScale>().enabled = true;
			gameObject.GetComponent<TweenScale>().ResetToBeginning();
		}
		SoundManager.Instance.PlaySE(Define.SE_IDX_COMMON_OK);


	}
	
	public void FinishedCallback(){
		//(Tweener本当の)完了後の処理を記載
		//ボタン押下処理、親に設定したボタン番号で判定する。
		if(tagNo == 1){
			MissionManageController mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
			mmc.RetryMission(Define.MISSION_RETRY_TYPE_NORMAL);
			// The retry request goes out first, then rootObj's grandparent is destroyed, which
			// removes this button together with the popup around it.
			DestroyObject (rootObj.transform.parent.gameObject.transform.parent.gameObject);
		}else if(tagNo == 2){
			MissionManageController mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
			mmc.CreatePausePopup();
		}else if(tagNo == 3){
			// Here the parent's tag gives 3 and the button's own tag picks which mini icon was
			// pressed.
			int obNo = int.Parse(gameObject.tag);
			Debug.Log("finish:"+obNo);
			if(obNo == Define.MISSION_MINI_ICON_BGM){
				// Toggles the mute state, shows the "_cut" sprite while muted, and stores the same
				// state in bgmFlg, so true there means muted.
				if(SoundManager.Instance.volume.bgmMute){
					SoundManager.Instance.volume.bgmMute = false;
					gameObject.GetComponent<UISprite>().spriteName 
						= "config_icon_bgm";
					cgdc.etcData.bgmFlg = false;
				}else{
					SoundManager.Instance.volume.bgmMute = true;
					gameObject.GetComponent<UISprite>().spriteName 
						= "config_icon_bgm_cut";
					cgdc.etcData.bgmFlg = true;
				}
			}else if(obNo == Define.MISSION_MINI_ICON_SOUND){
				// Same toggle as BGM, applied to sound effects and seFlg.
				if(SoundManager.Instance.volume.seMute){
					SoundManager.Instance.volume.seMute = false;
					gameObject.GetComponent<UISprite>().spriteName 
						= "config_icon_sound";
					cgdc.etcData.seFlg = false;
				}else{
					SoundManager.Instance.volume.seMute = true;
					gameObject.GetComponent<UISprite>().spriteName 
						= "config_icon_sound_cut";
					cgdc.etcData.seFlg = true;
				}
			}else if(obNo == Define.MISSION_MINI_ICON_RETIRE){
				//リタイア確認Window生成
				GameObject retryWindow = cpf.CreateRetryView(1);
				// Assigning the parent keeps the world transform, so local scale and position are
				// reset to sit centred under FixCamera.
				retryWindow.transform.parent = GameObject.Find("FixCamera").gameObject.transform;
				retryWindow.transform.localScale = new Vector3(1f,1f,1f);
				retryWindow.transform.localPosition = new Vector3(0f,0f,0f);
				//Window表示アニメーションに必要なスクリプトをアタッチ
				retryWindow.AddComponent<CommonPopupView>();
				retryWindow.GetComponent<CommonPopupView>().Init(0,320,0.5f,false);
				
				retryWindow.transform.FindChild("Background/EnergyInfo/Label").gameObject.GetComponent<UILabel>().text 
					= cgdc.userData.energy.ToString();
				retryWindow.transform.FindChild("Background/PbInfo/Label").gameObject.GetComponent<UILabel>().text 
					= cgdc.userData.powerBall.ToString();
				
				MissionManageController mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
				// The id is zero-padded to three digits, so missionId 7 shows "Mission007".
				retryWindow.transform.FindChild("Background/MissionTitle").gameObject.GetComponent<UILabel>().text 
					= "Mission" + string.Format ("{0:D3}", mmc.missionId);
			}else if(obNo == Define.MISSION_MINI_ICON_PLAY){
				// Same hierarchy rule as tagNo 1: rootObj's grandparent is the pause window; its popup goes with it.
				GameObject pausePopup = rootObj.transform.parent.gameObject.transform.parent.gameObject;
				// The 0.3-second destroy delay equals the third argument given to Init just
				// before, leaving that time before the popup's parent is removed.
				pausePopup.GetComponent<CommonPopupView>().Init(pausePopup.transform.localPosition.x,320f,0.3f,true);
				Destroy(pausePopup.transform.parent.gameObject,0.3f);

				//ミッション再開
				MissionManageController mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
				mmc.ResumeMission();
			}
			//マイページ画面　ボタン押下
		}else if(tagNo == 4){
			MypageManageController mpmc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
			mpmc.CreateShopContents();
		}else if(tagNo == 5){
			//タイトル画面へ遷移
			MypageManageController mpmc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
			mpmc.ExecGoToTitle();
			//マイページ画面　設定ボタン押下
		}else if(tagNo == 6){
			//マイページ　設定画面生成
			GameObject configPopup = cpf.CreateConfigPopupView("PopupMypageConfig");
			// The popup is placed under the mypage main contents found by full path, then
			// re-centred at unit scale.
			configPopup.transform.parent = GameObject.Find("FixCamera/MypageScene/Mypage/BackGround/MainContents").gameObject.transform;
			configPopup.transform.localScale = new Vector3(1f,1f,1f);
			configPopup.transform.localPosition = new Vector3(0f,0f,0f);
			GameObject configUp = configPopup.transform.FindChild("Background/Background2/IconList").gameObject;
			//設定ポップアップ　開く効果音
			SoundManager.Instance.PlaySE(Define.SE_IDX_WINDOW_IN);
			//ポップアップ表示更新
			if(SoundManager.Instance.volume.bgmMute){
				configUp.transform.FindChild("Bgm").gameObject.GetComponent<UISprite>()
					.spriteName = "config_icon_bgm_cut";
			}else{
				configUp.transform.FindChild("Bgm").gameObject.GetComponent<UISprite>()
					.spriteName = "config_icon_bgm";
			}
			if(SoundManager.Instance.volume.seMute){
				configUp.transform.FindChild("Sound").gameObject.GetComponent<UISprite>()
					.spriteName = "config_icon_sound_cut";
			}else{
				configUp.transform.FindChild("Sound").gameObject.GetComponent<UISprite>()
					.spriteName = "config_icon_sound";
			}
			// The left-hand sprite without "_cut" is shown only when handMode is left.
			if(cgdc.etcData.handMode == Define.CONFIG_HANDED_LEFT){
				configUp.transform.FindChild("Handed").gameObject.GetComponent<UISprite>()
					.spriteName = "config_icon_bgm_lefthand";
			}else{
				configUp.transform.FindChild("Handed").gameObject.GetComponent<UISprite>()
					.spriteName = "config_icon_bgm_lefthand_cut";
			}

			// Each child of IconList gets a MypageConfigBtnView set up with its own tag parsed as
			// a number, so every child needs a numeric tag.
			foreach (Transform t in configUp.transform)
			{
				t.gameObject.AddComponent<MypageConfigBtnView>();
				t.gameObject.GetComponent<MypageConfigBtnView>().Init(int.Parse(t.gameObject.tag));
			}
			configPopup.AddComponent<CommonPopupView>();
			configPopup.GetComponent<CommonPopupView>().Init(568f, -100f, 0.3f, false);
			// The gray layer behind the popup receives the component that closes it.
			configPopup.transform.FindChild("GrayLayer").gameObject.AddComponent<MypagePopupCloseModel>();
			configPopup.transform.FindChild("GrayLayer").gameObject.GetComponent<MypagePopupCloseModel>().
				Init(568f, 200f, 0.3f, 1);
			// The button's scale tween is reset to its start once the popup is built.
			if(null != rootObj.GetComponent<TweenScale>()){
				rootObj.GetComponent<TweenScale>().ResetToBeginning();
			}else{
				gameObject.GetComponent<TweenScale>().ResetToBeginning();
			}
		}
	}

}
