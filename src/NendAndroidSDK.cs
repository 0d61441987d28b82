/*
 * Wraps a static Android Java class offering two ad kinds, a banner and an AppBank unit;
 * addNendjavaclass must run first because every other method uses NendJavaClass.
 */
using UnityEngine;

public class NendAndroidSDK : MonoBehaviour {

	public static AndroidJavaClass  NendJavaClass;
	public static void addNendjavaclass () {
		
		NendJavaClass = new AndroidJavaClass ("com.jalnotia.nend.NendSDK");
	
	}

	public static void gravity (string gy) {

		// Any value other than exactly "top" selects Bottom.
		if (gy == "top") {
			NendJavaClass.CallStatic ("Top");
		} else {
			NendJavaClass.CallStatic ("Bottom");
		}
	}

	public static void NendInit (string NendSpotID, string NendApiKey) {
		
		NendJavaClass.CallStatic("setupNendAds", NendSpotID , NendApiKey );
	
	}
	
	public static void showNend(bool show) {
		
		if(show){
			NendJavaClass.CallStatic("ShowNendAds");
		}else{
			NendJavaClass.CallStatic("hideAds");
		}
	}
	
	public static void NendAppBankInit (string NendAppBankSpotID, string NendAppBankApiKey) {
		
		NendJavaClass.CallStatic("setupNendAppBankAds", NendAppBankSpotID , NendAppBankApiKey );
	
	}
	
	public static void showNendAppBank(bool show) {
		
		if(show){
			NendJavaClass.CallStatic("ShowNendAppBankAds");
		}else{
			// Both hide paths make the same "hideAds" call with no arguments, so they send an
			// identical request.
			NendJavaClass.CallStatic("hideAds");
		}
	}

}
