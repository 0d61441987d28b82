/*
 * Wraps a static Android Java class for banner and page ads; addSmartMadjavaclass binds
 * SmartMadJavaClass and must run before any other call.
 */
using UnityEngine;

public class SmartMadAndroidSDK : MonoBehaviour {

	public static AndroidJavaClass  SmartMadJavaClass;
	public static void addSmartMadjavaclass () {
		
		SmartMadJavaClass = new AndroidJavaClass ("com.jalnotia.smartmad.Smart_Mad");
	
	}

	public static void gravity (string gy) {

		if (gy == "top") {
			SmartMadJavaClass.CallStatic ("Top");
		} else {
			SmartMadJavaClass.CallStatic ("Bottom");
		}
	}

	public static void SmartMadInit (string SM_APP_ID, string AdSpaceId) {
		
		SmartMadJavaClass.CallStatic("setupSmartMadAds", SM_APP_ID , AdSpaceId);
	
	}
	
	public static void ShowSmartMadPage (string SM_APP_ID, string AdSpaceId) {
		
		// Takes the same two ids as SmartMadInit and passes them again on every page request.
		SmartMadJavaClass.CallStatic("showSmartMadpageAds", SM_APP_ID , AdSpaceId);
	
	}
	
	public static void showSmartMad(bool show) {
		
		if(show){
			SmartMadJavaClass.CallStatic("ShowSmartMadAds");
		}else{
			// Hiding goes through the generic "hideAds" method.
			SmartMadJavaClass.CallStatic("hideAds");
		}
	}

}
