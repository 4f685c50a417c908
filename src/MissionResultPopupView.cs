/*
 * Drives the mission result popup. Init slides it into place with iTween; the stars for the earned
 * medals then appear one by one, a stamp is pressed, and fireworks loop behind it. The skip button
 * jumps straight to showing all stars and the stamp, and stampInvoked lets only one of the two
 * paths schedule the stamp. Showing the stamp also adds the click handler that finishes the
 * mission to the gray layer. Init must run first, since it fills every reference the later steps
 * use.
 */
using UnityEngine;
using System.Collections;

public class MissionResultPopupView : MonoBehaviour 
{
        //保持インスタンス
	    private CommonEffectFactory cef;
        //参照用変数
        private GameObject skipBtn;
        private GameObject stampObj;
        private GameObject starsObj;
        private int getMedal;
        private bool stampInvoked;

        /// <summary>
        /// Moves the popup in local space to (pos_x, pos_y) over tim seconds; iTween then calls
        /// CompleteHandler with the popup object.
        /// </summary>
        public void Init(float pos_x, float pos_y, float tim, int gMedal)
        {
	      //参照インスタンスの初期化
	      cef = GameObject.Find("CommonEffectFactory").gameObject.GetComponent<CommonEffectFactory>();
	      
	      GameObject popupObj = gameObject;
	      skipBtn = popupObj.transform.FindChild("SkipBtn").gameObject;
	      stampObj = popupObj.transform.FindChild("Stamp").gameObject;
	      starsObj = popupObj.transform.FindChild("Stars").gameObject;
	      getMedal = gMedal;
	      
	      
		  Hashtable args = new Hashtable();
		  args.Add("islocal", true);
		  args.Add("x", pos_x);
		  args.Add("y", pos_y);
		  args.Add("time", tim);
		  args.Add("oncomplete", "CompleteHandler");
		  args.Add("oncompleteparams", popupObj);
		  
          iTween.MoveTo( popupObj, args );
          
          Debug.Log("gMedal:"+gMedal);
        }
        
		private void CompleteHandler(GameObject obj){
			Debug.Log("itween complete");
			// A skip during the slide-in has already shown the stars and set the stamp going.
			if(stampInvoked) return;
      		StartCoroutine("CoroutineDispStars",0.5f);
		}
        
        public void InvokeDispStamp(){
	      //サウンド
	      SoundManager.Instance.PlaySE((int)SoundConst.SE_ID.POST_STAMP);
	      //スタンプを押す
	      stampObj.SetActive(true);
	      skipBtn.SetActive(false);
	      StartCoroutine("CoroutineFireworks", 0.8f);
	    
	      // The gray layer is a child of the popup's grandparent.
	      GameObject grayLayer = gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.FindChild("GrayLayer").gameObject;
	      
	      grayLayer.AddComponent<MissionResultLayerView>();
        }
        
        //スキップボタン押下時の処理
		public void SkipDispResult(){
			// Stars here are found by name starting from Star1, while the timed path matches
			// 0-based tags.
			if(stampInvoked) return;
			stampInvoked = true;
			StopCoroutine("CoroutineDispStars");
			for(int i=0;i<getMedal;i++){
					starsObj.transform.FindChild("Star"+(i+1)).gameObject.SetActive(true);
			}
			Invoke("InvokeDispStamp",0.5f);
		}
		
		//花火を止める処理
		public void StopFireworks(){
			StopCoroutine("CoroutineFireworks");
		}
		
	    /// <summary>
	    /// Example with 2 medals and t of 0.5: stars 0 and 1 appear at 0.5 s and 1.0 s, at 1.5 s
	    /// the count matches, and the stamp follows 0.5 s later; with 0 medals the stamp comes at
	    /// 1.0 s.
	    /// </summary>
	    private IEnumerator CoroutineDispStars(float t){
	    		int progStar = 0;
				while(true){
							yield return new WaitForSeconds(t);
							if(getMedal == progStar){
										StopCoroutine("CoroutineDispStars");
										stampInvoked = true;
										Invoke("InvokeDispStamp",0.5f);
										break;			
							}
							foreach(Transform child in  starsObj.transform){
										if(int.Parse(child.gameObject.tag) == progStar){
															child.gameObject.SetActive(true);
															SoundManager.Instance.PlaySE((int)SoundConst.SE_ID.STAR_DISP);
															// The effect number is 1-based: the first star uses
															// 1.
															GameObject starEffect = cef.CreateMissionResultStar((progStar+1));
															starEffect.transform.localPosition = child.gameObject.transform.localPosition;
															starEffect.transform.localScale = new Vector3(1, 1, 1);
															break;
										}
							}
							progStar++;
				}
	    }
	    
	    /// <summary>
	    /// The first burst comes after 0.5 s, then one every t seconds until StopFireworks. Each
	    /// lands at a random height within 320 units of the centre and, with equal odds, 280 to 500
	    /// units to the left or right, and is destroyed after 2 s.
	    /// </summary>
	    private IEnumerator CoroutineFireworks(float t){	    
            float tmpTim = 0.5f;
            while(true){
                yield return new WaitForSeconds(tmpTim);
                
                GameObject fireEffect = cef.CreateMissionResultFireWorks();
                //座標を適当
                float pos_y = Random.Range(-320f, 320f);
                float pos_x = 0;
                //左右の配分は二分の一で行う。
                int plusFlg = Random.Range (0, 2);
                if(plusFlg == 0){
                		pos_x = Random.Range(-280f, -500f);
                }else{
                		pos_x = Random.Range(280f, 500f);
                }
                fireEffect.transform.localPosition = new Vector3(pos_x, pos_y, 0);
                fireEffect.transform.localScale = new Vector3(1, 1, 1);
                Destroy(fireEffect, 2);
                
                tmpTim = t;
            }
	    }

}
