/*
 * Loads mission-screen prefabs from Resources by path and instantiates each one at (1,1,1) with no
 * rotation, returning the clone for the caller to parent and place. Every method first assigns the
 * shared prePath field and then builds the full path from it. Most methods rename the clone. Some
 * also adjust it: the back-layer builder resizes its two layer sprites, and the cannon,
 * clear-result and item-icon builders set sprite names, label text, tags or sizes.
 */
using UnityEngine;
using System;

public class MissionStageFactory : MonoBehaviour
{
	/// <summary>
	/// Holds the folder prefix for the current load. Every method reassigns it first, so no value
	/// carries over between calls.
	/// </summary>
	string prePath;
	
	public MissionStageFactory()
	{}
	
	public GameObject CreateMissionMenuView (string objName)
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "MenuObject";
		// Resources.Load returns null when nothing exists at the path, and Instantiate then
		// throws. Renaming drops the (Clone) suffix Unity adds to the default name.
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = objName;
		return obj;
	}
	public GameObject CreateMissionMeterView (string objName)
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "CharaStatusMeter";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = objName;
		return obj;
	}
	public GameObject CreateMissionPauseBtnView (string objName)
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "PauseObject";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = objName;
		return obj;
	}
	public GameObject CreateMissionStageAllView (int mi)
	{
		prePath = "Prefabs/MissionStage/";
		// mi selects the prefab, so 4 loads Prefabs/MissionStage/Mission_4. Unlike most methods
		// here, the clone keeps Unity's default name with the (Clone) suffix.
		string prefabName = "Mission_" + mi;
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		return obj;
	}
	public GameObject CreateMissionSencorView ()
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "OrderSensor";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = "OrderSensor";
		return obj;
	}
	public GameObject CreateMissionBackLayerView (int stageId, int layerId)
	{
		prePath = "Prefabs/MissionBackLayer/";
		// Both ids form the name, so stage 3 layer 2 loads Prefabs/MissionBackLayer/3_2, and the
		// clone gets the same name.
		string prefabName = stageId + "_" + layerId;
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = stageId + "_" + layerId;
		// Layer 0, and any layerId other than 1 or 2, is returned exactly as loaded.
		if (layerId == 0) {
		} else if (layerId == 2) {
			// For layer 2, both child sprites are tiled and sized to the screen width at the atlas
			// sprite's height, so the pattern repeats across the screen.
			obj.transform.FindChild("Layer1").gameObject.GetComponent<UISprite>().type = UISprite.Type.Tiled;
			obj.transform.FindChild("Layer2").gameObject.GetComponent<UISprite>().type = UISprite.Type.Tiled;
			
			UISpriteData sData1 = obj.transform.FindChild("Layer1").gameObject.GetComponent<UISprite>().GetAtlasSprite();
			UIRect rect1 = obj.transform.FindChild("Layer1").gameObject.GetComponent<UIRect>();
			// The local position is saved before SetRect and written back after it, so only the
			// size from SetRect is kept.
			Vector3 vector1 = rect1.transform.localPosition;
			rect1.SetRect(0, 0, Define.SCREEN_WIDTH_PIXEL, sData1.height);
			rect1.transform.localPosition = vector1;
			
			UISpriteData sData2 = obj.transform.FindChild("Layer2").gameObject.GetComponent<UISprite>().GetAtlasSprite();
			UIRect rect2 = obj.transform.FindChild("Layer2").gameObject.GetComponent<UIRect>();
			Vector3 vector2 = rect2.transform.localPosition;
			rect2.SetRect(0, 0, Define.SCREEN_WIDTH_PIXEL, sData2.height);
			rect2.transform.localPosition = vector2;
		} else if (layerId == 1) {
			// Layer 1 keeps the prefab's sprite type and sizes both child sprites to their atlas
			// sprites' own width and height, again restoring each position afterwards.
			UISpriteData sData2 = obj.transform.FindChild("Layer1").gameObject.GetComponent<UISprite>().GetAtlasSprite();
			UIRect rect2 = obj.transform.FindChild("Layer1").gameObject.GetComponent<UIRect>();
			Vector3 vector2 = rect2.transform.localPosition;
			rect2.SetRect(0, 0, sData2.width, sData2.height);
			rect2.transform.localPosition = vector2;
			
			UISpriteData sData3 = obj.transform.FindChild("Layer2").gameObject.GetComponent<UISprite>().GetAtlasSprite();
			UIRect rect3 = obj.transform.FindChild("Layer2").gameObject.GetComponent<UIRect>();
			Vector3 vector3 = rect3.transform.localPosition;
			rect3.SetRect(0, 0, sData3.width, sData3.height);
			rect3.transform.localPosition = vector3;
		}
		return obj;
	}
	public GameObject CreateMissionCannonView (int charaId)
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "CannonObject";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = "CannonObject";
		// The sprite name is built from the character id, so charaId 2 selects cannon_2 in the
		// prefab's atlas.
		obj.GetComponent<UISprite>().spriteName = "cannon_" + charaId;
		return obj;
	}
	public GameObject CreateMissionReticleView ()
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "CannonReticle";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = "CannonReticle";
		return obj;
	}
	public GameObject CreateMissionClearSuccess (int mId)
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "MissionClearScene";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = "MissionClearScene";
		// D3 pads the id to at least three digits, so mId 7 shows MISSION 007 and 1234 shows
		// MISSION 1234.
		obj.transform.FindChild("BlackLayer/ResultBg/MissionNum").gameObject.GetComponent<UILabel>().text = "MISSION " + string.Format("{0:D3}", mId);
		return obj;
	}
	public GameObject CreateMissionRescueComplete ()
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "MissionRescueComplete";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = "MissionRescueComplete";
		return obj;
	}	
	public GameObject CreateMissionStartAnimation ()
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "MissionStartScene";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = "MissionStartScene";
		return obj;
	}	
	public GameObject CreateMissionItemEffect (int effectId)
	{
		prePath = "Prefabs/ItemEffect/";
		string prefabName = effectId + "_ItemEffect";
		// effectId 5 loads Prefabs/ItemEffect/5_ItemEffect, and the clone keeps that name.
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		obj.name = prefabName;
		return obj;
	}
	public GameObject CreateMissionItemIcon (int idx)
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "ItemObject";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		// The 0 in the name is fixed, so idx 3 gives ItemButton_03 and idx 12 gives
		// ItemButton_012. The tag is idx minus one, so 2 for idx 3, and it must be a tag defined
		// in the project for Unity to accept it.
		obj.name = "ItemButton_0" + idx;
		obj.tag = (idx - 1).ToString();
		return obj;
	}
	public GameObject CreateMissionItemMiniIcon (int idx)
	{
		prePath = "Prefabs/Mission/";
		string prefabName = "ItemObject";
		GameObject obj = (GameObject)Instantiate (Resources.Load (prePath + prefabName), new Vector3 (1, 1, 1), Quaternion.identity);
		// Reuses the ItemObject prefab, sized to 35 by 35, with the same fixed 0 in the name and
		// no tag set.
		obj.name = "Icon_0" + idx;
		obj.GetComponent<UISprite>().width = 35;
		obj.GetComponent<UISprite>().height = 35;
		return obj;
	}
}
