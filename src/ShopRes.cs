/*
 * Parses the bundled xml/Shop file into shop entries and hands them to ShopManager, where each
 * entry holds a list of sale lines. It is a MonoBehaviour whose instance is set in Awake, so
 * getInstance returns null until that object wakes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;

public class ShopRes : MonoBehaviour {
	
	public class Shop_INFO{
		public int shopID;
		public ArrayList mySaleInfoList = new ArrayList();
	}
	
	public class Sale_INFO{
		
		public int itemType = 1;
		public int rareRate = 1;
		
	}
	
	public static ShopRes _instance;
	

	public ShopRes (){}
	
	void Awake(){
		_instance = this;
	}
	public static ShopRes getInstance(){
		return _instance;
	}
	
	public void loadXML(){
		TextAsset itemXML = (TextAsset)Resources.Load("xml/Shop");
		loadOneXML(itemXML);
	}
	
	private int loadOneXML(TextAsset itemXML){
		
		int ret = 0;
		
		if(itemXML != null){
			char[] sep2 = {','};		
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(itemXML.text);
			
			foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
				if(node.Name == "Shop")
				{
					Shop_INFO info = new Shop_INFO();
					
					info.shopID = int.Parse(node.Attributes["id"].Value);
					
					foreach (XmlNode n in node.ChildNodes) {
						Sale_INFO sale = new Sale_INFO();
						
						if(n.Name.CompareTo("itemType") == 0){
							
							// The text is "itemType,rareRate", and both parts must exist and be
							// integers.
							string[] st = n.InnerText.Split(sep2);
							
							sale.itemType = int.Parse(st[0]);
							sale.rareRate = int.Parse(st[1]);
							info.mySaleInfoList.Add(sale);
							
						}

					}
					
					ShopManager.getInstance().addShop(info);
					ret++;
				}
			}
			
			
			
		}
			
		// The count of Shop nodes handed to ShopManager.
		return ret;
	}
	
}
