using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

public class ApplicationLogin : MonoBehaviour
{
	public AdvertisementManager adsManager;
	public  bool connection;
	
	private string mySpalsUserID;
	
	private static bool inited = false;

	private static int MAXLINKS = 10;

	[DllImport ("__Internal")]
	public static extern int isApplicationInstalled_(string urlscheme);

	public void startLogin()
	{
		GameObject obj = GameObject.Find("GameObject/Code/AdvertisementManager");
		adsManager = (AdvertisementManager)obj.GetComponent("AdvertisementManager");
		connection = false;
		adsManager.defualtads();
		StartCoroutine(login());
	}
	
    private string findNodeValue(XmlElement root, string key)
    {
        if (root.GetElementsByTagName(key).ToString().Length > 0 && root.GetElementsByTagName(key).Count > 0)
        {
	        XmlElement element = (XmlElement)root.GetElementsByTagName(key).Item(0);
	        return element.FirstChild.Value;
        }
        return null;
	} 
	
	
	IEnumerator login()
	{
		WWWForm form = new WWWForm();
		Hashtable headers = form.headers;

		// spals account ID
		mySpalsUserID = PlayerPrefs.GetString("KEY_SPALS_ID");
		
		// basic authentication
		string auth = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("API_USER:API_PASSWORD"));
    
	    // form
		form.AddField("pn", "com.jalnotia.exsilium");
		form.AddField("pv", "1.0.2");
		form.AddField("ov", SystemInfo.operatingSystem);
		form.AddField("model", SystemInfo.deviceModel);
		string lang = Application.systemLanguage.ToString();
   		if(lang.CompareTo("jp")==0 || lang == SystemLanguage.Japanese.ToString())
   			lang = "ja";
   		else 
   			lang = "en";
		form.AddField("lang", lang);
		Debug.Log("Lang: "+lang);

    	if(mySpalsUserID!=string.Empty)
    	{
    		form.AddField("id", mySpalsUserID);
    	}
	    
		Debug.Log("UserID="+mySpalsUserID);

    	// setup header
   		headers.Add("Authorization", auth);
    
		WWW w = new WWW("http://www.normenix.example/spals/post/post_android.php", form.data, headers);
		yield return w;

		Debug.Log("Login success! getting data");
		
		while (true)
		{
			if (w.isDone == true)
			{
				Debug.Log("W.text: "+w.text);
			    string newW = w.text.Replace("&", "&amp;");
			    Debug.Log("W.text: " + newW);
				
				if(inited)
				break;

				connection = true;

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(new StringReader("<ROOT>"+newW+"</ROOT>"));
        
				XmlNodeList rootList = doc.ChildNodes ;
				XmlElement root = (XmlElement)rootList.Item(0);
        
				XmlNodeList userID = root.GetElementsByTagName("USERID");
				if(userID!=null && userID.Count >0 && userID.ToString().Length >0 )
				{
					XmlElement nod = (XmlElement) userID.Item(0);
					mySpalsUserID = nod.FirstChild.Value;
					PlayerPrefs.SetString("KEY_SPALS_ID", mySpalsUserID);
				}
				
				//HOUSE ADS
				/////////////////////////////////////////////////////////
				bool rc = false;
				XmlNodeList houseAds = root.GetElementsByTagName("HOUSEAD");
				rc = getHouseAds(houseAds);
				
				if(!rc)
				{
					houseAds = root.GetElementsByTagName("HOUSEAD2");
					rc = getHouseAds(houseAds);
				}
				if(!rc)
				{
					houseAds = root.GetElementsByTagName("HOUSEAD3");
					rc = getHouseAds(houseAds);
				}
			
				//ICON ADS
				/////////////////////////////////////////////////////////
				XmlNodeList iconAds = root.GetElementsByTagName("ICONAD");
				if(iconAds!=null)
				{
					XmlElement nod = (XmlElement) iconAds.Item(0);
					if(nod!=null)
					{
						int iconAdsCount = 0;
						for(int i = 0; i < MAXLINKS; i++)
						{
							string iconURL = findNodeValue(nod, "IMG"+(i+1)+"_URL");
							string linkURL = findNodeValue(nod, "LINK"+(i+1)+"_URL");
							string urlScheme = findNodeValue(nod, "URL_SCHEME"+(i+1));
							
							if(iconURL!=null && isApplicationInstalled(urlScheme)==0)
							{
								StartCoroutine(adsManager.setIconImage(iconURL, iconAdsCount));
								
								if(linkURL!=null)
								{
									adsManager.setIconLink(linkURL, iconAdsCount);
								}
				    			iconAdsCount++;
							}
						}
						adsManager.setTotalIcon(iconAdsCount);
					}
				}
		      	
		      	// DIALOG ADS
				/////////////////////////////////////////////////////////
				XmlNodeList dialogAds = root.GetElementsByTagName("DIALOGAD");
				rc = getDialogAds(dialogAds);
				
				if(!rc)
				{
					dialogAds = root.GetElementsByTagName("DIALOGAD2");
					rc = getDialogAds(dialogAds);
				}	      
				if(!rc)
				{
					dialogAds = root.GetElementsByTagName("DIALOGAD3");
					rc = getDialogAds(dialogAds);
				}
	      		
	      		inited = true;
	      		break;
			}
		}
	}
	
	public bool getHouseAds(XmlNodeList houseAds)
	{
		if(houseAds!=null)
		{
			XmlElement nod = (XmlElement) houseAds.Item(0);
			if(nod!=null)
			{
				string imgURL = findNodeValue(nod, "IMG_URL");
				string linkURL = findNodeValue(nod, "LINK_URL");
				string freq = findNodeValue(nod, "FREQUENCY");
				string urlScheme = findNodeValue(nod, "URL_SCHEME");

				if(urlScheme!=null && isApplicationInstalled(urlScheme)==1)
				{
					return false;
				}

				if(imgURL!=null)
				{
					StartCoroutine(adsManager.setHouseImage(imgURL));
					
					if(linkURL!=null)
					{
						adsManager.setHouseLink(linkURL);
					}
					
					if(freq!=null)
					{
						adsManager.setHouseFreq(int.Parse(freq));
					}
	      			return true;
				}
			}
		}
		
		return false;
	}
	
	public bool getDialogAds(XmlNodeList dialogAds)
	{
		if(dialogAds!=null)
		{
			XmlElement nod = (XmlElement) dialogAds.Item(0);
			if(nod!=null)
			{
				string text = findNodeValue(nod, "TEXT");
				string linkURL = findNodeValue(nod, "LINK_URL");
				string freq = findNodeValue(nod, "FREQUENCY");
				string urlScheme = findNodeValue(nod, "URL_SCHEME");
				
				if(urlScheme!=null && isApplicationInstalled(urlScheme)==1)
				{
					Debug.Log("App Installed!!");
					return false;
				}
				
				if(text!=null)
				{
					adsManager.setDialogText(text);
				}

				if(linkURL!=null)
				{
					adsManager.setDialogLink(linkURL);
				}
				
				if(freq!=null)
				{
					adsManager.setDialogFreq(int.Parse(freq));
				}				
				return true;
			}
			
			return false;
		}
		
		return false;
	}
	
	public int isApplicationInstalled(string bundleID)
    {
        if (Application.platform == RuntimePlatform.OSXEditor) return 0;
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);

        }
        catch (Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }
        if (launchIntent == null) return 0;
        return 1;
    }
}
