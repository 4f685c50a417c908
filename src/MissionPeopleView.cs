/*
 * Handles the person to be rescued. When the character reaches them, the collider is turned off so
 * the contact counts once, the person switches to a looping animation, and the controller starts
 * mission clear with the parent object. The end-of-play callback does nothing and returns false.
 */
using UnityEngine;

public class MissionPeopleView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;
		
		//内部変数
		private Script_SpriteStudio_PartsRoot ssroot;//エフェクトSS
		private int cbNo;//初期化等何かしらを行わせるために使いたいcb番号
	
	    void Start()
	    {
	        mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
	      	//SSPlayer本体の取得
	      	GameObject linkSsObj = null;
	      	foreach(Transform child in transform)
	      	{
	        	    linkSsObj = child.gameObject;
	      	}
      	
	      	//SSにREDIRECT機能はinitにしかないので、キャラモーション用のss初期化ルーチンに今は返している
			if(null != linkSsObj){
	        	    // ssroot is set only when a child exists; the animation and pause methods rely
	        	    // on it.
	        	    ssroot = linkSsObj.GetComponent<Script_SpriteStudio_PartsRoot>();
	        	    //エフェクト終了コールバックの設定
	        	    ssroot.FunctionPlayEnd = FinishAnimationCallBack;
	      	}
	    }
	    
	    void OnTriggerEnter2D(Collider2D c)
	    {
	        if("CharacterSsObj" == c.gameObject.name){
				Debug.Log("people collision");
				//フラグオフ
				GetComponent<BoxCollider2D>().enabled = false;
				//キャラクターを微笑み状態にする(end move)
				ChangeCharaAnimation(1, -1, 0);
				//ミッションクリア処理
				mmc.StartMissionClear(transform.parent.gameObject);
			}
	    }
    
	    //エフェクトアニメーションを変更する
	    public void ChangeCharaAnimation(int aniNo, int loopCnt, int cb){
			ssroot.AnimationNo = aniNo;
			//アニメーション変更	
			ssroot.AnimationPlay(-1, -1, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			// The loop count is set after play starts, as in the other effect views.
			ssroot.CountLoopRemain = loopCnt;
			cbNo = cb;
	    }
    
	    //アニメーションコールバック処理
	    public bool FinishAnimationCallBack(GameObject objCtl)
	    {
			return false;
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
