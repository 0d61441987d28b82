/*
 * Reads enemy definitions from the xml/enemy text resource into a list of Enemy_INFO records and
 * serves them by id through a static instance. Awake stores the instance. loadXML must then be
 * called with a language tag before any lookup, and getEnemyInfo indexes the list by position.
 * Each enemy element becomes one record whose fields come from its child elements, and the name
 * comes from the child matching the language tag. Enemy_INFO also rolls a gold amount from its own
 * range.
 */
using System.Xml;
using System.Globalization;
using System.Collections;
using UnityEngine;

/// <summary>
/// 怪物XML Class
/// 負責解讀XML檔
/// </summary>
public class EnemyRes : MonoBehaviour
{
		// singleton
		static EnemyRes _instance;
		
		// val
		ArrayList myEnemyList = new ArrayList();

		// Use this for initialization
		void Awake ()
		{
				// The last EnemyRes to wake becomes the instance, and getInstance returns null
				// before any Awake has run.
				_instance = this;	
		}
		
		// singleton part
		public static EnemyRes getInstance ()
		{
				return _instance;
		}
		
		// parser
		public void loadXML (string lang)
		{
				// If the resource is missing this gives null, and loading then does nothing,
				// leaving the list as it was.
				TextAsset enemyXmlText = (TextAsset)Resources.Load ("xml/enemy");
			
				if (enemyXmlText != null) {
						XmlDocument xmlDoc = new XmlDocument ();
						xmlDoc.LoadXml (enemyXmlText.text);
						char[] dataSplit = new char[] {
								','
						};
						// Only direct children of the root named enemy are read, and unknown child
						// tags inside them are skipped.
						foreach (XmlNode xmlNode in xmlDoc.DocumentElement.ChildNodes) {
								if (xmlNode.Name == "enemy") {
										Enemy_INFO mEInfo = new Enemy_INFO ();
										// An enemy element without an id attribute throws here,
										// and non-numeric text throws from int.Parse, ending the
										// whole load.
										mEInfo.myID = int.Parse (xmlNode.Attributes ["id"].Value);
							
				
										for (int j = 0; j < xmlNode.ChildNodes.Count; j++) {
												XmlNode detailNode = xmlNode.ChildNodes [j];
												if (detailNode.Name.CompareTo ("hp") == 0) {
														mEInfo.myHP = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("level") == 0) {
														mEInfo.myLevel = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("exp") == 0) {
														mEInfo.myExp = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("name") == 0) {
														// When several children match lang the last one
														// wins, and with none myName stays null.
														foreach (XmlNode langNode in detailNode.ChildNodes) {
																if (langNode.Name.CompareTo (lang) == 0) {
																		mEInfo.myName = langNode.InnerText;
																}
														}
												} else if (detailNode.Name.CompareTo ("lootpackid") == 0) {
														mEInfo.myLootPackID = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("goldpackid") == 0) {
														mEInfo.myGoldPackID = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("goldpackchance") == 0) {
														mEInfo.myGoldPackChance = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("goldpackmin") == 0) {
														mEInfo.myGoldPackMin = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("goldpackmax") == 0) {
														mEInfo.myGoldPackMax = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("itemChance") == 0) {
														mEInfo.itemChance = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("type") == 0) {
														mEInfo.myType = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("offsetRange") == 0) {
														// offsetRange, detectRange and homeRange land in
														// float fields but go through int.Parse, so their
														// XML values have to be whole numbers.
														mEInfo.myOffsetRange = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("speed") == 0) {
														// The invariant culture reads the file's decimal
														// point the same in every culture.
														mEInfo.myRunSpeed = float.Parse (detailNode.InnerText, CultureInfo.InvariantCulture);
												} else if (detailNode.Name.CompareTo ("aggressive") == 0) {
														// Only the exact text yes sets true, and any other
														// text, including an empty element, gives false.
														if (detailNode.InnerText.CompareTo ("yes") == 0) {
																mEInfo.isAggressive = true;
														} else {
																mEInfo.isAggressive = false; 
														}
												} else if (detailNode.Name.CompareTo ("detectRange") == 0) {
														mEInfo.myDetectRange = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("homeRange") == 0) {
														mEInfo.myHomeRange = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("returnHome") == 0) {
														if (detailNode.InnerText.CompareTo ("yes") == 0) {
																mEInfo.isReturnHome = true;
														} else {
																mEInfo.isReturnHome = false;
														}
												} else if (detailNode.Name.CompareTo ("physicalDmg") == 0) 
												{
														// Only the first two comma-separated values are
														// stored, in slots 0 and 1: 12,20,30 gives [12,20].
														// With fewer than two values the array keeps its
														// zeros.
														string[] splitter = detailNode.InnerText.Split (dataSplit);
														if (splitter.Length >= 2) 
														{
																for (int loop = 0, upper = 2; loop < splitter.Length; loop++) 
																{
																		if (loop >= upper) 
																				break;
																		mEInfo.myPhysicalDmg[loop] = int.Parse(splitter[loop]);
																}
														}
												} else if (detailNode.Name.CompareTo ("mentalDmg") == 0) {
														// Same two-value rule as physicalDmg: a single value
														// such as 15 leaves myMentalDmg at [0,0].
														string[] splitter = detailNode.InnerText.Split (dataSplit);
														if (splitter.Length >= 2) {
																for (int loop = 0, upper = 2; loop < splitter.Length; loop++) {
																		if (loop >= upper) 
																				break;
																		mEInfo.myMentalDmg[loop] = int.Parse (splitter [loop]);
																}
														}
												} else if (detailNode.Name.CompareTo ("attFreq") == 0) {
														string[] splitter = detailNode.InnerText.Split (dataSplit);
														// Needs at least three values, read into myPAttFreq,
														// myMAttFreq and mySAttFreq in that order. Fewer
														// values leave all three unchanged, and extra values
														// are ignored.
														if (splitter.Length >= 3) {
																mEInfo.myPAttFreq = float.Parse (splitter [0], CultureInfo.InvariantCulture);
																mEInfo.myMAttFreq = float.Parse (splitter [1], CultureInfo.InvariantCulture);
																mEInfo.mySAttFreq = float.Parse (splitter [2], CultureInfo.InvariantCulture);
														}
														
												} else if (detailNode.Name.CompareTo ("resist") == 0) {
														string[] splitter = detailNode.InnerText.Split (dataSplit);
														// Two values fill myPResist and then myMResist, and
														// a single value leaves both unchanged.
														if (splitter.Length >= 2) {
																mEInfo.myPResist = float.Parse (splitter [0], CultureInfo.InvariantCulture);
																mEInfo.myMResist = float.Parse (splitter [1], CultureInfo.InvariantCulture);
														}
												} else if (detailNode.Name.CompareTo ("attRange") == 0) {
														string[] splitter = detailNode.InnerText.Split (dataSplit);
														// Three values fill myMRange, myRRange and mySRange
														// in order, parsed with the invariant culture like
														// the other decimals.
														if (splitter.Length >= 3) {
																mEInfo.myMRange = float.Parse (splitter [0], CultureInfo.InvariantCulture);
																mEInfo.myRRange = float.Parse (splitter [1], CultureInfo.InvariantCulture);
																mEInfo.mySRange = float.Parse (splitter [2], CultureInfo.InvariantCulture);
														}
												} else if (detailNode.Name.CompareTo ("modelName") == 0) {
														mEInfo.myModelName = detailNode.InnerText;
												} else if (detailNode.Name.CompareTo ("flee") == 0) {
														mEInfo.fleeHp = int.Parse (detailNode.InnerText);
												} else if (detailNode.Name.CompareTo ("weight") == 0){
													mEInfo.myWeight = int.Parse(detailNode.InnerText);
												} else if(detailNode.Name.CompareTo("numDrop")==0){
													mEInfo.myNumOfDrop = int.Parse (detailNode.InnerText);
												}
										}
										// Each call appends without clearing, so loading twice
										// puts a second full set after the first, and getEnemyInfo
										// keeps returning the first set.
										myEnemyList.Add (mEInfo);					
								}
						}
				}			
		}
		
		// funciton
		public Enemy_INFO getEnemyInfo (int id)
		{
				// The id is a 1-based position in file order and myID is never consulted. id 3
				// returns the third enemy element read, whatever its id attribute says, so the XML
				// needs ids 1, 2, 3 in order. Zero, negative or too-large ids return null.
				if (id <= 0 || id > myEnemyList.Count)
						return null;
				return (Enemy_INFO)myEnemyList [id - 1];
		}
		
		// data structure
		public class Enemy_INFO
		{
				public string myName;
				public int myID;
				public int myHP;
				public int myLevel;
				public int myExp;
				public int myType;
				public int myLootPackID;
				public int myGoldPackID;
				public int myGoldPackChance;
				public int myGoldPackMin;
				public int myGoldPackMax;
				public int myWeight;
				/// <summary>
				/// Fixed at two elements, and loadXML writes at most indexes 0 and 1.
				/// </summary>
				public int[] myPhysicalDmg = new int[2];
				public int[] myMentalDmg = new int[2];
				public int itemChance;
		
				public bool isAggressive;
				public bool isReturnHome;
				public float myDetectRange;
				public float myHomeRange;
				public float myOffsetRange;
				public float myPAttFreq;
				public float myMAttFreq;
				public float mySAttFreq;
				public float myPResist;
				public float myMResist;
				public float myMRange;
				public float myRRange;
				public float mySRange;
				public float myRunSpeed;
				public string myModelName;
				public int fleeHp;
				public int myNumOfDrop;

				public int randomizeGold ()
				{
						// A max that is not above min, including an unset or inverted range,
						// returns the minimum.
						if (myGoldPackMax <= myGoldPackMin)
								return myGoldPackMin;
						// The +1 makes max reachable: min 10 and max 15 give uRange 6, and a
						// Next() result of 14 yields 10 + 14 % 6 = 12.
						int uRange = myGoldPackMax - myGoldPackMin + 1;
						return myGoldPackMin + (GlobalRes.m_rand.Next () % uRange);
				}
		}
}
