/*
 * Loads loot packs from a bundled XML file and picks random drops from them by weight. Each pack
 * entry is either an item id or the id of another pack, which randomizeItem resolves through the
 * singleton and draws from recursively, up to a fixed depth. Awake registers the singleton, and
 * loadXML fills the pack list.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class LootPackRes : MonoBehaviour {

	public class LootPack_INFO
	{
		public int myID;
		public ArrayList myItemArray = new ArrayList();
		public ArrayList myItemTypeArray = new ArrayList();
		public ArrayList myFreqArray = new ArrayList();
		
		public void addItem(string itemID, int type, int freq)
		{
			myItemArray.Add(itemID);
			myItemTypeArray.Add(type);
			myFreqArray.Add(freq);
		}
		
		//test Num: recusive limitation
		public string randomizeItem(int num)
		{
			int testNum = num;
			// Each nested pack adds 1 to num. Starting at 0, at most five pack levels are drawn
			// from before null is returned.
			if(testNum >= 5)
			{
				return null;
			}
			
			int totalFreq = 0;
			
			for(int i=0;i < myFreqArray.Count;i++)
			{
				int freq = (int)myFreqArray[i];
				totalFreq += freq;
			}
			
			if(totalFreq == 0)
			{
				return string.Empty;
			}
			
			// Draws 0 to totalFreq - 1 and subtracts weights until the remainder goes negative.
			// For example, with freqs 10, 30, 60 and a draw of 35: 35 - 10 = 25, then 25 - 30 =
			// -5, so the second entry is chosen.
			int randomInt = GlobalRes.m_rand.Next()%totalFreq;
			
			for(int i =0;i < myFreqArray.Count;i++)
			{
				int freq = (int)myFreqArray[i];
				randomInt -= freq;
				
				if(randomInt < 0)
				{
					if((int)myItemTypeArray[i] == PACK_TYPE_ITEM)
					{
						return (string)myItemArray[i];
					}
					else if((int)myItemTypeArray[i] == PACK_TYPE_PACK)
					{
						// An unknown pack id yields the empty pack with myID -1, whose draw
						// returns string.Empty.
						LootPack_INFO tmpLootPack = LootPackRes.getInstance().getLootPackInfo(int.Parse((string)myItemArray[i]));
						return tmpLootPack.randomizeItem(testNum+1);
					}
				   	
				}
			}
			
			return null;
		}
		
	}
	
	private ArrayList myLootPackList = new ArrayList();
	public GameObject[] myDropItemModelList = new GameObject[7];
	
	private static LootPackRes _instance;
	
	/// <summary>
	/// The nested LootPack_INFO reads these private statics directly to tell item entries from pack
	/// entries.
	/// </summary>
	private static int PACK_TYPE_ITEM = 1; 
	private static int PACK_TYPE_PACK = 2;
	
	void Awake()
	{
		_instance = this;
	}
	
	public static LootPackRes getInstance()
	{
		return _instance;
	}
	
	public void loadXML()
	{
		TextAsset asset =  (TextAsset) Resources.Load ("xml/lootpack");
		if (asset != null)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(asset.text);
            
            foreach (XmlNode rootNode in xmlDoc.DocumentElement.ChildNodes)
            {
            	char[] charArray = {','};
                if (rootNode.Name == "lootpack")
                {
                	LootPack_INFO newLootPack = new LootPack_INFO();
                	
                	newLootPack.myID = int.Parse(rootNode.Attributes["id"].Value);
                	
                	for(int i=0;i < rootNode.ChildNodes.Count;i++)
                	{
                		XmlNode tmpNode = rootNode.ChildNodes[i];
                		
                		if(tmpNode.Name.CompareTo("item") == 0)
                		{
                			int freq = int.Parse(tmpNode.Attributes["freq"].Value);
                			newLootPack.addItem(tmpNode.InnerText, PACK_TYPE_ITEM, freq);
                		}else if(tmpNode.Name.CompareTo("pack") == 0)
                		{
                			int freq = int.Parse(tmpNode.Attributes["freq"].Value);
                			newLootPack.addItem(tmpNode.InnerText, PACK_TYPE_PACK, freq);
                		}
                		
                	}
                	myLootPackList.Add(newLootPack);
                }
            }
        }
	}
	
	public LootPack_INFO getLootPackInfo(int id)
	{
		foreach(LootPack_INFO itr in myLootPackList)
		{
			if(id == itr.myID)
			{
				return itr;
			}
		}
		
		// When ids repeat, the first match in load order wins.
		return new LootPack_INFO(){myID = -1};
	}
}
