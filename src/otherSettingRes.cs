/*
 * Loads the game tunables from one XML text asset into shared state for the rest of the game. init
 * is the usual entry: it sets the asset path, runs loadXML, and then has GlobalRes copy the
 * settings. loadXML reads each direct child of the root element. A setting element becomes an
 * OtherSetting_INFO in mySettingList. The prices and bonus lists overwrite static fields, and the
 * craft elements are written straight into the ItemBonusRes instance. getOtherSettingInfo then
 * looks records up by id.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections;

/// <summary>
/// Game tunables read from xml/otherSetting: the per-record settings (record 1 is the one in
/// use), the colour tab and backpack page prices, the bonus lists of each item category and the
/// craft rarity chances handed to ItemBonusRes. ItemBonusRes must be initialised first.
/// </summary>
public class otherSettingRes {

	/// <summary>
	/// Holds the most recently constructed or initialised object, so getInstance returns null until
	/// one has been created.
	/// </summary>
	private static otherSettingRes _instance;

	public string xmlPath;
	public bool pathset;

	/// <summary>
	/// These defaults of 100 stay in force when the asset has no colorPrice or bagPrice element.
	/// </summary>
	public static int addColorPrice = 100;
	public static int addBagPrice = 100;

	/// <summary>
	/// Bonus ids (ItemBonusRes.BOUNS_*) each category can roll; a 0 ends the list.
	/// </summary>
	public static int[] meleeBonusList = new int[ItemBonusRes.myTotalItemBonus];
	/// <summary>
	/// Starts all zero, which is an empty list. A load replaces the whole array and never merges
	/// into it.
	/// </summary>
	public static int[] rangeBonusList = new int[ItemBonusRes.myTotalItemBonus];
	public static int[] armorBonusList = new int[ItemBonusRes.myTotalItemBonus];

	/// <summary>
	/// Cleared at the start of each successful load, so reloading does not add duplicate records.
	/// </summary>
	private ArrayList mySettingList = new ArrayList();

	/// <summary>
	/// A field whose element is absent keeps its default of 0 or false. The exceptions are
	/// myStatusDef and myStatusDmg, which default to 1.
	/// </summary>
	public class OtherSetting_INFO
	{
		public int myID;
		public bool myisCheat;
		public float EnemyByDIF;
		public int EnemyByStage;
		public float EnemyByLV;
		public float mySellRate;
		public int ForceRateKoEnemy;
		public float ItemDisappearTime;
		public float ItemCostByLv;
		public int myArmorExp;
		public float myExpUpByLV;
		public float myStatusDef = 1;
		public float myStatusDmg = 1;
		public float myHelmLVExp;
		public float myArmorLVExp;
		public float myWeaponLVExp;
		public int myResetAttCoin;
		public int myUgradeCoin;
		public int myRecaftCoin;
		public int mydropPara1;
	}

	/// <summary>
	/// Setting the instance here lets getInstance work even before init runs.
	/// </summary>
	public otherSettingRes()
	{
		_instance = this;
	}

	public static otherSettingRes getInstance(){
		return _instance;
	}

	public void init()
	{
		_instance = this;

		xmlPath = "xml/otherSetting";
		pathset = true;

		loadXML();
		// The settings are only read here, so the static tunables are copied right after the load.
		GlobalRes.getotherSetting();
	}

	public void loadXML(){
		char[] deviders = {','};
		// Returns before touching any data, so every list and price keeps its earlier value.
		if(pathset==false){Debug.Log("PATH NOT SETUP!!!! "); return;}
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external DTDs and entities are never fetched while parsing.
		xmlDoc.XmlResolver = null;
		// Resources.Load takes the path without its file extension. A missing asset returns before
		// the Clear below, so the previous settings survive.
		TextAsset textRes = (TextAsset)Resources.Load(xmlPath);
		if (textRes)
			xmlDoc.LoadXml(textRes.text);
		else
		{
			Debug.Log("otherSettingRes: XML Path Error!!");
			return;
		}
		mySettingList.Clear();
		// Fetched once for the whole loop. If it is null, only the craftChance and itemCraft
		// branches throw a NullReferenceException.
		ItemBonusRes bonusRes = ItemBonusRes.getInstance();
		foreach(XmlNode node in xmlDoc.DocumentElement.ChildNodes)
		{
			if (node.Name=="setting"){
				OtherSetting_INFO info = new OtherSetting_INFO();
				// A setting element without an id attribute throws a NullReferenceException, and a
				// non-numeric id throws a FormatException.
				info.myID = int.Parse(node.Attributes["id"].Value);
				foreach(XmlNode sNode in node.ChildNodes)
				{
					string v = sNode.InnerText;
					// Unknown child names are ignored, and a repeated tag keeps its last value.
					switch(sNode.Name)
					{
					case "isCheat": info.myisCheat = bool.Parse(v); break;
					// The floats are parsed with the invariant culture, so "0.5" reads the same on
					// devices that use a decimal comma.
					case "EnemyByDIF": info.EnemyByDIF = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "EnemyByStage": info.EnemyByStage = int.Parse(v); break;
					case "EnemyByLV": info.EnemyByLV = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "SellRate": info.mySellRate = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "ForceRateKoEnemy": info.ForceRateKoEnemy = int.Parse(v); break;
					case "ItemDisappearTime": info.ItemDisappearTime = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "ItemCostByLv": info.ItemCostByLv = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "ArmorExp": info.myArmorExp = int.Parse(v); break;
					case "ExpUpByLV": info.myExpUpByLV = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "StatusDef": info.myStatusDef = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "StatusDmg": info.myStatusDmg = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "HelmLVExp": info.myHelmLVExp = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "ArmorLVExp": info.myArmorLVExp = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "WeaponLVExp": info.myWeaponLVExp = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "ResetAttCoin": info.myResetAttCoin = int.Parse(v); break;
					case "UpgradeCoin": info.myUgradeCoin = int.Parse(v); break;
					case "RecraftCoin": info.myRecaftCoin = int.Parse(v); break;
					case "dropPara1": info.mydropPara1 = int.Parse(v); break;
					}
				}
				// Duplicate ids are all kept, but getOtherSettingInfo only ever returns the first
				// one.
				mySettingList.Add(info);
			}
			else if (node.Name=="colorPrice")
			{
				addColorPrice = int.Parse(node.InnerText);
			}
			else if (node.Name=="bagPrice")
			{
				addBagPrice = int.Parse(node.InnerText);
			}
			else if (node.Name=="meleeBonus")
			{
				// For example, "5,7" gives [5,7,0,…]. Entries beyond myTotalItemBonus are dropped.
				meleeBonusList = parseList(node.InnerText.Split(deviders), ItemBonusRes.myTotalItemBonus);
			}
			else if (node.Name=="rangeBonus")
			{
				rangeBonusList = parseList(node.InnerText.Split(deviders), ItemBonusRes.myTotalItemBonus);
			}
			else if (node.Name=="armorBonus")
			{
				armorBonusList = parseList(node.InnerText.Split(deviders), ItemBonusRes.myTotalItemBonus);
			}
			else if (node.Name=="craftChance")
			{
				// Chances of each rarity with no ingredient; their sum is the range of the roll.
				bonusRes.myCraftChance = parseList(node.InnerText.Split(deviders), ItemRes.NUM_RARE);
				// Reset before summing so that a second craftChance element does not add to the
				// old total. With NUM_RARE of 3, "60,30,10" gives a total of 100.
				bonusRes.totalCraftChance = 0;
				for(int i = 0; i < ItemRes.NUM_RARE; i++)
				{
					bonusRes.totalCraftChance += bonusRes.myCraftChance[i];
				}
			}
			else if (node.Name=="itemCraft")
			{
				// Chances of each rarity when recrafting with ingredient row id.
				int row = int.Parse(node.Attributes["id"].Value);
				int[] chance = parseList(node.InnerText.Split(deviders), ItemRes.NUM_RARE);
				for(int i = 0; i < ItemRes.NUM_RARE; i++)
				{
					// Only the listed row is overwritten. Rows that never appear in the asset keep
					// whatever they held before.
					bonusRes.myItemCraft[row, i] = chance[i];
				}
			}
		}
	}

	/// <summary>
	/// Parses up to size ints; missing entries stay 0.
	/// </summary>
	private int[] parseList(string[] values, int size)
	{
		int[] list = new int[size];
		// Stops at whichever is shorter, the input or size. Trim accepts "5, 7". However, an empty
		// entry, such as the third one in "5,7,", makes int.Parse throw a FormatException.
		for(int i = 0; i < values.Length && i < size; i++)
		{
			list[i] = int.Parse(values[i].Trim());
		}
		return list;
	}

	/// <summary>
	/// A linear search that returns the first record with a matching id. It returns null when no
	/// record matches, so callers must check the result.
	/// </summary>
	public OtherSetting_INFO getOtherSettingInfo(int id)
	{
		foreach(OtherSetting_INFO info in mySettingList)
		{
			if(info.myID == id)
				return info;
		}
		Debug.Log("otherSettingRes: no setting " + id);
		return null;
	}
}
