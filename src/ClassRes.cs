/*
 * Loads per-class data from XML into ClassInfo records and serves them by ID through a singleton.
 * init picks the language (ja for Japanese systems, en otherwise), sets both paths and pathset,
 * then calls loadXML, which does nothing until pathset is true. A Class.xml file under the
 * persistent data folder takes precedence over the bundled Resources asset. Each class element
 * yields one record, and its title and desc text come from the child element named by the language
 * code.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.IO;

public class ClassRes {

	
	private static ClassRes _instance;


	public string xmlPath;
    public string otherXmlPath;
	public bool pathset;
	public int numClass = 0;
    private string myLanguage = string.Empty;
	
	private ArrayList myClassList = new	ArrayList();
	
	public class ClassInfo
    {
        public int myID;
        public string myClassName = "NULL";
        public string myDefaultName = "NULL";
        public string myClassDesc = "NULL";
        public int[] myDefAtt = new int[7];



    }


    public ClassRes()
    {
        _instance = this;
    }
	
	
	public static ClassRes getInstance(){
		return _instance;
	}

    public void init()
    {
        _instance = this;

        otherXmlPath = Application.persistentDataPath + "/xml/Class.xml";
        xmlPath = "xml/Class";

        pathset = true;

        myLanguage = Application.systemLanguage.ToString();
        // Any system language other than these two matches falls back to en, which becomes the
        // element name read under title and desc.
        if (myLanguage.CompareTo("jp") == 0 || myLanguage == SystemLanguage.Japanese.ToString()) {
            myLanguage = "ja";
        }
        else
            myLanguage = "en";
        _instance = this;
        loadXML(myLanguage);
    }

	public void loadXML(string lang){
		string s;
		char[] deviders = {','};
		if(pathset==false){Debug.Log("PATH NOT SETUP!!!! "); return;}
		XmlDocument xmlDoc = new XmlDocument();
        // A null resolver stops the parser from fetching external resources such as DTDs.
        xmlDoc.XmlResolver = null;
        if (File.Exists(otherXmlPath))
        {
            xmlDoc.Load(otherXmlPath);
        }
        else
        {
            TextAsset textRes = (TextAsset)Resources.Load(xmlPath);
            if (textRes) {
                xmlDoc.LoadXml(textRes.text);
            }
            else {
                Debug.Log("ClassRes: XML Path Error!!");
                return;
            }
        }
		foreach(XmlNode node in xmlDoc.DocumentElement.ChildNodes)
		{
			if (node.Name=="class"){
				// Loading again appends duplicates and keeps raising numClass; getClassInfoByID
				// then returns the first match.
				numClass++;
				ClassInfo	cInfo = new ClassInfo();
				cInfo.myID = int.Parse(node.Attributes["id"].Value);
				
				
				foreach(XmlNode cNode in node.ChildNodes)
				{
					if(cNode.Name.CompareTo("title")==0){
						foreach(XmlNode lNode in cNode.ChildNodes){
							if(lNode.Name.CompareTo(lang)==0){
								cInfo.myClassName = lNode.InnerText;
							}
						}
						
					}
					if(cNode.Name.CompareTo("dname")==0){
						cInfo.myDefaultName = cNode.InnerText;
					}
					
					if(cNode.Name.CompareTo("desc")==0){
						foreach(XmlNode lNode in cNode.ChildNodes){
							if(lNode.Name.CompareTo(lang)==0){
								cInfo.myClassDesc = lNode.InnerText;
							}
						}
					}
					
					if(cNode.Name.CompareTo("attribute")==0){						
						string[] result = cNode.InnerText.Split(deviders);
						
						// Exactly seven comma-separated integers are read: fewer throws
						// IndexOutOfRangeException, extras are ignored, and a non-number throws
						// FormatException.
						for(int jj = 0;jj<7;jj++){
							cInfo.myDefAtt[jj] = int.Parse(result[jj]);
						}	
					}
				}
				myClassList.Add(cInfo);
				}

		}
	}
	
	public ClassInfo getClassInfoByID(int id){
		foreach(ClassInfo cInfo in myClassList){
			if(cInfo.myID == id){
				return cInfo;
			}
		}
		// An unknown ID returns a fresh record with ID 0, "NULL" texts and seven zero attributes
		// rather than null.
		return new ClassInfo();
	}
}
