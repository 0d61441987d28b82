/*
 * Loads melee rate rows from the bundled resource xml/MeleeRate into a list and answers lookups by
 * row id or by a model and form pair. init must run first. It sets the resource path and pathset,
 * then loads at once, and loadXML refuses to run while pathset is false. Each constructor or init
 * call replaces the shared instance.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;

public class MeleeRateRes
{

	public class MeleeRateInfo{
				
		public int myID;
		public int myModelID;
		public int myForm;
		/// <summary>
		/// Filled from the comma-separated val element, and only its first three parts are read.
		/// </summary>
		public float[] myRate = new float[3];
		
	}
	
	private static MeleeRateRes _instance;
	public string xmlPath;
	public string otherXmlPath;
	public bool pathset;
	
	private ArrayList myRateList = new ArrayList();
	

	public MeleeRateRes (){
		_instance = this;
	}
	
	public static MeleeRateRes getInstance(){
		return _instance;
	}
	
	public void init(){
		_instance = this;
		otherXmlPath = Application.persistentDataPath + "/xml/MeleeRate.xml";
		xmlPath = "xml/MeleeRate";
		
		pathset = true;
		loadXML ();
	}
	
	public void loadXML(){
		if (pathset == false) {
			Debug.Log("PATH NOT SETUP!!!! ");
			return;	
		}
		
		XmlDocument xmlDoc = new XmlDocument();
		
		TextAsset textAsset = (TextAsset)Resources.Load(xmlPath);
	
		if(textAsset){
			xmlDoc.LoadXml(textAsset.text);	
		}else{
			Debug.Log ("ClassRes: XML Path Error!!");
			return;
		}			
		foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
			char[] sep2 = {','};
			if(node.Name == "rate")
			{
				MeleeRateInfo info = new MeleeRateInfo();
				
				info.myID = int.Parse(node.Attributes["id"].Value);
				
				foreach (XmlNode nn in node.ChildNodes) {
					if(nn.Name.CompareTo("modelID") == 0){
						info.myModelID = int.Parse(nn.InnerText);
					}
					if(nn.Name.CompareTo("form") == 0){
						info.myForm = int.Parse(nn.InnerText);
					}
					if(nn.Name.CompareTo("val") == 0){					
						string[] st = nn.InnerText.Split(sep2);						
						for(int i=0; i<3; i++){
							info.myRate[i] = float.Parse(st[i], System.Globalization.CultureInfo.InvariantCulture);
						}
					}
				}					
				myRateList.Add(info);
			}				
		}			
	}
	
	public MeleeRateInfo getClassInfoByID(int id){
		foreach(MeleeRateInfo info in myRateList){
			if(info.myID == id)
				return info;
		}		
		// An unknown id yields a fresh empty row with id 0 and all rates 0, never null.
		return new MeleeRateInfo ();
	}
	
	public MeleeRateInfo getClassInfoByModelAndForm(int modeID, int formID){
		// Each form steps the id by six: model 3 with form 2 gives (3-1)+(2*6)=14.
		int id = (modeID-1)  + (formID* 6);
		return getClassInfoByID (id);
	}
	

}
