/*
 * On a click, removes this handler from its object first so a second click cannot run it again,
 * then tells the controller to finish the cleared mission.
 */
using UnityEngine;

public class MissionResultLayerView : MonoBehaviour 
{
      void Start()
      {
	  
      }
      
      void OnClick()
      {
	  Destroy(gameObject.GetComponent<MissionResultLayerView>());
	  
	  MissionManageController mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
	  mmc.FinishClearMission();
      }
}
