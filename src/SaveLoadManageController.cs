/*
 * Persists the contents of CharacterGameDataController in PlayerPrefs as JSON strings, one key per
 * collection, and reloads them in Awake. When user_data is absent a new player is set up instead.
 * Equipped items are saved as item ids and rebuilt from LoadXmlData on load, so the master data
 * must already be parsed. The Save methods can be called one by one to write a single key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// プレイヤーのデータをPlayerPrefsに保存し、起動時に読み込む
/// </summary>
public class SaveLoadManageController : MonoBehaviour {

	private CharacterGameDataController cgdc;
	private LoadXmlData loadXmlObj;

	void Awake () {
		cgdc = GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();
		loadXmlObj = GameObject.Find("XmlDataController").gameObject.GetComponent<LoadXmlData>();
		LoadAllData();
	}

	//--------------------------------
	// 読み込み
	//--------------------------------
	public void LoadAllData()
	{
		// Only user_data is checked; once it exists the other keys are read as if present.
		if (!PlayerPrefs.HasKey("user_data")) {
			InitNewPlayer();
			return;
		}
		cgdc.userData = JsonMapper.ToObject<CommonUserData>(PlayerPrefs.GetString("user_data"));
		cgdc.etcData = JsonMapper.ToObject<CommonEtcData>(PlayerPrefs.GetString("etc_data"));
		// Saved as lists and rebuilt into dictionaries; a repeated id would make ToDictionary
		// throw.
		cgdc.hasCharaData = JsonMapper.ToObject<List<CommonHasCharacterData>>(PlayerPrefs.GetString("has_chara_data")).ToDictionary(c => c.heroId);
		cgdc.hasItemData = JsonMapper.ToObject<List<CommonHasItemData>>(PlayerPrefs.GetString("has_item_data")).ToDictionary(i => i.itemId);
		cgdc.userMissionData = JsonMapper.ToObject<List<UserMissionData>>(PlayerPrefs.GetString("user_mission_data")).ToDictionary(m => m.missionId);
		// An empty slot was saved as 0, so it reads back as null unless the master data holds an
		// item with id 0.
		int[] act = JsonMapper.ToObject<int[]>(PlayerPrefs.GetString("set_act_item_data"));
		// More than two saved ids would overrun the two-slot array.
		for (int i = 0; i < act.Length; i++) {
			cgdc.charaSetActItem[i] = loadXmlObj.GetCommonItemInfo(act[i]);
		}
		// JSON object keys are strings, so the slot numbers written with ToString are parsed back
		// to ints.
		foreach (KeyValuePair<string, int> kvp in JsonMapper.ToObject<Dictionary<string, int>>(PlayerPrefs.GetString("set_pas_item_data"))) {
			cgdc.charaSetPasItem[int.Parse(kvp.Key)] = loadXmlObj.GetCommonItemInfo(kvp.Value);
		}
		SoundManager.Instance.volume.bgmMute = cgdc.etcData.bgmFlg;
		SoundManager.Instance.volume.seMute = cgdc.etcData.seFlg;
	}

	// 新規プレイヤー：エネルギー満タン、キャラ1、ミッション1解放
	private void InitNewPlayer()
	{
		// Only hero 1, active, and mission 1 are set up; nothing is written to PlayerPrefs here.
		cgdc.userData.InitUserData(0);
		cgdc.etcData.InitEtcData();
		CommonHasCharacterData chara = new CommonHasCharacterData();
		chara.heroId = 1;
		chara.active = true;
		cgdc.SetHasCharaData(chara.heroId, chara);
		UserMissionData mission = new UserMissionData();
		mission.missionId = 1;
		cgdc.SetUserMissionData(mission.missionId, mission);
	}

	//--------------------------------
	// 保存
	//--------------------------------
	public void SaveAllData()
	{
		SaveUserData();
		SaveEtcData();
		SaveHasCharaData();
		SaveHasItemData();
		SaveSetActItemData();
		SaveSetPasItemData();
		// Mission data is written inline, as a list of values like the other collections.
		PlayerPrefs.SetString("user_mission_data", JsonMapper.ToJson(cgdc.userMissionData.Values.ToList()));
	}

	public void SaveUserData()
	{
		PlayerPrefs.SetString("user_data", JsonMapper.ToJson(cgdc.userData));
	}

	public void SaveEtcData()
	{
		PlayerPrefs.SetString("etc_data", JsonMapper.ToJson(cgdc.etcData));
	}

	public void SaveHasCharaData()
	{
		PlayerPrefs.SetString("has_chara_data", JsonMapper.ToJson(cgdc.hasCharaData.Values.ToList()));
	}

	public void SaveHasItemData()
	{
		PlayerPrefs.SetString("has_item_data", JsonMapper.ToJson(cgdc.hasItemData.Values.ToList()));
	}

	public void SaveSetActItemData()
	{
		// Each slot is reduced to its item id, with 0 for an empty slot, e.g. [item 3, empty]
		// saves as [3,0].
		PlayerPrefs.SetString("set_act_item_data", JsonMapper.ToJson(cgdc.charaSetActItem.Select(i => i == null ? 0 : i.itemId).ToArray()));
	}

	public void SaveSetPasItemData()
	{
		// Keyed by slot number as a string, e.g. slot 2 holding item 7 saves as {"2":7}.
		PlayerPrefs.SetString("set_pas_item_data", JsonMapper.ToJson(cgdc.charaSetPasItem.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value.itemId)));
	}
}
