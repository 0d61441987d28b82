/*
 * Loads item definitions from four XML text assets into one list of raw records, and on request
 * turns those records into Weapon, Armor, Consumable or placeholder Item objects. loadXML must run
 * before any lookup. It picks "ja" or "en" from the system language, loads weapons, armor,
 * consumables and accessories in that order, and stores each file's count. Lookups take string ids
 * such as "a012": the first letter picks a block of the shared list and the number is a one-based
 * position inside that block. So the load order and the stored counts together define every index.
 * A single instance is published through a static field in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Globalization;

public class ItemRes : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so getInstance returns null until this component has awakened.
	/// </summary>
	public static ItemRes _instance;

	/// <summary>
	/// Number of records loaded from xml/weapon. Weapons occupy list indices 0 to weaponCount-1,
	/// and every other block's offset starts after them.
	/// </summary>
	public int weaponCount;
	/// <summary>
	/// Armor records follow the weapons, so armor indices run from weaponCount to
	/// weaponCount+ArmorCount-1.
	/// </summary>
	public int ArmorCount;
	/// <summary>
	/// Consumables follow the armor block; this count is added into the offset of the accessory
	/// block.
	/// </summary>
	public int consumableCount;
	/// <summary>
	/// Recorded, but never used in any offset, because accessories are the last block.
	/// </summary>
	public int accessoriesCount;
	public long myRegItemID;
	/// <summary>
	/// Default ids indexed by getDeflautItem: positions 0 to 3 serve slots 0 to 3 and position 5
	/// serves consumables. Position 4 is only checked by isDefaultItem.
	/// </summary>
	string[] deafultID = new string[]{"w002","w007","a012","a001","g001","m009"};
		/// <summary>
		/// Flat record for one XML item. loadItemInfo fills whichever fields its child elements
		/// name, and getNewWeapon, getNewArmor and getNewConsumables each copy the fields their
		/// kind uses, so one layout serves every category.
		/// </summary>
		public class Item_INFO
		{
				public string myId;
				public string myName;
				
				public string modelName;
				
				public int myCategory;
				public int myType;
				public int myLevel;
				
				public int myCost;
				
				/// <summary>
				/// Three colors read from color1 to color3 as 0-255 components and stored divided
				/// by 255.
				/// </summary>
				public Color[] color = new Color[3];
				public int myMainColor;
	
				public int myQuantity;
				
				//weapon///
				
				public float  BulletRange;
				public float  myMinRange;
				public float  myMaxRange;
				public float  mySpeed;
				public int  	myKBPwr;
				public int  	myMinDmg;
				public int 	myMaxDmg;
				/// <summary>
				/// Up to six requirement values from the comma list in the req element; slots not
				/// given stay 0.
				/// </summary>
				public int[]  	myReq = new int[6];
				public int myWeaponTeir;
				public string myIconName;
				
				///weapon;///
				//armor///
				public float[] myResist = new float[2];
				public bool isShowHair = false;
				///armor;///
				
				//gun//
				public float myGunEnCon = 0;
				/// <summary>
				/// Two values from ENreg, later copied to the weapon's MyENreg.
				/// </summary>
				public float[] myGunEN = new float[2];
				public string myBulletName;
				//gun;//
			
				public string myMatName;
				public int myForm;
				
				public int myModelID;
				
				
				
				public string myDesc;
				//consumable//
				public int myEffID;
				public float myCoolDown;
				//consumable;//
				///growth///
				public float []  myPGrowth = new float[2];
				public float []  myMGrowth= new float[2];
				/// growth;///	

				public Item_INFO(string id)
				{
					myId = id;
					myCategory = 0;
					myType = 0;
					myLevel =0;
					
					modelName = myName = string.Empty;
					
					myCost =0;
					color[0] = new Color (0,0,0);
					color[1] = new Color (0,0,0);
					color[2] = new Color (0,0,0);
				    myMainColor = 0;
					myQuantity =1;
					BulletRange =0;
					myMinRange =0;
					myMaxRange =0;
					mySpeed =0;
					myKBPwr =0;
					myMinDmg =myMaxDmg =0;
					for(int i=0;i<6;i++)
					{	
						myReq[i] =0;
					}
					
					for(int i=0;i< 2;i++)
					{
						myResist[i] =0;
						myGunEN[i] =0;
					}
					myGunEnCon = 0;
					myBulletName = string.Empty;

					myForm =0;
					
					myMatName =null;
					myModelID =0;
					
					myDesc = "NO DESC!!!";
					
					myEffID =0;
					myCoolDown =0;
				}
			}
		public static string NO_DEFAULT = "NO_DEFAULT";
		/// <summary>
		/// Category codes as read from the category element. getDeflautItem compares slots against
		/// some of these minus one, and CatID2UIID maps them to inventory slots.
		/// </summary>
		public static int ITEM_CREDIT = 0;
		public static int ITEM_MELEE = 1;
		public static int ITEM_RANGE = 2;
		public static int ITEM_HELM = 3;
		public static int ITEM_ARMOR = 4;
		public static int ITEM_ACESSORIES = 5;
		public static int ITEM_CONSUMABLE = 6;
		public static int ITEM_INGREDIENTS = 7;
		public static int ITEM_QUEST = 8;
		public static int ITEM_SHOPITEM = 9;
		
		/// <summary>
		/// Type codes for melee weapons.
		/// </summary>
		public static int MELEE_BLADE = 2;
		public static int MELEE_DAGGER = 1;
		public static int MELEE_HAMMER = 3;
		
		/// <summary>
		/// Form numbers 0 to 4, the same range MeleeWeapon.playEffect dispatches on.
		/// </summary>
		public static int MELEE_FORM0 = 0;
		public static int MELEE_FORM1 = 1;
		public static int MELEE_FORM2 = 2;
		public static int MELEE_FORM3 = 3;
		public static int MELEE_FORM4 = 4;
		
		public static int RAGNE_RIFLE = 1;
		public static int RANGE_SHOT =2;
		public static int RANGE_GL = 3;
		public static int RANGE_LASER = 4;
		public static int RANGE_ARC02 = 5;
		public static int RANGE_SCATTER = 6;
		public static int RANGE_STICKY_BOMB = 7;
		public static int RANGE_BULLET03 = 8;
		public static int RANGE_ARC01 = 9;
		public static int RANGE_LASER_10 = 10;
		public static int RANGE_CANNON = 11;
		public static int RANGE_ROCKETGUN = 12;
		public static int RANGE_BOMB = 13;
		
		public static int RANGE_RUNSHOOT = 1;
	
		
		public static int ARMOR_HELM = 1;
		public static int ARMOR_CLOTH = 2;
		/// <summary>
		/// Rarity levels; they index RARE_NAME and RARE_NAME_JP and are the cases getConditionBouns
		/// handles.
		/// </summary>
		public static int RARE_NORMAL = 0;
		public static int RARE_FINE = 1;
		public static int RARE_MASTER = 2;
		public static int RARE_ARTISTIC = 3;
		public static int RARE_PERFECT = 4;
		public static string[] RARE_NAME = new string[]{"Normally Craft","Finely Crafted Craft","Masterfully Craft","Artistically Craft","Perfectly Craft"};
		
		public static string[] RARE_NAME_JP = new string[]{"普通のクラフト","高度に製造されたクラフト","マスタークラフト","芸術的なクラフト","完璧なクラフト"};
		/// <summary>
		/// Five, taken from the English array, so both name arrays must keep the same length.
		/// </summary>
		public static int NUM_RARE = RARE_NAME.Length;
		
		
		/// <summary>
		/// All loaded records in load order; the index arithmetic in convertItemID depends on this
		/// order.
		/// </summary>
		ArrayList itemList = new ArrayList();
		/// <summary>
		/// Either "ja" or "en" once loadXML has run; it selects which child of name and desc is
		/// read.
		/// </summary>
		string myLanguage = string.Empty;
		void Awake()
		{
			_instance = this;
		
		}
		public static ItemRes getInstance()
		{
			return _instance;
		}
		/// <summary>
		/// Takes a zero-based equipment slot and builds a fresh item through getItemById each call,
		/// so loadXML must already have run. Slot 0 gives w002 with unique id 1 and slot 1 gives
		/// w007 with id 2. Slot 2 (ITEM_HELM-1) gives a012 with id 4 and slot 3 (ITEM_ARMOR-1)
		/// gives a001 with id 3. Value 6, compared to ITEM_CONSUMABLE without subtracting one,
		/// gives m009 with id 5. Any other value, such as 4 or 5, returns a placeholder named "No
		/// Itm" with id g001 and unique id 6.
		/// </summary>
		public Item getDeflautItem(int targetCategory)
		{
			if(targetCategory == ITEM_MELEE-1)
			{
					Weapon tmpMelee = (Weapon)getItemById(deafultID[targetCategory]);
					tmpMelee.myUniqueID = 1;
					return tmpMelee;
		
			}
			else if(targetCategory == ITEM_RANGE-1)
			{
								
					Weapon tmpMelee = (Weapon)getItemById(deafultID[targetCategory]);
					tmpMelee.myUniqueID = 2;
					return tmpMelee;

			}
			else if(targetCategory == ITEM_ARMOR-1)
			{
				
					Armor tmpMelee = (Armor)getItemById(deafultID[targetCategory]);
					tmpMelee.myUniqueID = 3;
					return tmpMelee;


			}
			else if(targetCategory == ITEM_HELM-1)
			{
									
					Armor tmpMelee = (Armor)getItemById(deafultID[targetCategory]);
					tmpMelee.myUniqueID = 4;
					return tmpMelee;

			}
			else if(targetCategory == ITEM_CONSUMABLE)
			{
									
					
					Consumable tmpMelee = getItemById(deafultID[5]) as Consumable;
					tmpMelee.myUniqueID = 5;
					return tmpMelee;
			}
			return new Item(){myName="No Itm",itemID="g001",myCategory=ITEM_ACESSORIES,myUniqueID=6};
			
		}
		/// <summary>
		/// Compares the item id with each of the six default ids. Since g001 is one of them, every
		/// placeholder accessory counts as a default item.
		/// </summary>
		public bool isDefaultItem(Item item)
		{
			for(int i=0;i<deafultID.Length;i++)
			{
				if(item.itemID.CompareTo(deafultID[i])==0)
					return true;
			}
			return false;
		}
				
		/// <summary>
		/// Any language other than Japanese falls back to "en". The four files must load in this
		/// order because each count becomes part of the next block's offset. A missing asset adds
		/// no records and a count of 0. Calling this again appends a second copy of every record,
		/// while the counts still describe one copy.
		/// </summary>
		public void loadXML()
		{
			myLanguage = Application.systemLanguage.ToString();
			
			// SystemLanguage.ToString gives the enum name, so Japanese systems match through the
			// second test.
			if(myLanguage.CompareTo("jp") ==0 || myLanguage == SystemLanguage.Japanese.ToString())
			{
				myLanguage = "ja";	
				
			}
			else
			{
				myLanguage = "en";	
			}
			
			TextAsset itemXML = (TextAsset)Resources.Load("xml/weapon");
			weaponCount=loadOneXML(itemXML,"xml/weapon",myLanguage);

			itemXML = (TextAsset)Resources.Load("xml/armor");
			ArmorCount=loadOneXML(itemXML,"xml/armor",myLanguage);

			itemXML = (TextAsset)Resources.Load("xml/consumable");
			consumableCount=loadOneXML(itemXML,"xml/consumable",myLanguage);
			
				
			itemXML = (TextAsset)Resources.Load("xml/Accessories");
			accessoriesCount = loadOneXML(itemXML,"xml/Accessories",myLanguage);	
		}
		
		
	
		/// <summary>
		/// Parses one asset and appends a record for each direct child of the root named item,
		/// skipping other children. Returns how many records it appended, or 0 when the asset is
		/// null. An item without an id attribute throws, as does malformed XML, and the exception
		/// ends loadXML before the later files load.
		/// </summary>
		int loadOneXML(TextAsset itemXML,string getXML,string language)
		{
			int count =0;
		
		  if(itemXML != null)
		  {
		  XmlDocument xmlDoc = new XmlDocument();
		
		   //Main Loop. Reads the entire file and makes the objects form start to finish.
		  xmlDoc.LoadXml(itemXML.text);
       XmlNodeList nodeList;
       XmlNode root = xmlDoc.DocumentElement;
		  nodeList = root.ChildNodes;
       foreach (XmlNode n0 in nodeList)
       {
				if(n0.Name=="item")
				{
					
					Item_INFO item ;
					item = new Item_INFO(n0.Attributes["id"].Value);
          		// This local list hides the field of the same name, which is why the record is
          		// added through this.itemList.
          		XmlNodeList itemList =n0.ChildNodes;
					
					for(int i=0 ; i < itemList.Count ; i++)
					{
						
								XmlNode tmpNode = itemList[i];
									
								// Children are applied in document order, so a repeated element
								// overwrites the earlier value.
								loadItemInfo(item,tmpNode,language);
							}
		
					
					this.itemList.Add(item);
					count ++;
				}
       		
       }
			
  		}
			return count;
		
		}
		/// <summary>
		/// Copies one child element of an &lt;item&gt; into the record; unknown element names are
		/// ignored. Decimal numbers are parsed with the invariant culture, whole numbers with the
		/// current culture, and malformed text throws.
		/// </summary>
		public void loadItemInfo(Item_INFO item,XmlNode tmpNode,string lang)
		{
			// Separator shared by every multi-value element.
			char[] charSplit = {','};
				if(tmpNode.Name.CompareTo("name") == 0)
         {
							// Keeps the text of the child named after the language. If none
							// matches, the name stays empty; if several match, the last one wins.
							foreach(XmlNode itemNodeName in tmpNode.ChildNodes)
							{		
								if(itemNodeName.Name.CompareTo(lang)==0)
									item.myName = itemNodeName.InnerText;
		
							}
							
				}
            else if(tmpNode.Name.CompareTo("minRange") == 0)
         {
							item.myMinRange = float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);
							
				}
            else if(tmpNode.Name.CompareTo("maxRange") == 0)
         {
							item.myMaxRange = float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);
							
				}
            else if(tmpNode.Name.CompareTo("speed") == 0)
         {
							item.mySpeed = float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);
							
				}
            else if(tmpNode.Name.CompareTo("KBPwr") == 0)
         {
							item.myKBPwr = int.Parse(tmpNode.InnerText);
							
				}
            else if(tmpNode.Name.CompareTo("dmg") == 0)
         {
							// Expects "min,max"; for example "12,18" gives 12 and 18. With fewer
							// than two parts both values stay unchanged, and parts after the
							// second are ignored.
							string[] tmpdmgStr = tmpNode.InnerText.Split(charSplit);
							
							if(tmpdmgStr.Length >= 2)
							{
								item.myMinDmg = int.Parse(tmpdmgStr[0]);
								item.myMaxDmg = int.Parse(tmpdmgStr[1]);
							}
							
				}
            else if(tmpNode.Name.CompareTo("category") == 0)
         {
							item.myCategory = int.Parse(tmpNode.InnerText);
							
				}
            else if(tmpNode.Name.CompareTo("type") == 0)
         {
							item.myType = int.Parse(tmpNode.InnerText);
							
				}
            else if(tmpNode.Name.CompareTo("level") == 0)
         {
							item.myLevel = int.Parse(tmpNode.InnerText);
							
				}
                  	 //myQuantity
            else if(tmpNode.Name.CompareTo("quantity") == 0)
         {
							item.myQuantity = int.Parse(tmpNode.InnerText);
							
					}
									
            else if(tmpNode.Name.CompareTo("teir") == 0)
         {
							item.myWeaponTeir = int.Parse(tmpNode.InnerText);
							
					}
									
            else if(tmpNode.Name.CompareTo("BulletRange") == 0)
         {
							item.BulletRange = float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);
							
					}
									
            else if(tmpNode.Name.CompareTo("Model") == 0)
         {
							item.modelName = tmpNode.InnerText;
							
					}
									
            else if(tmpNode.Name.CompareTo("cost") == 0)
         {
							item.myCost = int.Parse(tmpNode.InnerText);
							
					}
					else if(tmpNode.Name.CompareTo("color1") == 0)
         {
							
							// Expects four 0-255 components "r,g,b,a"; for example "255,128,0,255"
							// becomes about (1, 0.502, 0, 1). Fewer than four parts leave the
							// color at opaque black.
							string[] tmpStr = tmpNode.InnerText.Split(charSplit);
							
							if(tmpStr.Length >= 4)
							{
								// Array elements are written in place, so setting one component of
								// the struct updates the stored color.
								item.color[0].r = float.Parse(tmpStr[0], CultureInfo.InvariantCulture)/255;
								item.color[0].g = float.Parse(tmpStr[1], CultureInfo.InvariantCulture)/255;
								item.color[0].b = float.Parse(tmpStr[2], CultureInfo.InvariantCulture)/255;
								item.color[0].a = float.Parse(tmpStr[3], CultureInfo.InvariantCulture)/255;
							}
							
					}
            else if(tmpNode.Name.CompareTo("color2") == 0)
         {
							
							// Same layout as color1, stored in the second slot.
							string[] tmpStr = tmpNode.InnerText.Split(charSplit);
							
							if(tmpStr.Length >= 4)
							{
								item.color[1].r = float.Parse(tmpStr[0], CultureInfo.InvariantCulture)/255;
								item.color[1].g = float.Parse(tmpStr[1], CultureInfo.InvariantCulture)/255;
								item.color[1].b = float.Parse(tmpStr[2], CultureInfo.InvariantCulture)/255;
								item.color[1].a = float.Parse(tmpStr[3], CultureInfo.InvariantCulture)/255;
							}
							
					}
            else if(tmpNode.Name.CompareTo("color3") == 0)
         {
							// Same layout again, for the third slot.
							string[] tmpStr = tmpNode.InnerText.Split(charSplit);
							
							if(tmpStr.Length >= 4)
							{
								item.color[2].r = float.Parse(tmpStr[0], CultureInfo.InvariantCulture)/255;
								item.color[2].g = float.Parse(tmpStr[1], CultureInfo.InvariantCulture)/255;
								item.color[2].b = float.Parse(tmpStr[2], CultureInfo.InvariantCulture)/255;
								item.color[2].a = float.Parse(tmpStr[3], CultureInfo.InvariantCulture)/255;
							}
							
					}
            else if(tmpNode.Name.CompareTo("mainColor") == 0)
         {
							item.myMainColor = int.Parse(tmpNode.InnerText);

					}
            else if(tmpNode.Name.CompareTo("mat") == 0)
         {
							item.myMatName = tmpNode.InnerText;

					}
            else if(tmpNode.Name.CompareTo("amrPwr") == 0)
         {
							// Expects two values "a,b"; fewer than two leave both at 0.
							string[] tmpResistStr = tmpNode.InnerText.Split(charSplit);
							
							if(tmpResistStr.Length >= 2)
							{
								item.myResist[0] = float.Parse(tmpResistStr[0], CultureInfo.InvariantCulture);
								item.myResist[1] = float.Parse(tmpResistStr[1], CultureInfo.InvariantCulture);
							}

					}
            else if(tmpNode.Name.CompareTo("iconName") == 0)
         {
							item.myIconName = tmpNode.InnerText;

					}
            else if(tmpNode.Name.CompareTo("showHair") == 0)
         {
							// True only for the exact text "yes"; any other text, including "Yes",
							// gives false.
							item.isShowHair = (tmpNode.InnerText.CompareTo("yes") ==0);

					}
					else if(tmpNode.Name.CompareTo("ENcon") == 0)
         {
							item.myGunEnCon =   float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);
					}
            else if(tmpNode.Name.CompareTo("bullet") == 0)
         {
							item.myBulletName = tmpNode.InnerText;

					}
            else if(tmpNode.Name.CompareTo("form") == 0)
         {
							item.myForm = int.Parse(tmpNode.InnerText);

					}
				  else if(tmpNode.Name.CompareTo("modelID") == 0)
         {
							item.myModelID = int.Parse(tmpNode.InnerText);

					}
					else if(tmpNode.Name.CompareTo("desc") == 0)
         {
							
							 // Same language pick as for the name; without a match the description
							 // stays "NO DESC!!!".
							 foreach(XmlNode nodeDesc in tmpNode.ChildNodes)
							{	
								if(nodeDesc.Name.CompareTo(lang)==0)	
								{
									item.myDesc = nodeDesc.InnerText;	
								}
							}
					}
					else if(tmpNode.Name.CompareTo("req") == 0)
         {
							// Fills myReq from slot 0 in list order. Slots past the list stay 0,
							// and the array has room for six values.
							string[] tmpReq = tmpNode.InnerText.Split(charSplit);
							for(int i=0 ; i < tmpReq.Length ; i++)
							{
								item.myReq[i]= int.Parse(tmpReq[i]);
							}
					}
            
					else if(tmpNode.Name.CompareTo("eff") == 0)
         {
							item.myEffID = int.Parse(tmpNode.InnerText);

					}
					else if(tmpNode.Name.CompareTo("cd") == 0)
         {
							item.myCoolDown = float.Parse(tmpNode.InnerText, CultureInfo.InvariantCulture);

					}
					else if(tmpNode.Name.CompareTo("ENreg") == 0)
				 {
							// Two values; fewer than two leave both at 0.
							string[] tmpENreg = tmpNode.InnerText.Split(charSplit);
							
							if(tmpENreg.Length >= 2)
							{
								item.myGunEN[0] = float.Parse(tmpENreg[0], CultureInfo.InvariantCulture);
								item.myGunEN[1] = float.Parse(tmpENreg[1], CultureInfo.InvariantCulture);
							}
				 }
		else if(tmpNode.Name.CompareTo("Pgrowth") == 0)
				 {
							// Growth pairs follow the same rule: both values or neither.
							string[] tmpPgrowth = tmpNode.InnerText.Split(charSplit);
							
							if(tmpPgrowth.Length >= 2)
							{
								item.myPGrowth[0] = float.Parse(tmpPgrowth[0], CultureInfo.InvariantCulture);
								item.myPGrowth[1] = float.Parse(tmpPgrowth[1], CultureInfo.InvariantCulture);
							}
				 }
		else if(tmpNode.Name.CompareTo("Mgrowth") == 0)
				 {
							string[] tmpMgrowth = tmpNode.InnerText.Split(charSplit);
							
							if(tmpMgrowth.Length >= 2)
							{
								item.myMGrowth[0] = float.Parse(tmpMgrowth[0], CultureInfo.InvariantCulture);
								item.myMGrowth[1] = float.Parse(tmpMgrowth[1], CultureInfo.InvariantCulture);
							}
				 }
				
		}
		/// <summary>
		/// Takes a list index, not an id string. Any index at or past weaponCount logs a message
		/// and returns null. Builds a new Weapon on every call.
		/// </summary>
		public Weapon getNewWeapon(int id)
		{
			
				if(id >= weaponCount)
				{
					
					Debug.Log("Weapon Id Input Error NULL weapon return");
					
					return null;
				}
				
				Item_INFO item = (Item_INFO)itemList[id]; 
				
				Weapon weapon = new Weapon(item.myId,item.myCategory,item.myType,item.modelName,item.myWeaponTeir);


				
				weapon.myName = item.myName;
				
					weapon.BulletRange = item.BulletRange;
					weapon.myMinRange = item.myMinRange;
					weapon.myMaxRange = item.myMaxRange;
					weapon.mySpeed = item.mySpeed;
					weapon.myKBPwr = item.myKBPwr;
				    // myBMinDmg and myMinDmg both start at the XML value, and likewise for the
				    // maximum.
				    weapon.myBMinDmg =weapon.myMinDmg = item.myMinDmg;
					weapon.myBMaxDmg =weapon.myMaxDmg = item.myMaxDmg;
					
				    // The XML level element becomes the weapon's maximum level.
				    weapon.myMaxLevel = item.myLevel; 
				    weapon.myCost = item.myCost; 
				    for(int i=0;i<3;i++)
					    weapon.color[i] = new Color(item.color[i].r,item.color[i].g,item.color[i].b,item.color[i].a); 
				    weapon.myIconName = item.myIconName;
					weapon.myENCon = item.myGunEnCon;
					weapon.myBulletName = item.myBulletName;
					weapon.myForm = item.myForm;
				
					weapon.materialName = item.myMatName;
					weapon.myModelID= item.myModelID;
          			weapon.myDesc = item.myDesc;
					
					for(int i = 0;i<2;i++)
						weapon.MyENreg[i] = item.myGunEN[i];
					
					for(int i =0;i <6;i++)
					{
						// Requirements go to both myBasicReq and myReq, which start equal.
						weapon.myBasicReq[i] = weapon.myReq[i] = item.myReq[i];
					}
					
					
					return weapon;
					
				
		}
		
		
		/// <summary>
		/// Accepts only indices inside the armor block. With 10 weapons and 20 armors, indices 10
		/// to 29 pass and 30 logs a message and returns null.
		/// </summary>
		public Armor getNewArmor(int id)
		{
				
				
			
				if(id < weaponCount || id >= weaponCount+ArmorCount)
				{
					
					Debug.Log("Armor Id Input Error!! NULL armor return");
					
					return null;
				}
				Item_INFO item = (Item_INFO)itemList[id]; 
				
				Armor armor = new Armor(item.myId,item.myCategory,item.myType,item.modelName);
				
				armor.myName = item.myName;
				
				for(int i=0;i<2;i++)
					armor.myBasicResist[i] = armor.myResist[i] = item.myResist[i]; 
				
				armor.myMaxLevel = item.myLevel; 
				armor.myCost = item.myCost; 
				for(int i=0;i<3;i++)
					armor.color[i] = new Color(item.color[i].r,item.color[i].g,item.color[i].b,item.color[i].a); 
				armor.myIconName = item.myIconName;
				armor.materialName = item.myMatName;
				armor.myModelID = item.myModelID;
				armor.myDesc = item.myDesc;
				
				// Armor always gets form 0, whatever the record holds.
				armor.myForm = 0;
        
				for(int i = 0;i<2 ;i++)
				{
					armor.myPGrowth[i] = item.myPGrowth[i];
					armor.myMGrowth[i] = item.myMGrowth[i];
				}
				// Runs only after both growth pairs have been copied onto the armor.
				armor.setGrwothValue();
				// Only helm records pass their showHair flag on; other armor keeps the Armor
				// default.
				if(item.myCategory == ITEM_HELM)
				{
					armor.isShowHair = item.isShowHair;
				}
				for(int i =0;i <6;i++)
				{
					armor.myBasicReq[i] = armor.myReq[i] = item.myReq[i];
				}
				
				return armor;
				
		}
	/// <summary>
	/// Has no range check. An index outside the list throws from the ArrayList, and an index inside
	/// another block builds a Consumable from that record.
	/// </summary>
	public Item getNewConsumables(int id)
	{
		Item_INFO item = (Item_INFO)itemList[id]; 
				
		Consumable consum = new Consumable(item.myId,item.myCoolDown,item.myEffID);
		consum.myCategory = item.myCategory;
		// The maximum quantity comes from the quantity element (1 when absent) and is set before
		// init runs.
		consum.myMaxQuantity = item.myQuantity;
		consum.init();
		
		consum.myName = item.myName;
		
				consum.myCost = item.myCost;
				consum.myDesc = item.myDesc;
				consum.myIconName = item.myIconName;
				
				
		return consum;
		
	}
	/// <summary>
	/// The first letter picks the builder: w for weapons, a for armor, m for consumables. g gives a
	/// fresh placeholder accessory with id g001, whatever the number. Any other letter returns
	/// null, and an empty string throws. For example, with 10 weapons, "a012" maps to index 21 and
	/// "w007" to index 6.
	/// </summary>
	public Item getItemById(string id)
	{
			char itemindicator = id[0];
			int itemNo = convertItemID(id);
			Item weapon = null;
			if(itemindicator == 'w')
			{	
			
				
				weapon = getNewWeapon(itemNo);
				
			  
				
			}else if(itemindicator == 'a')
			{
		
				
				weapon = getNewArmor(itemNo);
			}else if(itemindicator == 'm')
			{
				
					
				weapon = getNewConsumables(itemNo);
				
			}else if(itemindicator == 'g')
			{
				weapon = new Item();
				weapon.itemID="g001";
				weapon.myCategory = ITEM_ACESSORIES;
			}
			return weapon;
	}
	/// <summary>
	/// Maps a category code to an inventory slot. Every accessory goes to the first accessory slot,
	/// and codes with no slot, such as credit, ingredient, quest or shop items, give -1.
	/// </summary>
	public int CatID2UIID(int catergoryID)
	{
			if(catergoryID == ITEM_MELEE)
			 		return UIInventory.UI_MELEE;
			if(catergoryID == ITEM_RANGE)
			 		return UIInventory.UI_RANGE;
			if(catergoryID == ITEM_HELM)
			 		return UIInventory.UI_HELM;
			if(catergoryID == ITEM_ARMOR)
			 		return UIInventory.UI_ARMOR;
			if(catergoryID == ITEM_ACESSORIES)
			 		return UIInventory.UI_ACC_1;
			if(catergoryID == ITEM_CONSUMABLE)
			 		return UIInventory.UI_CONSUM;
			
			return -1;
	}
	
		/// <summary>
		/// Adds a block offset for the prefix letter to the one-based number after it. w and
		/// unknown letters add 0, a adds weaponCount, m adds weaponCount+ArmorCount, and g adds
		/// those plus consumableCount. With 10 weapons and 20 armors, "m009" gives 9-1+30 = 38. A
		/// number that fails to parse counts as 0, so "w" alone gives -1.
		/// </summary>
		int convertItemID(string id)
		{
		
				char itemindicator = id[0];
				string tempString = id.Substring(1);
				int itemNo = 0;
				int temp =0;
				int searchNo=0;
				
				if(itemindicator == 'a')
				{
					temp = weaponCount;	
					
				}else if(itemindicator == 'm')
				{
					temp = weaponCount+ArmorCount;
					
				}else if(itemindicator == 'g')
				{
					temp = weaponCount+ArmorCount+consumableCount;
				}
				int.TryParse(tempString,out itemNo);
				searchNo = itemNo-1 + temp;
				
				return searchNo;
		
		}
		
		/// <summary>
		/// Returns the raw record without the range checks the builders apply; an index outside the
		/// list throws.
		/// </summary>
		public Item_INFO getItemInfo(string id)
		{
			int searchNo = convertItemID(id);
			
			return (Item_INFO)itemList[searchNo]; 
		}
		
	/// <summary>
	/// Turns a rarity level into a fraction. Level 0 gives 0. Levels 1 to 4 draw a whole percentage
	/// from GlobalRes.m_rand.Next with bounds 5-10, 15-20, 25-30 and 35-40, so a draw of 17 at
	/// master level gives 0.17. Any other level falls out of the switch and gives 0.
	/// </summary>
	public float getConditionBouns(int rareLevel)
	{
		
	
		int rarePer =0;
		switch(rareLevel)
		{
			case 0://nomarl
				return rarePer;
			case 1://fine
				rarePer = GlobalRes.m_rand.Next(5,10);
				break;
			case 2://master
				rarePer = GlobalRes.m_rand.Next(15,20);
				break;	
			case 3://Artistic
				rarePer = GlobalRes.m_rand.Next(25,30);
				break;
			case 4://PER
				rarePer = GlobalRes.m_rand.Next(35,40);
				break;
		}	
		// Dividing by 100f keeps the fraction; integer division would give 0.
		return rarePer/100f;
		
	
	}
	
			
			
	}
