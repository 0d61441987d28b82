/*
 * Loads item tables and rarity entries from one bundled XML file and serves them by 1-based id.
 * Awake registers the singleton, and loadXML must be called before either lookup, which returns
 * null until then. A table keeps its item ids as strings. A rarity entry keeps the ids of the
 * tables it draws from, which getTableArray turns into ints.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
public class ItemTableRes : MonoBehaviour {
	private static ItemTableRes _instance;
	private ArrayList myTableList = new ArrayList();
	private ArrayList myRareList = new ArrayList();
	
	public class ItemTable_Info
	{
		public int myTableID = -1;
		public ArrayList myItmList = new ArrayList();
	}
	
	public class Rare_Info
	{
		public int myRareID = -1;
		public ArrayList myTableList = new ArrayList();
		
		public int[] getTableArray()
		{
			int[] tables = new int[myTableList.Count];
			for(int i = 0;i < tables.Length;i++)
			{
				// int.Parse accepts surrounding spaces, so "1, 2" works. An empty piece, such as
				// one left by a trailing comma, throws FormatException.
				tables[i]=int.Parse((string)myTableList[i]);
			}
			return tables;
		}
	}
	
	bool isXMLLoaded = false;

	void Awake()
	{
		_instance = this;
	}
	
	public static ItemTableRes getInstance()
	{
		return _instance;
	}
	
	public void loadXML()
	{
		TextAsset textAsset =  (TextAsset) Resources.Load ("xml/ItemTableList/ItemTableList");
		if (textAsset != null)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(textAsset.text);
            
            
            
            foreach (XmlNode node1 in xmlDoc.DocumentElement.ChildNodes)
            {
            	char[] delimiterChar = {','};
                if (node1.Name.CompareTo("table") == 0)
                {
                	ItemTable_Info newItemTableInfo = new ItemTable_Info();
                	
                	//Table ID
                	newItemTableInfo.myTableID = int.Parse(node1.Attributes["id"].Value);
                	
                	for (int i = 0; i< node1.ChildNodes.Count; i++)
                	{
                		XmlNode node2 = node1.ChildNodes[i];
                		
                		//Item list
                		if(node2.Name.CompareTo("item")==0)
                		{
                			// Pieces are stored as raw, untrimmed strings. Several item elements
                			// in one table all append to the same list.
                			string[] itmList = node2.InnerText.Split(delimiterChar);
                			for(int j=0; j< itmList.Length;j++)
                			{
                				newItemTableInfo.myItmList.Add(itmList[j]);
                			}
                		}
                	}
                	myTableList.Add(newItemTableInfo);
                	
                }else if (node1.Name.CompareTo("rare") == 0)
                {
                	Rare_Info newRareInfo = new Rare_Info();
                	//RareID
                	newRareInfo.myRareID = int.Parse(node1.Attributes["id"].Value);
                	
                	for (int i = 0; i < node1.ChildNodes.Count; i++)
                	{
                		XmlNode node2 = node1.ChildNodes[i];
                		//Table list
                		if(node2.Name.CompareTo("tables") == 0)
                		{
                			string[] tableList = node2.InnerText.Split(delimiterChar);
                			
                			for(int j=0; j< tableList.Length; j++)
                			{
                				newRareInfo.myTableList.Add(tableList[j]);
                			}
                		}
                	}
                	myRareList.Add(newRareInfo);
                }
            }
        }
        
        // Set even when the resource is missing, in which case both lists stay empty.
        isXMLLoaded = true;
	}
	
	public ItemTableRes.ItemTable_Info getTableInfoByID(int id)
	{
		if(!isXMLLoaded)
		{
			return null;
		}
		// The lists are in file order, so id 1 is the first table element. An id returns its own
		// table only when ids run consecutively from 1 in file order.
		return (ItemTable_Info)myTableList[id-1];
	}
	
	public ItemTableRes.Rare_Info getRareInfoByID(int id)
	{
		if(!isXMLLoaded)
		{
			return null;
		}
		return (Rare_Info)myRareList[id-1];
	}
}
