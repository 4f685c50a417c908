/*
 * Loads master data from XML TextAssets under Resources/Xml in Awake, one record per child element
 * of each root, and serves lookups. Numeric attributes are parsed with the invariant culture and
 * read as 0 when absent; missing text attributes stay null. Characters, items, missions and
 * messages are keyed by id, and a later row with a repeated id overwrites the earlier one. Stages
 * stay in file order in a list. Every lookup returns null for an unknown id, so callers must
 * check.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// マスターデータ（Resources/Xml 以下）を読み込んで引く
/// </summary>
public class LoadXmlData : MonoBehaviour {

	private Dictionary<int, CommonCharacterData> charaData = new Dictionary<int, CommonCharacterData>();
	private Dictionary<int, CommonItemData> itemData = new Dictionary<int, CommonItemData>();
	private Dictionary<int, CommonMissionData> missionData = new Dictionary<int, CommonMissionData>();
	private List<MissionStageData> stageData = new List<MissionStageData>();
	private Dictionary<int, string> charaMsg = new Dictionary<int, string>();

	void Awake () {
		foreach (XElement e in Rows("Xml/Character")) {
			CommonCharacterData d = new CommonCharacterData();
			d.heroId = Int(e, "heroId");
			d.heroName = (string)e.Attribute("heroName");
			d.fuelMax = Float(e, "fuelMax");
			d.gravity = Float(e, "gravity");
			d.linear = Float(e, "linear");
			d.rSpeed = Int(e, "rSpeed");
			d.rocketSpeed = Float(e, "rocketSpeed");
			d.passive = Int(e, "passive");
			// The price is parsed as int and then cast, so text above int.MaxValue fails to parse.
			d.price = (uint)Int(e, "price");
			d.explanation = (string)e.Attribute("explanation");
			d.shopText = (string)e.Attribute("shopText");
			charaData[d.heroId] = d;
		}
		foreach (XElement e in Rows("Xml/Item")) {
			CommonItemData d = new CommonItemData();
			d.itemId = Int(e, "itemId");
			d.itemType = Int(e, "itemType");
			d.itemName = (string)e.Attribute("itemName");
			d.effectId = Int(e, "effectId");
			d.effectValue = Float(e, "effectValue");
			d.price = (uint)Int(e, "price");
			d.explanation = (string)e.Attribute("explanation");
			d.atlasName = (string)e.Attribute("atlasName");
			d.simple = (string)e.Attribute("simple");
			itemData[d.itemId] = d;
		}
		foreach (XElement e in Rows("Xml/Mission")) {
			CommonMissionData d = new CommonMissionData();
			d.missionId = Int(e, "missionId");
			d.stageId = Int(e, "stageId");
			d.mName = (string)e.Attribute("mName");
			d.layerName = (string)e.Attribute("layerName");
			d.atlasName = (string)e.Attribute("atlasName");
			string gimmicks = (string)e.Attribute("gimmickType");
			if (!string.IsNullOrEmpty(gimmicks)) {
				// A comma-separated list such as "1,3" becomes [1, 3]; an empty entry like "1,,3"
				// throws FormatException. With no attribute the field keeps its default.
				d.gimmickType = gimmicks.Split(',').Select(int.Parse).ToList();
			}
			missionData[d.missionId] = d;
		}
		foreach (XElement e in Rows("Xml/MissionStage")) {
			MissionStageData d = new MissionStageData();
			d.missionId = Int(e, "missionId");
			d.orderId = Int(e, "orderId");
			d.nDirect = Int(e, "nDirect");
			d.cam_height = Float(e, "cam_height");
			// Stored in a list, so a repeated missionId and orderId pair is kept and lookups
			// return the first.
			stageData.Add(d);
		}
		foreach (XElement e in Rows("Xml/CharaMsg")) {
			charaMsg[Int(e, "id")] = (string)e.Attribute("msg");
		}
	}

	private static IEnumerable<XElement> Rows(string path)
	{
		// A missing asset makes the as-cast yield null, and reading ta.text then throws.
		TextAsset ta = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		return XDocument.Parse(ta.text).Root.Elements();
	}

	private static int Int(XElement e, string name)
	{
		// A missing attribute becomes "0"; one that is present but not a number throws
		// FormatException.
		return int.Parse((string)e.Attribute(name) ?? "0", CultureInfo.InvariantCulture);
	}

	private static float Float(XElement e, string name)
	{
		return float.Parse((string)e.Attribute(name) ?? "0", CultureInfo.InvariantCulture);
	}

	public CommonCharacterData GetCommonCharacterDataFromHeroId(int heroId)
	{
		CommonCharacterData d;
		return charaData.TryGetValue(heroId, out d) ? d : null;
	}

	public CommonItemData GetCommonItemInfo(int itemId)
	{
		CommonItemData d;
		return itemData.TryGetValue(itemId, out d) ? d : null;
	}

	// itemType 1:アクティブ 2:パッシブ
	public Dictionary<int, CommonItemData> GetCommonItemInfoList(int itemType)
	{
		// Builds a new dictionary on each call; item ids are already unique, so ToDictionary
		// cannot meet a duplicate key.
		return itemData.Values.Where(i => i.itemType == itemType).ToDictionary(i => i.itemId);
	}

	public CommonMissionData GetCommonMissionData(int missionId)
	{
		CommonMissionData d;
		return missionData.TryGetValue(missionId, out d) ? d : null;
	}

	// 最後の区間の次はnull
	public MissionStageData GetMissionStatusDataFromOrderId(int missionId, int orderId)
	{
		// Linear search; e.g. asking for the order after the last stage finds no row and returns
		// null.
		return stageData.FirstOrDefault(s => s.missionId == missionId && s.orderId == orderId);
	}

	public string GetRandomCharaMsg(int id)
	{
		string msg;
		return charaMsg.TryGetValue(id, out msg) ? msg : null;
	}
}
