/*
 * Shows collected medals as a row of icons, one per slot up to the mission maximum. Icons are
 * child objects whose tag is the slot index written as a number, so every child tag must parse as
 * an integer. InitMedalMeter blanks all slots, and each UpdateMedalMeter call lights the first
 * unlit one, so after two calls slots 0 and 1 are lit.
 */
using UnityEngine;

public class MissionMedalMeterView : MonoBehaviour 
{
		//デバッグ用変数
		public MissionManageController mmc;
		
		//内部変数
		private bool[] medalInfo;

	    void Awake()
	    {
	        mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
			medalInfo = new bool[Define.MISSION_MEDAL_MAX];
	    }

	    void Start()
	    {
			
	    }

		//メダルメータの初期化処理
		public void InitMedalMeter(){
			for(int i = 0; i < Define.MISSION_MEDAL_MAX; i++){	
					medalInfo[i] = false;
					GameObject medalIcon = null;
					foreach(Transform child in transform)
					{
								if(i == int.Parse(child.gameObject.tag)){
										medalIcon = child.gameObject;
										break;
								}
					}
					if(null != medalIcon){
							medalIcon.GetComponent<UISprite>().spriteName = "mission_fuelgage_medal_null";
					}
			}
		}

		//メダルメータの更新処理
		public void UpdateMedalMeter(){
			for(int i = 0; i < Define.MISSION_MEDAL_MAX; i++){	
					if(!medalInfo[i]){
							medalInfo[i] = true;
							GameObject medalIcon = null;
							foreach(Transform child in transform)
							{
										if(i == int.Parse(child.gameObject.tag)){
												medalIcon = child.gameObject;
												break;
										}
							}
							if(null != medalIcon){
									medalIcon.GetComponent<UISprite>().spriteName = "mission_fuelgage_medal";
							}
							// Stops after one slot, so each call adds one medal.
							break;
					}
			}
		}

}
