/*
 * Bridges Unity code to a static Android Java class for banner ads; addamoadjavaclass must run
 * first, since every other method calls through amoadJavaClass.
 */
using UnityEngine;

public class AmoadAndroidSDK : MonoBehaviour {

	public static AndroidJavaClass  amoadJavaClass;

	public static void addamoadjavaclass () {
		
		amoadJavaClass = new AndroidJavaClass ("com.jalnotia.amoad.AmoadSDK");
	
	}

	public static void gravity (string gy) {

		// Only the exact, case-sensitive "top" selects Top; anything else, null included, selects
		// Bottom.
		if (gy == "top") {
			amoadJavaClass.CallStatic ("Top");
			
		} else {
			amoadJavaClass.CallStatic ("Bottom");
		}
	}

	public static void amoadInit (string amoadID) {
		
		amoadJavaClass.CallStatic("setupAmoadAds", amoadID);
	
	}
	
	public static void showAmoad(bool show) {
		
		if(show){
			amoadJavaClass.CallStatic("ShowAmoadAds");
		}else{
			amoadJavaClass.CallStatic("hideAds");
		}
	}

}
