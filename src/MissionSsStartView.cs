/*
 * Watches the mission-start animation. When playback ends, it destroys the start scene under the
 * controller's mission UI and tells the controller the start animation is done. Start hooks the
 * callback onto the last child's SpriteStudio root, and only if a child exists.
 */
using UnityEngine;

public class MissionSsStartView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;
		
		//内部変数
		private Script_SpriteStudio_PartsRoot ssroot;//エフェクトSS
	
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
			GameObject missionStartObj = mmc.missionUI.transform.FindChild("MissionStartScene").gameObject;
			Destroy(missionStartObj);
			mmc.StartMissionAnimationFinished();
			return true;
	    }
}
