/*
 * Builds the quest events for the current stage and level from an XML file and appends them to the
 * EventManager's list. The order of calls matters: init picks the description language and works
 * out both file paths, and loadXML refuses to run until that has happened. A copy of the file
 * under the persistent data folder is used in place of the bundled resource, but only when the
 * bundled resource itself loads. Each event element becomes a QuestEvent with its conditions and
 * actions, and its description then has its placeholders filled in.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;
using System.IO;


public class EventRes  {	// This is a resource class, could be substituted if needed as different method to obtain stage spec.
	
	/// <summary>
	/// Set both by the constructor and by init, so getInstance returns whichever instance was
	/// constructed or initialised last.
	/// </summary>
	private static EventRes _instance;
	public string xmlPath;
	public string otherXmlPath; //for external resource
	public bool pathset = false;
	private string lang = string.Empty;
	public EventRes() {
		_instance = this;
	}
	
	public static EventRes getInstance () {
		return _instance;
	}
	
	public void init () {
		_instance = this;
		// Application.systemLanguage gives enum names such as "Japanese", so the result is "ja"
		// for Japanese and "en" for every other language, French included.
		lang = Application.systemLanguage.ToString();
		if (lang.CompareTo("jp") == 0 ||
			lang.CompareTo(SystemLanguage.Japanese.ToString()) == 0){
			lang = "ja";
		}else{
			lang = "en";
		}
		StageRes.Stage_INFO myRes = StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage);
		int myStage = myRes.myStage;
		int myLevel = myRes.myLevel;
		// Stage 2, level 3 gives "<persistentDataPath>/xml/2-3/Event.xml" here, and
		// "xml/2-3/Event" below. The second has no extension because Resources.Load takes paths
		// without one.
		otherXmlPath =  Application.persistentDataPath + "/xml/" + myStage + "-" + myLevel + "/Event.xml";
		xmlPath = "xml/" + myStage + "-" + myLevel + "/Event";
		
		pathset = true;	
	}
	
	public void loadXML () {
		if (!pathset)
		{
			Debug.Log("PATH NOT SETUP!!!! ");
			return;
		}
		
		// Resources.Load returns null when the asset is missing, and then nothing at all is
		// loaded, even if the external file exists.
		TextAsset xmlFile = (TextAsset) Resources.Load(xmlPath);

		if (xmlFile)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external references in the document are not fetched.
			xmlDoc.XmlResolver = null;

			if (System.IO.File.Exists(otherXmlPath)) //For external resource
			{
				xmlDoc.Load(otherXmlPath);	
			}else{
				xmlDoc.LoadXml(xmlFile.text);			
			}
			
			
            // Only children named "event" become events; any other child is skipped.
            foreach (XmlNode node1 in xmlDoc.DocumentElement.ChildNodes)
            {
				char [] splitter= {','};
				if (node1.Name == "event") {
					QuestEvent thisEvent = new QuestEvent();
					// A missing or non-numeric id attribute throws, which ends the load. Events
					// added before it stay in the list.
					thisEvent.myEventID = int.Parse(node1.Attributes["id"].Value);
					foreach (XmlNode node2 in node1.ChildNodes){
						if (node2.Name.CompareTo("desc") == 0){
							foreach (XmlNode node3 in node2.ChildNodes){
								// Only the desc child named after the chosen language is read. If
								// it appears more than once, the last one wins.
								if (node3.Name.CompareTo(lang) == 0){
									thisEvent.myDesc = node3.InnerText;
								}
							}
						}else if (node2.Name.CompareTo("Conditions") == 0){
							foreach (XmlNode node3 in node2.ChildNodes){
								// Conditions are "function" elements, while actions below are
								// "functionID" elements.
								if (node3.Name.CompareTo("function") == 0){
									EventCondition thisCondition = new EventCondition();
									foreach (XmlNode node4 in node3.ChildNodes){
										if (node4.Name.CompareTo("id") == 0){
											thisCondition.myConditionID = int.Parse(node4.InnerText);
										}else if (node4.Name.CompareTo("SpawnID") == 0){
											thisCondition.mySpawnID = int.Parse(node4.InnerText);
										}else if (node4.Name.CompareTo("TriggerID") == 0){
											thisCondition.myTriggerID = int.Parse(node4.InnerText);
										}else if (node4.Name.CompareTo("NumOfKill") == 0){
											thisCondition.myNumOfKill = int.Parse(node4.InnerText);
										}else if (node4.Name.CompareTo("MonsterTypeID") == 0){
											thisCondition.myMonsterTypeID = int.Parse (node4.InnerText);
										}else if (node4.Name.CompareTo("reqeustQuest") == 0){
											// "1,4,7" adds the three strings "1", "4" and "7".
											// Empty pieces such as those in "1,,2" are kept.
											string[] requestList = node4.InnerText.Split(splitter);
											for (int k = 0 ; k < requestList.Length ; k++ ){
												thisCondition.myRequestQuestIDList.Add(requestList[k]);
											}											
										}else if (node4.Name.CompareTo("ObjName") == 0){
											string[] objName = node4.InnerText.Split(splitter);
											// "Chest,12" gives the name "Chest" and loot pack 12.
											// Pieces after the second are ignored, and a value
											// with no comma is kept whole as the name.
											if (objName.Length >= 2) {
												thisCondition.myObjName = objName[0];
												thisCondition.myLootPackID = int.Parse( objName[1] );	
											}else {												
												thisCondition.myObjName = node4.InnerText;
											}
										}else if (node4.Name.CompareTo("secret") == 0){
											thisCondition.mySecretID = int.Parse (node4.InnerText);
										}else if (node4.Name.CompareTo("time") == 0){
											// The invariant culture reads the file's decimal
											// point the same in every culture.
											thisCondition.myDuration = float.Parse (node4.InnerText, CultureInfo.InvariantCulture);
										}else if (node4.Name.CompareTo("ItemID") == 0){
											thisCondition.itemID = node4.InnerText;
										}
										
									}
									// The back-reference lets a condition reach its event; the
									// same is done for actions below.
									thisCondition.myParentEvent = thisEvent;
									thisEvent.myConditionList.Add(thisCondition);                                   
                               }
								
							}
						}else if (node2.Name.CompareTo("Action") == 0){
							foreach (XmlNode node3 in node2.ChildNodes){
								if (node3.Name.CompareTo("functionID") == 0){
									EventAction thisAction = new EventAction();
									foreach (XmlNode node4 in node3.ChildNodes){
										if (node4.Name.CompareTo("id") == 0){
											thisAction.myActionID = int.Parse(node4.InnerText);
										}else if (node4.Name.CompareTo("QuestID") == 0){
											thisAction.myQuestID = int.Parse (node4.InnerText);
										}else if (node4.Name.CompareTo("SpawnPointID") == 0){
											thisAction.mySpawnPointID = int.Parse( node4.InnerText);
										}else if (node4.Name.CompareTo("TriggerID") == 0){
											thisAction.myTriggerID = int.Parse (node4.InnerText);
										}else if (node4.Name.CompareTo("EventID") == 0){
											thisAction.myEventID = int.Parse (node4.InnerText);
										}else if (node4.Name.CompareTo("ConditonID") == 0){
											thisAction.myConditonID = int.Parse(node4.InnerText);
										}else if (node4.Name.CompareTo("ScriptEvent") == 0){
											thisAction.myScriptID = int.Parse (node4.InnerText);
										}else if (node4.Name.CompareTo("ObjectPath") == 0){
											thisAction.myObjectPath = node4.InnerText;
										}else if (node4.Name.CompareTo("TutorCount") == 0){
											thisAction.myTutorCount = int.Parse (node4.InnerText);
										}else if (node4.Name.CompareTo("SoundName") == 0){
											thisAction.mySoundName = node4.InnerText;
										}
										
									}
									thisAction.myEvent = thisEvent;
									thisEvent.myActionList.Add(thisAction);                                   
								}
							
							}
						}					
					}
					// A result of -1 means the event has no kill count. Otherwise "Kill @numKill"
					// with 5 becomes "Kill 5".
					int numKill = thisEvent.getNumKill();
					if (numKill != -1){
						thisEvent.myDesc = thisEvent.myDesc.Replace("@numKill",numKill.ToString ());
					}
					// The same variable is reused here to hold the target monster type id. The
					// enemy's name replaces "@target".
					numKill = thisEvent.getTargetTypeID();
					if (numKill != -1){
						EnemyRes.Enemy_INFO enmRes = EnemyRes.getInstance().getEnemyInfo(numKill);
						thisEvent.myDesc = thisEvent.myDesc.Replace("@target",enmRes.myName);
					}
					// loadXML only appends to this list, so calling it twice adds each event
					// twice.
					EventManager.getInstance().myEventArray.Add(thisEvent);
				}				
            }	           
			
		}			
	}
}
