/*
 * Plays SpriteStudio animations on the child tagged chara and chains a follow-up when one ends.
 * Start registers FinishAnimationCallBack on that child's parts root. ChangeCharaAnimation plays
 * an animation and stores a callback number, and the callback uses that number to switch to a held
 * pose: 4 goes to KEEP_UP, and 5 and 6 go to KEEP_DOWN. Each follow-up is played with number 0, so
 * nothing comes after it.
 */
using UnityEngine;

public class MissionCharacterSpriteStudioView : MonoBehaviour {
	private MissionStageFactory msf;

	//キャラクターのアニメーションNO 例）停止：0、回転：1
	private int cbNo = 0;
	//スプライトキャラクターのプレハブのルート
	private Script_SpriteStudio_PartsRoot ssroot;
	
	void Start () {

		GameObject chara = null;
		//ファクトリの子のみ処理する
		foreach (Transform item in transform) {
			if( "chara" == item.gameObject.tag ){
				// Only direct children are checked, and the last one tagged chara wins. Start
				// needs at least one.
				chara = item.gameObject;
			}
		}
		//SSrootの取得
		ssroot = chara.GetComponent <Script_SpriteStudio_PartsRoot>();
		//アニ終了時にコールバックを呼ぶ
		ssroot.FunctionPlayEnd = new Library_SpriteStudio.FunctionCallBackPlayEnd (FinishAnimationCallBack);

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//SpriteStudio用
	//アニメーション指定
	public void ChangeCharaAnimation(int aniNo, int loopCnt, int cb){
		ssroot.AnimationNo = aniNo;
		ssroot.AnimationStop();
		ssroot.AnimationPlay (-1, -1, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
		ssroot.CountLoopRemain = loopCnt;
		this.cbNo = cb;
	}
	
	//SpriteStudio用
	//アニメーション終了時のコールバック
	public bool FinishAnimationCallBack(GameObject objCtl)
	{
		//overshutオーバーシュート
		if( this.cbNo == 5 ){
			ChangeCharaAnimation(Define.CHARACTER_ANIMATION_KEEP_DOWN, -1, 0);
		} else if( this.cbNo == 4 ){
			ChangeCharaAnimation(Define.CHARACTER_ANIMATION_KEEP_UP, -1, 0);
		} else if( this.cbNo == 6 ){
		//崖に引っかかってるアニメ
			ChangeCharaAnimation(Define.CHARACTER_ANIMATION_KEEP_DOWN, -1, 0);
		}
		return true;
	}
	
	//ポーズ
	public void PauseAnimation(){
		ssroot.AnimationPause (true);
	}
	//再開
	public void ResumeAnimation(){
		ssroot.AnimationPause(false);
	}
}
