/*
 * Wraps a static Android Java class for banner ads; addwingItjavaclass must run first, as every
 * other method calls wingItJavaClass.
 */
using UnityEngine;

public class WingItAndroidSDK : MonoBehaviour {

	public static AndroidJavaClass  wingItJavaClass;
	public static void addwingItjavaclass () {
		
		wingItJavaClass = new AndroidJavaClass ("com.jalnotia.wingit.WingItSDK");
	
	}

	public static void gravity (string gy) {

		// Only the exact string "top" picks Top; all else picks Bottom.
		if (gy == "top") {
			wingItJavaClass.CallStatic ("Top");
		} else {
			wingItJavaClass.CallStatic ("Bottom");
		}
	}

	public static void wingItInit (string wingItId) {
		
		wingItJavaClass.CallStatic("setupWingItAds", wingItId);
	
	}
	
	public static void showwingIt(bool show) {
		
		if(show){
			wingItJavaClass.CallStatic("ShowWingItAds");
		}else{
			wingItJavaClass.CallStatic("hideAds");
		}
	}

}
