/*
 * Watches the mission-clear animation. When its SpriteStudio playback ends, it finds the clear
 * scene under FixCamera and hands it to the controller to start the result display. Start hooks
 * the callback only if the object has a child, and takes the last child as the player.
 */
using UnityEngine;

public class MissionSsClearView : MonoBehaviour 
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
				ssroot = linkSsObj.GetComponent<Script_SpriteStudio_PartsRoot>();
				//エフェクト終了コールバックの設定
				ssroot.FunctionPlayEnd = FinishAnimationCallBack;
			}
	    }
	    
	    //アニメーションコールバック処理
	    public bool FinishAnimationCallBack(GameObject objCtl)
	    {
	        GameObject missionClearObj = GameObject.Find("FixCamera").gameObject.transform.FindChild("MissionUIScene/MissionClearScene").gameObject;
			mmc.StartMissionResult(missionClearObj);
			return true;
	    }

}
