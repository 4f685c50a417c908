/*
 * Holds the player's state in memory for other components to read and change: profile, owned
 * characters and items keyed by id, two active item slots, passive items keyed by slot number, and
 * unlocked missions keyed by id. SaveLoadManageController replaces these collections on load and
 * serializes them on save, so it holds no state of its own. The equipment methods move owned
 * counts in hasItemData: SubHasItemForSetActItem and SubHasItemForSetPasItem take one of each
 * equipped item, and AddHasItemForSetActItem gives the active ones back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// プレイヤーのデータをメモリ上で管理する（保存はSaveLoadManageController）
/// </summary>
public class CharacterGameDataController : MonoBehaviour {

	public CommonUserData userData = new CommonUserData();
	public CommonEtcData etcData = new CommonEtcData();
	// 所持キャラ・所持アイテム（キーはheroId / itemId）
	public Dictionary<int, CommonHasCharacterData> hasCharaData = new Dictionary<int, CommonHasCharacterData>();
	public Dictionary<int, CommonHasItemData> hasItemData = new Dictionary<int, CommonHasItemData>();
	// 装備中のアクティブアイテム（2枠）とパッシブアイテム（キーは枠番号）
	public CommonItemData[] charaSetActItem = new CommonItemData[2];
	public Dictionary<int, CommonItemData> charaSetPasItem = new Dictionary<int, CommonItemData>();
	// 解放済みミッション（キーはmissionId）
	public Dictionary<int, UserMissionData> userMissionData = new Dictionary<int, UserMissionData>();
	public List<CommonPowerBallData> pbData = new List<CommonPowerBallData>();
	public List<CommonPresentData> preData = new List<CommonPresentData>();
	public bool appleFlg;
	public bool mutekiFlg;

	// エネルギーは1分に1つ回復する（離れていた間の分も）
	void Update () {
		userData.CalculateRocoveryTime();
	}

	//--------------------------------
	// 所持アイテム
	//--------------------------------
	public CommonHasItemData GetHasItemData(int itemId)
	{
		CommonHasItemData d;
		// An id that isn't owned returns null rather than throwing.
		return hasItemData.TryGetValue(itemId, out d) ? d : null;
	}

	public CommonHasItemData GetHasItemDataByItemId(int itemId)
	{
		// Same lookup as GetHasItemData, since hasItemData is keyed by itemId.
		return GetHasItemData(itemId);
	}

	public void SetHasItemData(int itemId, CommonHasItemData data)
	{
		// Inserts or overwrites, so a second call with the same id replaces the earlier entry.
		hasItemData[itemId] = data;
	}

	public void IncreaseHasItemData(int itemId, int count)
	{
		// The id must already be owned, or the indexer throws KeyNotFoundException; add it with
		// SetHasItemData first. A negative count subtracts.
		hasItemData[itemId].hasCount += count;
	}

	//--------------------------------
	// 所持キャラ
	//--------------------------------
	public CommonHasCharacterData GetHasCharaData(int heroId)
	{
		CommonHasCharacterData d;
		return hasCharaData.TryGetValue(heroId, out d) ? d : null;
	}

	public void SetHasCharaData(int heroId, CommonHasCharacterData data)
	{
		hasCharaData[heroId] = data;
	}

	public CommonHasCharacterData GetHasCharaDataActive()
	{
		// Returns null when no character is flagged; if several were flagged, dictionary order
		// decides which one comes back.
		return hasCharaData.Values.FirstOrDefault(c => c.active);
	}

	public void SetHasCharaDataActive(int heroId)
	{
		// Every owned character is rewritten, so at most one stays active; an unowned heroId
		// leaves none active.
		foreach (CommonHasCharacterData c in hasCharaData.Values) {
			c.active = (c.heroId == heroId);
		}
	}

	//--------------------------------
	// 装備アイテム
	//--------------------------------
	public CommonItemData GetCharaActiveItem(int idx)
	{
		// idx must be 0 or 1 for the two-slot array, or an IndexOutOfRangeException is thrown.
		return charaSetActItem[idx];
	}

	public CommonItemData GetCharaActiveItemByItemId(int itemId)
	{
		// Empty slots are skipped; if both slots hold the item, the first slot's entry is
		// returned.
		return charaSetActItem.FirstOrDefault(i => i != null && i.itemId == itemId);
	}

	public void SetCharaActiveItem(int idx, CommonItemData item)
	{
		charaSetActItem[idx] = item;
	}

	public void ResetCharaActiveItem()
	{
		for (int i = 0; i < charaSetActItem.Length; i++) {
			charaSetActItem[i] = null;
		}
	}

	public CommonItemData GetCharaPassiveItemByItemId(int itemId)
	{
		return charaSetPasItem.Values.FirstOrDefault(i => i.itemId == itemId);
	}

	public void SetCharaPassiveItem(int idx, CommonItemData item)
	{
		charaSetPasItem[idx] = item;
	}

	public void ResetCharaPassiveItem()
	{
		charaSetPasItem.Clear();
	}

	public void ResetCharaPassiveItemByItemId(int itemId)
	{
		// The matching keys are copied into a list first, because removing from a dictionary while
		// enumerating it throws.
		foreach (int key in charaSetPasItem.Where(kv => kv.Value.itemId == itemId).Select(kv => kv.Key).ToList()) {
			charaSetPasItem.Remove(key);
		}
	}

	// ミッション開始時：装備中のアイテムを1つずつ消費する
	public void SubHasItemForSetActItem()
	{
		foreach (CommonItemData item in charaSetActItem) {
			if (item != null) {
				// Each equipped item must be in hasItemData or this throws; the same item in both
				// slots is taken twice.
				hasItemData[item.itemId].hasCount--;
			}
		}
	}

	public void SubHasItemForSetPasItem()
	{
		foreach (CommonItemData item in charaSetPasItem.Values) {
			// Each slot's entry is taken once, so an item set in two passive slots costs two.
			hasItemData[item.itemId].hasCount--;
		}
	}

	// マイページへ戻る時：使わなかったアクティブアイテムを返却する
	public void AddHasItemForSetActItem()
	{
		foreach (CommonItemData item in charaSetActItem) {
			if (item != null) {
				// Mirrors SubHasItemForSetActItem, so taking and then returning leaves active item
				// counts as they were; passive items are not returned here.
				hasItemData[item.itemId].hasCount++;
			}
		}
	}

	//--------------------------------
	// ミッション
	//--------------------------------
	public UserMissionData GetUserMissionData(int missionId)
	{
		UserMissionData d;
		return userMissionData.TryGetValue(missionId, out d) ? d : null;
	}

	public void SetUserMissionData(int missionId, UserMissionData data)
	{
		userMissionData[missionId] = data;
	}

	public void UpdateUserMissionDataPlayFlg(int missionId, bool flg)
	{
		UserMissionData d = GetUserMissionData(missionId);
		if (d != null) {
			d.playFlg = flg;
		}
	}
}
