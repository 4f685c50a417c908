/*
 * Runs one collectible medal. It is picked up either when the character touches it or when a
 * medal-gathering item effect reaches it; in the second case it is reparented under the character
 * and tweened onto it over 0.8 s before pickup. Pickup plays a sound, disables the collider, plays
 * the pickup animation once and reports the medal. The end of that animation destroys the medal's
 * parent.
 */
using UnityEngine;

public class MissionMedalView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;
		
		//内部変数
		private Script_SpriteStudio_PartsRoot ssroot;//エフェクトSS
		private int cbNo;
	
	    void Start()
	    {
	        mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
	      	//SSPlayer本体の取得
	      	GameObject linkSsObj = null;
	      	foreach(Transform child in transform)
	      	{
	        	    linkSsObj = child.gameObject;
	      	}
      	
	      	if(null != linkSsObj){
	        	    ssroot = linkSsObj.GetComponent<Script_SpriteStudio_PartsRoot>();
	        	    //エフェクト終了コールバックの設定
	        	    ssroot.FunctionPlayEnd = FinishAnimationCallBack;
	      	}
	    }
    
	    //移動するトリガー
	    void OnTriggerEnter2D(Collider2D c)
	    {
	        if("CharacterSsObj" == c.gameObject.name){
				Debug.Log("medal collision");
				ExecGetMedal();
			}else if(int.Parse (c.gameObject.tag) == Define.ITEM_ACT_EFFECT_GATHER_MEDAL || int.Parse (c.gameObject.tag) == Define.ITEM_PAS_EFFECT_GATHER_MEDAL){
		    		Debug.Log("medal gather trigger");
					
					//アイテムが見つからないように当たり判定オフ
					GetComponent<BoxCollider2D>().enabled = false;
					//オブジェクトのペアレント変更
					this.transform.parent.gameObject.transform.SetParent(mmc.charaView.transform.FindChild("CharacterSsObj").gameObject.transform);
					
					//tweenで移動開始
					TweenPosition tp = gameObject.transform.parent.gameObject.AddComponent<TweenPosition>();
			      	tp.from = gameObject.transform.parent.gameObject.transform.localPosition;
			      	tp.to = new Vector3(0f, 0f, 0f);
			      	tp.duration = 0.8f;
			      	EventDelegate.Set(tp.onFinished, ExecGetMedal);
			}
	    }
    
	    //アイテム取得時のコールバック処理
	    public void ExecGetMedal(){
	      	//サウンド
	      	SoundManager.Instance.PlaySE((int)SoundConst.SE_ID.ITEMGET2);
	      	//当たり判定オフ
	      	GetComponent<BoxCollider2D>().enabled = false;
	      	//キャラクタのアニメーションを取得したものに変更
	      	ChangeCharaAnimation(1, 0, 1);
	      	//アイテムを取得したメダルの数だけ加算
	      	mmc.GetMedal((int.Parse (gameObject.tag)-1));
		}
    
	    //エフェクトアニメーションを変更する
	    public void ChangeCharaAnimation(int aniNo, int loopCnt, int cb){
			// ssroot is set only in Start, and only when a child exists.
			ssroot.AnimationNo = aniNo;
			//アニメーション変更	
			ssroot.AnimationPlay(-1, -1, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			ssroot.CountLoopRemain = loopCnt;
			cbNo = cb;
	    }
    
	    //アニメーションコールバック処理
	    public bool FinishAnimationCallBack(GameObject objCtl)
	    {
      		Destroy(this.transform.parent.gameObject);
			return true;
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
