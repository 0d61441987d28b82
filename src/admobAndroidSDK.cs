/*
 * Wraps a static Android Java class that offers plain and mediation banner ads; addadmobjavaclass
 * must run before any other method, since they all call through adMobJavaClass.
 */
using UnityEngine;

public class admobAndroidSDK : MonoBehaviour {

	public static AndroidJavaClass  adMobJavaClass;
	public static void addadmobjavaclass () {
		
		adMobJavaClass = new AndroidJavaClass ("com.jalnotia.admob.MainAdmob");
	
	}


	public static void gravity (string gy) {

		if (gy == "top") {
			adMobJavaClass.CallStatic ("Top");
		} else {
			adMobJavaClass.CallStatic ("Bottom");
		}
	}
	
	
	public static void adMobInit (string AdmobAdsPublicID) {
		
		adMobJavaClass.CallStatic("setupAdmobAds", AdmobAdsPublicID);
	
	}
	
	public static void showAdmob(bool show) {
		
		if(show){
			adMobJavaClass.CallStatic("ShowAdmobAds");
		}else{
			adMobJavaClass.CallStatic("hideAds");
		}
	}
	
	//----------- ADMob mediation
	
	public static void adMobMediationInit (string AdmobMediationAdsPublicID) {
		
		// Mediation setup is a separate Java call from setupAdmobAds and takes its own id.
		adMobJavaClass.CallStatic("setupAdmobMediationAds", AdmobMediationAdsPublicID);
	
	}
	
	public static void showAdmobMediation(bool show) {
		
		if(show){
			adMobJavaClass.CallStatic("ShowAdmobMediationAds");
		}else{
			// Both hide paths send the same "hideAds" call with no arguments.
			adMobJavaClass.CallStatic("hideAds");
		}
	}
}
