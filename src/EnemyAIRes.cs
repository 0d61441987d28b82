/*
 * Loads enemy AI weight tables from the bundled EnemyAI XML resource into AIInfo records and
 * serves them by ID through a singleton. init sets the path and pathset before calling loadXML,
 * which logs and returns if pathset is false or the resource is missing. Each ai element becomes a
 * 4 by 4 chance grid whose rows come from the short, mid, long and other children, in that order,
 * and whose columns come from each child's comma-separated values.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.IO;


public class EnemyAIRes {

	
	private static EnemyAIRes _instance;


	public string xmlPath;
    public string otherXmlPath;
	public bool pathset;

	public static int ACT_MELEE = 0;
    public static int ACT_RANGE = 1;
    public static int ACT_SPATT = 2;
    public static int ACT_IDLE = 3;
	
	private ArrayList myAIList = new	ArrayList();
	
	public class AIInfo
    {
        public int myID;
        public int[,] chance = new int[4,4];



    }

	
	
	public EnemyAIRes()
    {
        _instance = this;
    }
	
	
	public static EnemyAIRes getInstance(){
		return _instance;
	}

    public void init()
    {
        _instance = this;

        otherXmlPath = Application.persistentDataPath + "/xml/EnemyAI.xml";
        xmlPath = "xml/EnemyAI";

        pathset = true;

        loadXML();
    }

	public void loadXML(){
		string s;
		char[] deviders = {','};
		if(pathset==false){Debug.Log("PATH NOT SETUP!!!! "); return;}
		XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
            TextAsset textRes = (TextAsset)Resources.Load(xmlPath);
            if (textRes)
                xmlDoc.LoadXml(textRes.text);
            else
            {
                Debug.Log("AIRes: XML Path Error!!");
                return;
            }
		foreach(XmlNode node in xmlDoc.DocumentElement.ChildNodes)
		{
			if (node.Name=="ai"){
				AIInfo	cInfo = new AIInfo();
				// A missing id attribute gives a null node and throws NullReferenceException; a
				// non-numeric id throws FormatException.
				cInfo.myID = int.Parse(node.Attributes["id"].Value);
				
				
				foreach(XmlNode aiNode in node.ChildNodes)
				{
                    if (aiNode.Name.CompareTo("short") == 0)
                    {
                        string[] result = aiNode.InnerText.Split(deviders);

                        // The loop runs over as many values as are present, so more than four
                        // throws IndexOutOfRangeException and fewer leave the remaining cells 0;
                        // for example "10,20" sets chance[0,0]=10 and chance[0,1]=20.
                        for (int jj = 0; jj < result.Length; jj++)
                        {
                            cInfo.chance[0,jj] = int.Parse(result[jj]);
                        }
                    } 
                    else if (aiNode.Name.CompareTo("mid") == 0)
					{						
						string[] result = aiNode.InnerText.Split(deviders);
						
						for(int jj = 0;jj < result.Length;jj++){
							cInfo.chance[1,jj] = int.Parse(result[jj]);
						}	
					}
                    else if (aiNode.Name.CompareTo("long") == 0)
                    {
                        string[] result = aiNode.InnerText.Split(deviders);

                        for (int jj = 0; jj < result.Length; jj++)
                        {
                            cInfo.chance[2, jj] = int.Parse(result[jj]);
                        }
                    }
                    else if (aiNode.Name.CompareTo("other") == 0)
                    {
                        string[] result = aiNode.InnerText.Split(deviders);

                        for (int jj = 0; jj < result.Length; jj++)
                        {
                            cInfo.chance[3, jj] = int.Parse(result[jj]);
                        }
                    }
				}
				myAIList.Add(cInfo);
				}

		}
	}
	
	public AIInfo getAIInfoByID(int id){
		foreach(AIInfo cInfo in myAIList){
			if(cInfo.myID == id){
				return cInfo;
			}
		}
		// An unknown ID yields a new AIInfo with ID 0 and an all-zero grid rather than null.
		return new AIInfo();
	}
}
