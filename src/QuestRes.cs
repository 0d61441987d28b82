/*
 * Builds the current stage's quests from an XML file and appends them to QuestManager's quest
 * list. init reads the stage and level of Game's current stage from StageRes and derives a
 * stage-level path such as xml/2-1/Quest. It also picks Japanese or English text. loadXML then
 * parses each quest node, and a copy under the persistent data path replaces the bundled text when
 * one exists.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;


public class QuestRes {
	
	private static QuestRes _instance;
	
	public string xmlPath;
	public string otherXmlPath;
	public bool pathset;
	
	private string lang = string.Empty;

	public QuestRes (){
		_instance = this;
	}
	
	public static QuestRes getInstance(){
		return _instance;
	}
	
	public void init(){
		_instance = this;
		
		// Needs StageRes loaded and a valid stage id in Game, since getStageInfo returns null for
		// ids outside its list.
		StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage);
		int stage = info.myStage;
		int level = info.myLevel;
		otherXmlPath = Application.persistentDataPath + "/xml/" + stage + "-" + level + "/Quest.xml";
		xmlPath = "xml/" + stage + "-" + level + "/Quest";
		
		pathset = true;
		
		lang = Application.systemLanguage.ToString();
		// Any system language but Japanese falls back to English, so localized elements need ja
		// and en children.
		if(lang.CompareTo("jp") == 0 || lang == SystemLanguage.Japanese.ToString()){
			lang = "ja";
		}else{
			lang = "en";
		}
	}
	
	public void loadXML(){
		
		if (pathset == false) {
			Debug.Log("PATH NOT SETUP!!!! ");
			return;	
		}
		
		TextAsset textAsset = (TextAsset)Resources.Load(xmlPath);
		// The bundled resource must load even when the persistent copy exists, because otherwise
		// nothing is parsed.
		if(textAsset){
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, the parser does not fetch external references named in the file.
			xmlDoc.XmlResolver = null;
			
			if(File.Exists(otherXmlPath))
				xmlDoc.Load(otherXmlPath);
			else
			{
				xmlDoc.LoadXml(textAsset.text);
			}
			
			foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
				char[] sep2 = {','};
				
				if(node.Name == "quest")
				{
					Quest quest = new Quest();
					quest.myQuestID = int.Parse(node.Attributes["id"].Value);
					
					for(int i=0; i<node.ChildNodes.Count; i++){
						
						XmlNode n = node.ChildNodes[i];
						if(n.Name.CompareTo("title") == 0){
							foreach( XmlNode ns in n.ChildNodes){					
								// When several children match the language the last one wins, and
								// with none the title stays null.
								if(ns.Name.CompareTo(lang) == 0){
									quest.myTitle = ns.InnerText;
								}
							}
						}else if(n.Name.CompareTo("continue") == 0){		
							// Only the exact text yes counts as true, so anything else, including
							// Yes, is false.
							quest.isContinue = n.InnerText.CompareTo("yes")==0?true:false;
						}else if(n.Name.CompareTo("isShow") == 0){		
							quest.myIsShow = n.InnerText.CompareTo("yes")==0?true:false;
						}else if(n.Name.CompareTo("isMainQuest") == 0){	
							quest.myIsmainQuest = n.InnerText.CompareTo("yes")==0?true:false;
						}else if(n.Name.CompareTo("rewardExp") == 0){	
							quest.myRewardExp = int.Parse(n.InnerText);
						}else if(n.Name.CompareTo("rewardCredit") == 0){	
							quest.myRewardCredit = int.Parse(n.InnerText);
						}else if(n.Name.CompareTo("desc") == 0){
							foreach( XmlNode ns in n.ChildNodes){					
								if(ns.Name.CompareTo(lang) == 0){
									quest.myDesc = ns.InnerText;
								}
							}
						}else if(n.Name.CompareTo("descEnd") == 0){
							foreach( XmlNode ns in n.ChildNodes){					
								if(ns.Name.CompareTo(lang) == 0){
									quest.myDescEnd = ns.InnerText;
								}
							}
						}else if(n.Name.CompareTo("descShort") == 0){
							foreach( XmlNode ns in n.ChildNodes){					
								if(ns.Name.CompareTo(lang) == 0){
									quest.myDescShort = ns.InnerText;
								}
							}
						}else if(n.Name.CompareTo("descFail") == 0){
							foreach( XmlNode ns in n.ChildNodes){					
								if(ns.Name.CompareTo(lang) == 0){
									quest.myDescFail = ns.InnerText;
								}
							}
						}else if(n.Name.CompareTo("step") == 0){
							
							foreach(XmlNode ns in n.ChildNodes){
								//eventManager eventIndex
								
								int index = int.Parse(ns.InnerText);
								// Step ids are resolved against EventManager during parsing, so
								// its events must be loaded before loadXML runs.
								QuestEvent stepEvent = EventManager.getInstance().getEventByID(index);
								quest.addEvent(stepEvent);
							}
						}else if(n.Name.CompareTo("rewardItem") == 0){
							foreach( XmlNode ns in n.ChildNodes){					
								if(ns.Name.CompareTo("item") == 0){
									
									RewardItem item = new RewardItem();
									
									string[] st = ns.InnerText.Split(sep2);
									
									// An entry with fewer than two parts is still added, with a
									// null ItemID and quantity 0.
									if(st.Length >= 2){
										item.ItemID = st[0];
										item.quantity = int.Parse(st[1]);
									}
									quest.myRewardItem.Add(item);
								}							
							}
						}

					}

					// Each call appends again, so loading twice duplicates quests.
					QuestManager.getInstance().myQuestArray.Add(quest);
				}
			}
		}
	}
	
	public class RewardItem{
	
		public string ItemID;
		public int quantity;
		
	}
}
