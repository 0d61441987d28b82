/*
 * Loads status effect definitions from the bundled xml/StatusAttack file into a list and defines
 * the numeric codes used with them. The STATUS_ ids name rows by position, and getStatusInfoByID
 * maps id n to the nth loaded row. The STATUS_TYPE_ constants name type values. init must run
 * before loadXML so names resolve in Japanese or English. Without it no name child matches and
 * names stay null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.Globalization;

public class StatusRes {
	
	public class Status_Info{
		public int myID;
		public string myName;
		public int myType;
		public float myDuration;
		public float myValue;
		public int myLevel;
		public Texture2D myTex_Icon;
		public bool isBuff;
	}
	
	public static StatusRes _instance;
	
	/// <summary>
	/// Ids 1 to 51 follow the row order of the file, so STATUS_STUN (5) reads the fifth status
	/// parsed.
	/// </summary>
	public static int STATUS_SLOW1 = 1;
	public static int STATUS_SLOW2 = 2;
	public static int STATUS_SLOW3 = 3;
	public static int STATUS_DAZED = 4;
	public static int STATUS_STUN = 5;
	public static int STATUS_POIS1 = 6;
	public static int STATUS_POIS2 = 7;
	public static int STATUS_POIS3 = 8;
	public static int STATUS_BURN1 = 9;
	public static int STATUS_BURN2 = 10;
	public static int STATUS_BURN3 = 11;
	public static int STATUS_HAST1 = 12;
	public static int STATUS_HAST2 = 13;
	public static int STATUS_HAST3 = 14;
	public static int STATUS_ENRA1 = 15;
	public static int STATUS_ENRA2 = 16;
	public static int STATUS_ENRA3 = 17;
	public static int STATUS_SCHA1 = 18;
	public static int STATUS_SCHA2 = 19;
	public static int STATUS_SCHA3 = 20;
	public static int STATUS_HULK1 = 21;
	public static int STATUS_HULK2 = 22;
	public static int STATUS_HULK3 = 23;
	public static int STATUS_INVU1 = 24;
	public static int STATUS_INVU2 = 25;
	public static int STATUS_INVU3 = 26;
	public static int STATUS_REGE1 = 27;
	public static int STATUS_REGE2 = 28;
	public static int STATUS_REGE3 = 29;
	
	public static int STATUS_NEUTR = 30;
	
	public static int STATUS_PHEA1 = 31;
	public static int STATUS_PHEA2 = 32;
	public static int STATUS_PHEA3 = 33;
	public static int STATUS_PHEA4 = 34;
	public static int STATUS_PREG1 = 35;
	public static int STATUS_PREG2 = 36;
	public static int STATUS_PREG3 = 37;
	public static int STATUS_PREG4 = 38;
	public static int STATUS_PEQUI = 39;
	public static int STATUS_SSTUN = 40;
	public static int STATUS_SFAS1 = 41;
	public static int STATUS_SFAS2 = 42;
	public static int STATUS_SFAS3 = 43;
	public static int STATUS_SFAS4 = 44;
	public static int STATUS_SFAS5 = 45;
	public static int STATUS_SADST = 46;
	public static int STATUS_SOPC1 = 47;
	public static int STATUS_SOPC2 = 48;
	public static int STATUS_SOPC3 = 49;
	public static int STATUS_SOPC4 = 50;
	public static int STATUS_SOPC5 = 51;
	
	/// <summary>
	/// Status types: the type of a StatusAttack row, the index that StatusManager.isStatusActivate
	/// and getValuebyType take, so the same numbers as GlobalRes.STAT_*. REG_HP, REG_PP and
	/// CLEAR_BAD act at once and never become active.
	/// </summary>
	public enum STATUS_TYPE { STATUS_TYPE_HIDING = GlobalRes.STAT_OPTICCAMO }
	/// <summary>
	/// These are const fields, so every GlobalRes value they use must itself be a compile-time
	/// constant.
	/// </summary>
	public const int STATUS_TYPE_SLOW = GlobalRes.STAT_SLOW;
	public const int STATUS_TYPE_BLIND = GlobalRes.STAT_DAZE;
	public const int STATUS_TYPE_POISON = GlobalRes.STAT_POIS;
	public const int STATUS_TYPE_BURN = GlobalRes.STAT_BURN;
	public const int STATUS_TYPE_SPEED_BONUS = GlobalRes.STAT_HAST;
	public const int STATUS_TYPE_CALM_DOWN = GlobalRes.STAT_ENRA;
	/// <summary>
	/// MISS and INVISIBLE share one value, so code comparing by number cannot tell them apart.
	/// </summary>
	public const int STATUS_TYPE_MISS = GlobalRes.STAT_SCHA;
	public const int STATUS_TYPE_INVISIBLE = GlobalRes.STAT_SCHA;
	public const int STATUS_TYPE_ENHANCED_METABOLISM = GlobalRes.STAT_HULK;
	public const int STATUS_TYPE_INVINCIBLE = GlobalRes.STAT_INUV;
	public const int STATUS_TYPE_ENHANCED_METABOLISM_NEGATIVE = GlobalRes.STAT_REGE;
	/// <summary>
	/// REG_PP, CLEAR_BAD and ENHANCED_MENTAL_IMPLANT are plain numbers rather than GlobalRes names,
	/// so changing GlobalRes values does not move them.
	/// </summary>
	public const int STATUS_TYPE_REG_PP = 13;
	public const int STATUS_TYPE_REG_HP = GlobalRes.STAT_POIT;
	public const int STATUS_TYPE_CLEAR_BAD = 15;
	public const int STATUS_TYPE_ADRENALIN_SHOT = GlobalRes.STAT_ADSHOT;
	public const int STATUS_TYPE_ENHANCED_MENTAL_IMPLANT = 19;
	
	/// <summary>
	/// Second names for existing values: several repeat a STATUS_TYPE_ constant, HACKING equals
	/// ADRENALIN_SHOT, and PSIONIC_REGEN equals ENHANCED_MENTAL_IMPLANT.
	/// </summary>
	public const int STATUS_ANIMATION_ROOT = GlobalRes.STAT_STUN;
	public const int STATUS_CALM_DOWN = STATUS_TYPE_CALM_DOWN;
	public const int STATUS_INVISIBLE = STATUS_TYPE_INVISIBLE;
	public const int STATUS_ENHANCED_METABOLISM = STATUS_TYPE_ENHANCED_METABOLISM;
	public const int STATUS_INVINCIBLE = STATUS_TYPE_INVINCIBLE;
	public const int STATUS_ENHANCED_METABOLISM_NEGATIVE = STATUS_TYPE_ENHANCED_METABOLISM_NEGATIVE;
	public const int STATUS_ATTACK_SPEED = GlobalRes.STAT_FASTMOVER;
	public const int STATUS_ADRENALIN_SHOT = STATUS_TYPE_ADRENALIN_SHOT;
	public const int STATUS_HACKING = STATUS_TYPE_ADRENALIN_SHOT;
	/// <summary>
	/// The enum's only member supplies this value through a cast, since a const field here needs an
	/// int.
	/// </summary>
	public const int STATUS_OPTIC_CAMO = (int)STATUS_TYPE.STATUS_TYPE_HIDING;
	public const int STATUS_PSIONIC_REGEN = STATUS_TYPE_ENHANCED_MENTAL_IMPLANT;
	public const int STATUS_ENHANCED_MENTAL_IMPLANT = STATUS_TYPE_ENHANCED_MENTAL_IMPLANT;
	public const int STATUS_BACK_ATTACK = GlobalRes.STAT_OPTICCAMO_ADDSTATUS;
	public const int STATUS_BBGUN_EN_LOCKED = GlobalRes.STAT_ENOVERRIDE;
	
	private ArrayList myStatusInfoList = new ArrayList();
	
	private string lang = string.Empty;
	
	public StatusRes (){
		_instance = this;
	}
	
	public static StatusRes getInstance(){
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
	}
	/// <summary>
	/// Each call appends another copy of every row, doubling the count, while ids keep pointing at
	/// the first copy.
	/// </summary>
	public void loadXML(){
		
		TextAsset itemXML = (TextAsset)Resources.Load("xml/StatusAttack");
		loadOneXML(itemXML);
	}
	
	private int loadOneXML(TextAsset itemXML){
		int ret = 0;
		
		if(itemXML != null){
			char[] sep2 = {','};		
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(itemXML.text);
			
			foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
				// Only status elements count, and other children of the root are skipped, so they
				// do not shift positions.
				if(node.Name == "status")
				{
					Status_Info info = new Status_Info();
					
					// The id is stored, but lookups use position, so the file must list rows in id
					// order from 1.
					info.myID = int.Parse(node.Attributes["id"].Value);
					
					foreach (XmlNode n in node.ChildNodes) {
						
						if(n.Name.CompareTo("name") == 0){	
							foreach( XmlNode nn in n.ChildNodes){					
								if(nn.Name.CompareTo(lang) == 0){
									info.myName = nn.InnerText;
								}
							}								
						}
						if(n.Name.CompareTo("type") == 0){
							info.myType = int.Parse(n.InnerText);
						}
						if(n.Name.CompareTo("level") == 0){
							info.myLevel = int.Parse(n.InnerText);
						}
						if(n.Name.CompareTo("duration") == 0){
							info.myDuration = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
						}
						if(n.Name.CompareTo("value") == 0){
							info.myValue = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
						}
						if(n.Name.CompareTo("icon") == 0){
							// The icon texture is loaded during parsing from Texture/Status Attack
							// Icon, using the element text as its name. A missing texture leaves
							// the field null.
							info.myTex_Icon = (Texture2D)Resources.Load("Texture/Status Attack Icon/"+n.InnerText);
						}
						
						if(n.Name.CompareTo("buff") == 0){
							// Only the exact text yes marks a buff.
							info.isBuff = n.InnerText.CompareTo("yes")==0?true:false;
						}
					}
					myStatusInfoList.Add(info);
				}
			}
		}
		
		// Always returns 0, and loadXML ignores the result.
		return 0;
	}
	
	public Status_Info getStatusInfoByID(int id){
		
		// An id past the end logs the mismatch and returns null. Otherwise id n reads slot n-1, so
		// id 1 is the first row.
		if(id-1 >= myStatusInfoList.Count){
			Debug.Log("Error: " + id + " >= " + myStatusInfoList.Count);
			return null;
		}else{
			return (Status_Info)myStatusInfoList[id-1];
		}
		
	}
}
