/*
 * Reads the current stage's dialogue scripts and registers each event with ScriptManager. init
 * fixes the language and derives a stage-level path from Game's current stage. loadXML then
 * handles each event node, keeping only the child named after the language and turning its script
 * children into lines that carry a speaker id.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class ScriptsRes {

	
	private static ScriptsRes _instance;
	
	public string xmlPath;
	public string otherXmlPath;
	public bool pathset;
	
	private string lang = string.Empty;
	
	public ScriptsRes (){
		_instance = this;
	}
	
	public static ScriptsRes getInstance(){
		return _instance;
	}
	
	public void init(){
		
		_instance = this;
		
		lang = Application.systemLanguage.ToString();
		if(lang.CompareTo("jp") == 0 || lang == SystemLanguage.Japanese.ToString()){
			lang = "ja";
		}else{
			lang = "en";
		}
		
		StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage);
		int stage = info.myStage;
		int level = info.myLevel;
		otherXmlPath = Application.persistentDataPath + "/xml/" + stage + "-" + level + "/Scripts.xml";
		xmlPath = "xml/" + stage + "-" + level + "/Scripts";
		
		pathset = true;
	}
	
	public void loadXML(){
		
		if (pathset == false) {
			Debug.Log("PATH NOT SETUP!!!! ");
			return;	
		}
		
		TextAsset textAsset = (TextAsset)Resources.Load(xmlPath);
		
		if(textAsset)
			Debug.Log (textAsset.text);
		
		if(textAsset){
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			
			// A file under the persistent data path, when present, is parsed instead of the
			// bundled text.
			if(File.Exists(otherXmlPath))
				xmlDoc.Load(otherXmlPath);
			else
			{
				xmlDoc.LoadXml(textAsset.text);
			}
			
			
			foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
				char[] sep2 = {','};				
				if(node.Name =="event")
				{
					ScriptEvent sEvent = new ScriptEvent();
					
					sEvent.mySEventID = int.Parse(node.Attributes["id"].Value);
					
					foreach(XmlNode n in node.ChildNodes){
						if(n.Name.CompareTo(lang) == 0){
							
							foreach(XmlNode nn in n.ChildNodes){
								if(nn.Name.CompareTo("script") == 0){
									
									ScriptManager.MyScript sc = new ScriptManager.MyScript();
									sc.content = nn.InnerText;
									// Every script element needs a numeric charID attribute, and a
									// missing one throws.
									sc.myCharID = int.Parse(nn.Attributes["charID"].Value);
									sEvent.addScript(sc);
								}
							}							
						}
					}
					
					// Events are registered even when no child matched the language and they hold
					// no lines.
					ScriptManager.getInstance().addScriptEvent(sEvent);
				}
				
				
			}

		}		
	}
	
}
