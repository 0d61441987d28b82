/*
 * Loads the item bonus table from XML into a fixed array of up to 19 entries, then draws random
 * rarity levels and bonus ids from weighted chance tables. init must run first: it registers the
 * singleton, sets the file paths, picks the name language and then calls loadXML. Bonus draws go
 * through getBonusList, which picks the entries allowed for a weapon or armor category from
 * otherSettingRes lists. Rarity draws read the craft chance arrays, which other code fills along
 * with totalCraftChance and myItemCraftChance.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Globalization;
public class ItemBonusRes  {
	/// <summary>
	/// Null until init runs; getInstance returns this field as it is.
	/// </summary>
	private static ItemBonusRes _instance;
    public string xmlPath;
    public string otherXmlPath;
   	public bool pathset;
   	
   	public static int BOUNS_NON = 0;
   	public static int BOUNS_STR = 1;  
   	public static int BOUNS_END = 2;  
   	public static int BOUNS_AGI = 3;  
   	public static int BOUNS_WIL = 4;  
   	public static int BOUNS_LUC = 5;  
   	public static int BOUNS_PRE = 6;  
   	public static int BOUNS_BMD = 7;  
   	public static int BOUNS_HIT = 8;  
   	public static int BOUNS_POW = 9;  
   	public static int BOUNS_DOG = 10;  
   	public static int BOUNS_FOR = 11;  
   	public static int BOUNS_POI = 12;  
   	public static int BOUNS_STU = 13;  
   	public static int BOUNS_MCC = 14;  
   	public static int BOUNS_BCD = 15;  
   	public static int BOUNS_MRE = 16;  
   	public static int BOUNS_MENDB = 17;
   	public static int BOUNS_RCC = 18;
   	/// <summary>
   	/// Sets the size of myBonusList and myBounsValueList and the loop bound for bonus draws. The
   	/// BOUNS_ ids 0 to 18 fill it exactly.
   	/// </summary>
   	public static int myTotalItemBonus = 19;  
   	public static int BOUNS_MIN;
   	public static int BOUNS_MAX = 1;
   	
   	/// <summary>
   	/// Filled in XML order, not by id. getItemBonusInfoByID indexes it directly, so an id lookup
   	/// matches only when the bonus elements appear in id order starting from 0.
   	/// </summary>
   	private ItemBonusRes.ItemBonusInfo[] myBonusList = new ItemBonusRes.ItemBonusInfo[myTotalItemBonus];
   	
   	private int myCurBonusIndex;
   	private string myLanguage = string.Empty;
   	
   	/// <summary>
   	/// -1 makes randomRareLevel use the flat myCraftChance weights; any other value picks that row
   	/// of myItemCraft.
   	/// </summary>
   	public int myItemCraftChance = -1;
   	public int totalCraftChance;
   	
   	private int totalBounsChance;
   	
   	public int[] myCraftChance = new int[5];
    public int[,] myItemCraft = new int[5,5];
   	
   	public float[,,] myBounsValueList = new float[myTotalItemBonus,14,2];
   	//load
   #region loadXML
   	public static ItemBonusRes getInstance()
   	{
   		return _instance;
   	}
   	
   	public void init()
   	{
   		_instance = this;
   		
   		otherXmlPath = Application.persistentDataPath+"/xml/ItemBonus.xml";
        xmlPath = "xml/ItemBonus";
        pathset = true;
        myLanguage = Application.systemLanguage.ToString();
        // Only Japanese maps to "ja"; every other system language falls back to "en". A name
        // without a child element for the chosen code keeps an empty myName.
        if(myLanguage.CompareTo("jp") == 0 || myLanguage == SystemLanguage.Japanese.ToString())
        {
        	myLanguage = "ja";	
        }else
        {
        	myLanguage = "en";	
        }
        loadXML();
   	}
   	
   	public void loadXML()
   	{
   		if(!pathset)
   		{
   			Debug.Log("PATH NOT SETUP!!!! ");
   			return;
   		}
   		TextAsset textAsset =  (TextAsset) Resources.Load (xmlPath);
   		if (textAsset)
        {
             XmlDocument xmlDoc = new XmlDocument();
             xmlDoc.XmlResolver = null;
             // The file under persistentDataPath overrides the bundled text when it exists. It is
             // read only inside this branch, though, so the bundled resource must also load.
             if(File.Exists(otherXmlPath)) xmlDoc.Load(otherXmlPath);
             else xmlDoc.LoadXml(textAsset.text);
             char[] delimiterChar = {','};
             foreach (XmlNode node1 in xmlDoc.DocumentElement.ChildNodes)
			 {
			 	// Stops after 19 bonus elements so that writes stay inside myBonusList.
			 	if(myCurBonusIndex >= myTotalItemBonus)
			 		break;
		        if (node1.Name == "bonus")
		        {
		        	ItemBonusRes.ItemBonusInfo newInfo = new ItemBonusRes.ItemBonusInfo();
		        	newInfo.id = int.Parse(node1.Attributes["id"].Value);
		        	foreach (XmlNode node2 in node1.ChildNodes)
                    {
                    	if(node2.Name == "name")
                    	{
                    		foreach (XmlNode node3 in node2.ChildNodes)
                    		{
                    			if(node3.Name.CompareTo(myLanguage) == 0)
                    			{
                    				newInfo.myName = node3.InnerText;
                    			}
                    		}
                    	}else if(node2.Name.CompareTo("chance") == 0)
                    	{
                    		newInfo.chance = int.Parse(node2.InnerText);
                    		// totalBounsChance sums every bonus chance, while randomBonus draws
                    		// from a fixed 1 to 99 range instead.
                    		totalBounsChance += newInfo.chance;
                    	}else if(node2.Name.CompareTo("Value") == 0)
                    	{
                    		string[] myInfo = node2.InnerText.Split(delimiterChar);
                    		// Value holds three comma-separated floats in the fixed order basic,
                    		// level-up rate, level-5 bonus, for example "1.5,0.2,3".
                    		// InvariantCulture keeps the dot as the decimal mark under any device
                    		// locale. Fewer than three parts throws IndexOutOfRangeException.
                    		newInfo.myBasicValue = float.Parse(myInfo[0], CultureInfo.InvariantCulture);
                    		newInfo.myLvUpRate = float.Parse(myInfo[1], CultureInfo.InvariantCulture);
                    		newInfo.myLv5Bouns = float.Parse(myInfo[2], CultureInfo.InvariantCulture);
                    	}
                    }
                    
                    myBonusList[myCurBonusIndex] = newInfo;
                    myCurBonusIndex++;
		        }
			 }
        }
   	}
   #endregion
   
   	public float getLv5Bonus(int BonusID)
   	{
   		return getItemBonusInfoByID(BonusID).myLv5Bouns;
   	}
   	
   	public float getLvRate(int BonusID)
   	{
   		return getItemBonusInfoByID(BonusID).myLvUpRate;
   	}
   	
   	public float getBasicValue(int BonusID)
   	{
   		return getItemBonusInfoByID(BonusID).myBasicValue;
   	}
   	
   	public int randomRareLevel()
   	{
   		// Next excludes its upper bound, so randomInt runs from 1 to totalCraftChance - 1, and the
   		// loop subtracts each rarity weight until the draw falls below one. For example, with
   		// weights {50, 30, 15, 5, 0} and a draw of 60: 60 is not under 50, leaving 10, which is
   		// under 30, so rarity 1 is returned. If no weight catches the draw, the method returns 0.
   		int randomInt = GlobalRes.m_rand.Next(1,totalCraftChance);
   		
   		for(int i =0;i<ItemRes.NUM_RARE;i++)
   		{
   			if(myItemCraftChance == -1)
   			{
	   			if(randomInt < myCraftChance[i])
	   			{
	   				return i;
	   			}else{
	   				randomInt -= myCraftChance[i];
	   			}
   			}else
   			{
   				if(randomInt < myItemCraft[myItemCraftChance, i])
	   			{
	   				return i;
	   			}else{
	   				randomInt -= myItemCraft[myItemCraftChance,i];
	   			}
   			}
   		}
   		
   		return 0;
   	}
   	
   	private ItemBonusRes.ItemBonusInfo[] getBonusList(int category)
   	{
   		// Every slot starts as entry 0, so the slots after a category list ends, and all slots for
   		// other categories, repeat entry 0. For example, a melee list starting 1, 3, 0 gives
   		// entries 1 and 3, then entry 0 for the rest.
   		ItemBonusRes.ItemBonusInfo[] tmpItmBonusAry = new ItemBonusRes.ItemBonusInfo[myTotalItemBonus];
   		for(int i = 0; i < myTotalItemBonus ; i++)
   		{
   			tmpItmBonusAry[i] = myBonusList[0];
   		}
   		if(category == ItemRes.ITEM_MELEE)
   		{
   			for (int i = 0; i < myTotalItemBonus ; i++)
   			{
   				int itmBonusIndex = otherSettingRes.meleeBonusList[i];
   				
   				// A 0 in the settings list ends that category's list.
   				if(itmBonusIndex == 0)
   					break;
   				 
   				tmpItmBonusAry[i] = myBonusList[itmBonusIndex];
   			}
   		}else if(category == ItemRes.ITEM_RANGE)
   		{
   			for (int i = 0; i < myTotalItemBonus ; i++)
   			{
   				int itmBonusIndex = otherSettingRes.rangeBonusList[i];
   				
   				if(itmBonusIndex == 0)
   					break;
   				 
   				tmpItmBonusAry[i] = myBonusList[itmBonusIndex];
   			}
   		}else if(category == ItemRes.ITEM_ARMOR || category == ItemRes.ITEM_HELM)
   		{
   			for (int i = 0; i < myTotalItemBonus ; i++)
   			{
   				int itmBonusIndex = otherSettingRes.armorBonusList[i];
   				
   				if(itmBonusIndex == 0)
   					break;
   				 
   				tmpItmBonusAry[i] = myBonusList[itmBonusIndex];
   			}
   		}
   		
   		return tmpItmBonusAry;
   	}
   	
   	public int randomBonus(int category)
    {
    	ItemBonusRes.ItemBonusInfo[] tmpItemBonusList = getBonusList(category);
    	// Draws 1 to 99 and subtracts each entry's chance until the draw is below one. For
    	// example, with chances 40 and 30 and a draw of 55: 55 is not under 40, leaving 15, which
    	// is under 30, so the second entry's id is returned. The padded entry 0 is tested in every
    	// remaining slot, and 0 is returned if nothing catches the draw.
    	int chance = GlobalRes.m_rand.Next(1,100);
    	for (int i = 0; i < myTotalItemBonus; i++)
    	{
    		if(chance < tmpItemBonusList[i].chance)
    			return tmpItemBonusList[i].id;
    		
    		chance -= tmpItemBonusList[i].chance;
		}
		
		return 0;
    }
    
    public ItemBonusRes.ItemBonusInfo getItemBonusInfoByID(int id)
    {
    	return myBonusList[id];
    }
   	public class ItemBonusInfo
   	{
   		public int id;
   		public int chance;
   		
   		public float myValue;
   		public float myBasicValue;
   		public float myLvUpRate;
   		public float myLv5Bouns;
   		
   		public string myName = string.Empty;
   	}
}
