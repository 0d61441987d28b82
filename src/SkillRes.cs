/*
 * Loads skill definitions from the bundled xml/Skill file into a list indexed by file order. init
 * picks ja or en from the system language and loads at once, and descriptions follow that
 * language. Each skill carries a six by six table of per-level values, with one row per levelN
 * element.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.Globalization;

public class SkillRes {
	
	public class Skill_INFO{
		public string myName;
		public string myDesc;
		public string myAnimateName;
		public string myIconName;
		public string myShortDesc;
		public int myID;
		public int myType;
		public int myTeir;
		public bool mySkillIsActive;
		public int skillCap;
		public int skillReq;
		public float[,] myLevelInfo = new float[6, 6];
	}
	
	/// <summary>
	/// Values 0 to 5, matching the six columns of myLevelInfo.
	/// </summary>
	public static int skillVal_1 = 0;
	public static int skillVal_2 = 1;
	public static int skillVal_3 = 2;
	public static int skillVal_4 = 3;
	public static int skillVal_5 = 4;
	public static int skillVal_6 = 5;
	
	private static SkillRes _instance;
	/// <summary>
	/// Rows level0 through level5 are read, six in all, matching the first dimension of
	/// myLevelInfo.
	/// </summary>
	private int numOfLevel = 5;
	private ArrayList myskillInfoList = new ArrayList();
	
	public string myLanguage = string.Empty;
	
	public SkillRes (){
		_instance = this;
	}
	
	public static SkillRes getInstance(){
		return _instance;
	}
	
	public void init(){
		myLanguage = Application.systemLanguage.ToString();
		if(myLanguage.CompareTo("jp") == 0 || myLanguage == SystemLanguage.Japanese.ToString()){
			myLanguage = "ja";
		}else{
			myLanguage = "en";
		}
		
		_instance = this;
		loadXML(myLanguage);
	}
	
	public void loadXML(string language ){
		TextAsset itemXML = (TextAsset)Resources.Load("xml/Skill");
		loadOneXML(itemXML, language);
	}
	
	private int loadOneXML(TextAsset itemXML, string lang){
		
		int ret = 0;
		
		if(itemXML != null){
			char[] sep2 = {','};		
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(itemXML.text);
			
			foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
				// Every child of the root is taken as a skill whatever its name, and each needs an
				// id attribute.
				Skill_INFO info = new Skill_INFO();
				
				info.myID = int.Parse(node.Attributes["id"].Value);
				
				for(int i=0; i<node.ChildNodes.Count; i++){
					
					XmlNode n = node.ChildNodes[i];
					if(n.Name.CompareTo("type") == 0){
						info.myType = int.Parse(n.InnerText);
					}else if(n.Name.CompareTo("teir") == 0){
						info.myTeir = int.Parse(n.InnerText);
					}else if(n.Name.CompareTo("name") == 0){
						
						
						foreach( XmlNode nn in n.ChildNodes){					
							if(nn.Name.CompareTo("en") == 0){
								info.myName = nn.InnerText;
							}
						}
					}else if(n.Name.CompareTo("isactive") == 0){
						
						if(n.InnerText.CompareTo("yes") == 0){
							info.mySkillIsActive = true;
						}else{
							info.mySkillIsActive = false;
						}
						
					}else if(n.Name.CompareTo("desc") == 0){
						foreach( XmlNode nn in n.ChildNodes){					
							if(nn.Name.CompareTo(lang) == 0){
								info.myDesc = nn.InnerText;
							}
						}
					}else if(n.Name.CompareTo("anim") == 0){
						
						info.myAnimateName = n.InnerText;
						
					}else if(n.Name.CompareTo("icon") == 0){
						
						info.myIconName = n.InnerText;
						
					}else if(n.Name.CompareTo("shortDesc") == 0){
						foreach( XmlNode nn in n.ChildNodes){					
							if(nn.Name.CompareTo(lang) == 0){
								info.myShortDesc = nn.InnerText;
							}
						}
					}else if(n.Name.CompareTo("cap") == 0){
						info.skillCap = int.Parse(n.InnerText);
					}else if(n.Name.CompareTo("ptREq") == 0){
						info.skillReq = int.Parse(n.InnerText);
					}else{

							
							// Elements no earlier branch matched are tested against level0 to
							// level5, and others are ignored. For example, level2 holding
							// "1.5,2,3" fills myLevelInfo[2,0] to [2,2] and leaves the later
							// columns 0. More than six values overflow the row and throw.
							for(int j=0; j<=numOfLevel; j++){
								if(n.Name.CompareTo("level"+j) == 0){
									string[] st = n.InnerText.Split(sep2);
									for(int k=0, l = st.Length; k<l; k++){
										info.myLevelInfo[j, k] = float.Parse(st[k], CultureInfo.InvariantCulture);
									}
								}
							}
						
						
						
					}
				}
				
				myskillInfoList.Add (info);
				
			}
		}
		
		return ret;
	}
	
	public Skill_INFO getSkillInfo(int id){
		
		// Looks up by list position, not myID, so ids line up only when the file lists skills in
		// id order from 0. Negative or past-end ids give null.
		if(id < 0 || id >= myskillInfoList.Count){
			return null;
		}
		
		return (Skill_INFO)myskillInfoList[id];
	}
	
	/// <summary>
	/// Returns the live list, so changes made by callers affect later lookups.
	/// </summary>
	public ArrayList getSkillinfoList(){
		return myskillInfoList;
	}
}
