/*
 * Parses the bundled xml/stage file into stage entries that are looked up by position from 1. It
 * is a MonoBehaviour whose instance is set in Awake. loadXML takes the language code used for name
 * and desc. It must run before QuestRes or ScriptsRes init, which read the Stage_INFO of Game's
 * current stage.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class StageRes : MonoBehaviour {
	
	public class Stage_INFO{
		public string myName;
		public int myID;
		public int myStage;
		public int myLevel;
		public int mySceneID;
		public Vector3 myStartPos;
		public float myMapSize;
		public string desc;
		public float myPointLight;
		public float myPointTouch;
		/// <summary>
		/// Three shop ids, filled only when the shop element has at least three parts.
		/// </summary>
		public int[] myShopID = new int[3];
	}
	
	private static StageRes _instance;
	
	private ArrayList myStageList = new ArrayList();
	
	public StageRes (){}
	
	void Awake(){
		_instance = this;
	}
	
	public static StageRes getInstance(){
		return _instance;
	}
	
	public void loadXML(string lang){
		
	
		TextAsset textAsset = (TextAsset)Resources.Load("xml/stage");
		
		if(textAsset != null){
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(textAsset.text);
			
			foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
				char[] sep2 = {','};				
				if(node.Name =="stage")
				{
					Stage_INFO info = new Stage_INFO();
					
					info.myID = int.Parse(node.Attributes["id"].Value);
					
					for(int i=0; i<node.ChildNodes.Count; i++){
						
						XmlNode n = node.ChildNodes[i];						

						
						if(n.Name.CompareTo("stage") == 0){
							info.myStage = int.Parse(n.InnerText);						
						}else if(n.Name.CompareTo("level") == 0){
							info.myLevel = int.Parse(n.InnerText);
						}else if(n.Name.CompareTo("name") == 0){	
							// A stage with no child matching the language keeps a null name.
							foreach( XmlNode nn in n.ChildNodes){					
								if(nn.Name.CompareTo(lang) == 0){
									info.myName = nn.InnerText;
								}
							}								
						}else if(n.Name.CompareTo("sceneid") == 0){
							info.mySceneID = int.Parse(n.InnerText);
						}else if(n.Name.CompareTo("startpos") == 0){
							string[] st = n.InnerText.Split(sep2);
							// With fewer than three parts the start position stays at the origin.
							if(st.Length >= 3){
								info.myStartPos.x =float.Parse(st[0], CultureInfo.InvariantCulture);
								info.myStartPos.y =float.Parse(st[1], CultureInfo.InvariantCulture);
								info.myStartPos.z =float.Parse(st[2], CultureInfo.InvariantCulture);
							}
						}else if(n.Name.CompareTo("mapSize") == 0){	
							 // Read as an integer, so text like 12.5 throws.
							 info.myMapSize = int.Parse(n.InnerText);	
						}else if(n.Name.CompareTo("desc") == 0){	
							foreach( XmlNode nn in n.ChildNodes){					
								if(nn.Name.CompareTo(lang) == 0){
									info.desc = nn.InnerText;
								}
							}
						}else if(n.Name.CompareTo("shop") == 0){
							string[] st = n.InnerText.Split(sep2);
							if(st.Length >= 3){
								info.myShopID[0] =int.Parse(st[0]);
								info.myShopID[1] =int.Parse(st[1]);
								info.myShopID[2] =int.Parse(st[2]);
							}
						}else if(n.Name.CompareTo("intensity") == 0){
							string[] st = n.InnerText.Split(sep2);
							// myPointLight comes first and myPointTouch second, and fewer than two
							// parts leaves both 0.
							if(st.Length >= 2){
								info.myPointLight =float.Parse(st[0], CultureInfo.InvariantCulture);
								info.myPointTouch =float.Parse(st[1], CultureInfo.InvariantCulture);
							}
						}
						
						
						
						
						
					}
					
					myStageList.Add(info);
				}
				
				
			}
		}
			
		
	}
	
	public Stage_INFO getStageInfo(int id){
		
		// Ids are 1-based positions in file order, so id 1 gives the first stage. Zero, negatives
		// and ids past the count give null.
		if(id <= 0 || id > myStageList.Count)
			return null;
			
		return (Stage_INFO)myStageList[id-1];
	}
	
	
}
